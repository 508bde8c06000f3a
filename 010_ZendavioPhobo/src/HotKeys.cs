/*
 * Maps keyboard shortcuts to application commands. Each entry pairs an exact key combination with
 * an optional availability check and an action, and ProcessHotKey runs the first entry whose keys
 * match and whose check allows it.
 */
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Zendavio.Phobo
{
    public class HotKeys
    {
        /// <summary>
        /// Scanned in insertion order, so when two entries share a key, the earlier one wins if its
        /// check passes.
        /// </summary>
        private Collection<HotKeyItem> fHotKeys;

        public HotKeys()
        {
            fHotKeys = new Collection<HotKeyItem>();
            fHotKeys.Add(new HotKeyItem(Keys.Control | Keys.Add, Program.Utils.CanZoomChange, Program.Utils.PageZoomIn));
            fHotKeys.Add(new HotKeyItem(Keys.Control | Keys.Subtract, Program.Utils.CanZoomChange, Program.Utils.PageZoomOut));
            fHotKeys.Add(new HotKeyItem(Keys.Control | Keys.L, Program.Utils.CanUnlockBackground, Program.Utils.ToggleLockBackground));
            fHotKeys.Add(new HotKeyItem(Keys.Control | Keys.N, Program.Utils.CanNewBook, Program.Utils.NewPublicationWizard));
            fHotKeys.Add(new HotKeyItem(Keys.Control | Keys.D, Program.Utils.CanAddPicture, Program.Utils.InsertImages));
            fHotKeys.Add(new HotKeyItem(Keys.Control | Keys.Shift | Keys.D, Program.Utils.CanAddPicture, Program.Utils.InsertImagesFolder));
            // A null check means this toggle is always allowed whenever the exact key combination
            // is pressed.
            fHotKeys.Add(new HotKeyItem(Keys.Control | Keys.Shift | Keys.Alt | Keys.F1, null, Program.Utils.ToggleDebugInfo));
        }

        /// <summary>
        /// Matching compares the full key value, modifiers included, so Ctrl+Shift+D never triggers
        /// the Ctrl+D entry. If a matching entry's check returns false, the scan goes on, and false
        /// is returned when nothing ran.
        /// </summary>
        public bool ProcessHotKey(Keys keyData)
        {
            if (fHotKeys != null)
            {
                for (int lIndex = 0; lIndex < fHotKeys.Count; lIndex++)
                {
                    HotKeyItem lItem = fHotKeys[lIndex];
                    //If the Keys match and it is possible to execute the Hotkey then handle it...
                    if (keyData == lItem.KeyData)
                    {
                        if (lItem.CanHandle == null || lItem.CanHandle())
                        {
                            lItem.Action();
                            return true;
                        }
                    }
                }
            }
            //Hotkey not handled...
            return false;
        }
    }
}
