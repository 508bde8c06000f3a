/*
 * Tests the wizard sheet's page navigation and the owner-drawn list view's renderer hook. In the
 * wizard test all three pages write every hook call into one log on the sheet, so the order of
 * calls can be asserted. Their answers are fields that the test flips to see when the sheet stays
 * on a page and when it moves. The list view test hosts an RListView on a real form and forces a
 * paint, so the renderer is actually called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using Zendavio.Controls;
using Zendavio.Phobo.Wizard;

namespace CallaVia.Tests
{
    public class WizardTests
    {
        private class Sheet : WizSheet
        {
            public readonly List<string> Log = new List<string>();

            /// <summary>
            /// Exposes AddNewPage so the test can add pages in a chosen order.
            /// </summary>
            public void Add(WizPage aPage)
            {
                AddNewPage(aPage);
            }
        }

        /// <summary>
        /// Logs each hook the sheet asks and answers as set.
        /// </summary>
        private class LogPage : WizPage
        {
            public bool AllowNext = true;
            public bool AllowLeave = true;
            public string Next = "";

            public LogPage(Sheet aSheet) : base(aSheet)
            {
                PageData = new WizPageData(PageColor.Green, "1");
            }

            /// <summary>
            /// Entries combine the concrete page type and the hook, such as PageA.OnWizardNext, and
            /// go into the log of the sheet the page belongs to.
            /// </summary>
            private void Log(string aHook)
            {
                ((Sheet)Sheet).Log.Add(GetType().Name + "." + aHook);
            }

            protected internal override bool OnSetActive(WizSheet aSheet) { Log("OnSetActive"); return true; }
            protected internal override bool OnKillActive() { Log("OnKillActive"); return AllowLeave; }
            protected internal override bool OnWizardNext() { Log("OnWizardNext"); return AllowNext; }
            protected internal override string GetWizardNext() { Log("GetWizardNext"); return Next; }
        }

        /// <summary>
        /// Separate subclasses give each page its own type name, which the log entries use and
        /// which GetWizardNext returns to pick a page.
        /// </summary>
        private class PageA : LogPage { public PageA(Sheet s) : base(s) { } }
        private class PageB : LogPage { public PageB(Sheet s) : base(s) { } }
        private class PageC : LogPage { public PageC(Sheet s) : base(s) { } }

        [Fact]
        public void SheetMovesThroughPagesAsThePagesDecide()
        {
            using (Sheet lSheet = new Sheet())
            {
                PageA lA = new PageA(lSheet);
                PageB lB = new PageB(lSheet);
                PageC lC = new PageC(lSheet);
                lSheet.Add(lA);
                lSheet.Add(lB);
                lSheet.Add(lC);
                lSheet.Show();
                Assert.True(lA.Visible);

                // Next asks the current page OnWizardNext, then GetWizardNext, then OnKillActive,
                // before activating the next page; with no page named, the sheet goes to B, the
                // page added after A.
                lSheet.PressButton(WizButtonType.Next);
                Assert.Equal(new[] { "PageA.OnSetActive", "PageA.OnWizardNext", "PageA.GetWizardNext", "PageA.OnKillActive", "PageB.OnSetActive" },
                    lSheet.Log);
                Assert.True(lB.Visible);
                Assert.False(lA.Visible);

                lSheet.PressButton(WizButtonType.Back);
                Assert.True(lA.Visible);

                // A page that refuses OnWizardNext stays, and so does one that refuses to be left.
                lA.AllowNext = false;
                lSheet.OnClickNext();
                Assert.True(lA.Visible);
                lA.AllowNext = true;
                lA.AllowLeave = false;
                lSheet.OnClickNext();
                Assert.True(lA.Visible);

                // The page named by GetWizardNext comes next.
                lA.AllowLeave = true;
                lA.Next = "PageC";
                lSheet.OnClickNext();
                Assert.True(lC.Visible);
                Assert.False(lB.Visible);
                // After the jump from A to C, the Prev button is enabled.
                Assert.True(lSheet.ButtonState(WizButtonType.Prev));
            }
        }

        private class RecordingRenderer : RListViewItemRenderer
        {
            public readonly List<object> Rows = new List<object>();

            /// <summary>
            /// Paints the item bounds red and records the row data it was given, so the test can
            /// read Rows afterwards.
            /// </summary>
            public override bool Render(EventArgs e, object aRowData)
            {
                DrawListViewItemEventArgs lArgs = (DrawListViewItemEventArgs)e;
                lArgs.Graphics.FillRectangle(Brushes.Red, lArgs.Bounds);
                Rows.Add(aRowData);
                return true;
            }
        }

        [Fact]
        public void ListViewDrawsItsItemsThroughTheRenderer()
        {
            using (Form lForm = new Form())
            {
                RListView lList = new RListView();
                RecordingRenderer lRenderer = new RecordingRenderer();
                // OwnerDraw is turned on so the items are drawn through the owner-draw path that
                // calls the renderer.
                lList.OwnerDraw = true;
                lList.Dock = DockStyle.Fill;
                lList.ListViewItemRenderer = lRenderer;
                lList.Items.Add(new RListViewItem("row 1"));
                lForm.Controls.Add(lList);
                lForm.Show();
                // Refresh repaints the control, and DoEvents pumps the pending messages so drawing
                // happens before the assert.
                lList.Refresh();
                Application.DoEvents();
                // The row data handed to the renderer for the item is expected to equal the item's
                // text.
                Assert.Contains("row 1", lRenderer.Rows);
            }
        }
    }
}
