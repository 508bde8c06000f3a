using System;
using System.Windows.Forms;

using Zendavio.Phobo.OrderWizardControls;
using Zendavio.LorsaVan.PhoboWebService;

namespace Zendavio.Phobo {
    /// <summary>
    /// Whether a hot key may be used now.
    /// </summary>
    delegate bool CanHotKey();
    /// <summary>
    /// What a hot key does.
    /// </summary>
    delegate void HotKeyAction();
    /// <summary>
    /// Zkratka, nastaveni zda se stridaval stav prepinace a prerizeni akce
    /// </summary>
    class HotKeyItem {
        /// <summary>
        /// Zkratka
        /// </summary>
        internal Keys KeyData;
        /// <summary>
        /// Zda se zkratka ma pouzit
        /// </summary>
        internal CanHotKey CanHandle;
        /// <summary>
        /// Akce, kterou se zakladni prepina akce preriezuje
        /// </summary>
        internal HotKeyAction Action;
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="aKeyData">Zkratka</param>
        /// <param name="aCanHandle">Zda se zkratka ma pouzit</param>
        /// <param name="aAction">Akce, kterou se zakladni prepina akce preriezuje</param>
        internal HotKeyItem(Keys aKeyData, CanHotKey aCanHandle, HotKeyAction aAction) {
            // The check delegate and action are stored as given, without null checks; callers must
            // supply both before the item is dispatched.
            KeyData = aKeyData;
            CanHandle = aCanHandle;
            Action = aAction;
        }
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="aKeyData">Zkratka</param>
        /// <param name="aCanHandle">Zda se zkratka ma pouzit</param>
        /// <param name="aAction">Akce, kterou se zakladni prepina akce preriezuje</param>
        internal HotKeyItem(Keys aKeyData, CanHotKey aCanHandle, HotKeyAction aAction, ToolStripMenuItem aMenuItem, string aHotKeyStr) {
            // Only the menu's displayed shortcut text is set here; the key handling itself comes
            // from KeyData, so the text and the key must be kept in agreement by the caller. A
            // null menu item throws.
            aMenuItem.ShortcutKeyDisplayString = aHotKeyStr;
            KeyData = aKeyData;
            CanHandle = aCanHandle;
            Action = aAction;
        }
    }
}
