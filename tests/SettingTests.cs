/*
 * Tests the settings classes and their editing dialogs. Setting objects are built from delimited
 * strings and checked by round-tripping ToString and by querying their mode lookups. Dialogs are
 * shown modelessly, and their controls are reached by table cell through at<T> and edited
 * directly. They are closed through click, which presses the accept or cancel button and checks
 * the DialogResult. Each dialog test then checks what the setting object or the form's output
 * properties hold; the drag dialog test also checks that Cancel leaves its setting unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using dcm_lib;
using dcm_setting;
using img_prinerix;
using Xunit;
using DragMode = dcm_setting.DragSetting.DragMode;
using WheelMode = dcm_setting.WheelSetting.WheelMode;

namespace tests
{
    public class SettingTests
    {
        // ダイアログの表の欄 (列, 行)
        static T at<T>(Form fm, int iCol, int iRow) where T : Control
        {
            // Takes the single TableLayoutPanel placed directly on the form (Single throws if
            // there are none or several) and casts the control in that cell; an empty cell gives
            // null and a different control type throws InvalidCastException.
            return (T)fm.Controls.OfType<TableLayoutPanel>().Single().GetControlFromPosition(iCol, iRow);
        }

        /// <summary>
        /// Assumes the accept or cancel button is a Button; PerformClick runs the click
        /// synchronously, so the form's DialogResult can be asserted at once.
        /// </summary>
        static void click(Form fm, IButtonControl btn, DialogResult drArg)
        {
            ((Button)btn).PerformClick();
            Assert.Equal(drArg, fm.DialogResult);
        }

        [Fact]
        public void SettingStringsReadAndWriteBackUnchanged()
        {
            // Includes a preset with an empty name and a modality with no presets, and both must
            // survive the round trip unchanged.
            string[] astr = { "4,2,7,1,1,3,7,1,0,0,0,12", "0,1,3,4",
                "default:Soft tissue=40,400|=0,2|Lung=-600,1500;CT:Brain=40,80;MR:",
                "default:0010,0010|0008,103e|before_database|zoom|fov;CT-BONE:column|file" };
            Assert.Equal(astr[0], new DragSetting(astr[0]).ToString());
            Assert.Equal(astr[1], new WheelSetting(astr[1]).ToString());
            WlwwSetting ws = new WlwwSetting(astr[2]);
            Assert.Equal(astr[2], ws.ToString());
            Assert.Equal(astr[3], new OverlaySetting(astr[3]).ToString());
            // 写しを変えても元は変わらない
            WlwwSetting wsDup = ws.duplicateData();
            // duplicateData must copy the dictionary and its lists, so clearing the copy's CT list
            // and removing its MR key leave the original's text intact.
            wsDup.dic["CT"].Clear();
            wsDup.dic.Remove("MR");
            Assert.Equal(astr[2], ws.ToString());
            // A string of only three values is rejected with FormatException.
            Assert.Throws<FormatException>(() => new DragSetting("1,2,3"));
        }

        [Fact]
        public void ModesFollowButtonsAndModifiers()
        {
            // Each value from the fifth on differs from the others here, so every lookup below
            // shows which slot the button and modifier flags select.
            DragSetting ds = new DragSetting("4,2,7,1,5,3,6,8,9,10,11,12");
            Assert.Equal(DragMode.Wlww, ds.modLtC0S0);
            // 修飾キーなしの左はメニューで選んだもの, ボタンなしは None, 左が右より先
            Assert.Equal(DragMode.Circle, ds.getModByMBtnAndModifier(DragMode.Circle, true, false, false, false, false));
            Assert.Equal(DragMode.Slice, ds.getModByMBtnAndModifier(DragMode.Circle, true, false, true, true, false));
            Assert.Equal(DragMode.Move, ds.getModByMBtnAndModifier(DragMode.Circle, true, false, false, true, true));
            Assert.Equal(DragMode.WlwwFu, ds.getModByMBtnAndModifier(DragMode.Circle, false, true, false, false, true));
            Assert.Equal(DragMode.Line, ds.getModByMBtnAndModifier(DragMode.Circle, false, false, true, false, false));
            Assert.Equal(DragMode.PtLnk, ds.getModByMBtnAndModifier(DragMode.Circle, false, false, true, true, true));
            Assert.Equal(DragMode.None, ds.getModByMBtnAndModifier(DragMode.Circle, false, false, false, true, false));
            WheelSetting whs = new WheelSetting("0,1,3,4");
            // The two flags select four modes in the order neither, first, second, both.
            Assert.Equal(WheelMode.slice1, whs.getModByModifier(false, false));
            Assert.Equal(WheelMode.slice8, whs.getModByModifier(true, false));
            Assert.Equal(WheelMode.zoom, whs.getModByModifier(false, true));
            Assert.Equal(WheelMode.fuUpDown, whs.getModByModifier(true, true));
        }

        [Fact]
        public void OverlayItemsAreTagsOrNamedItems()
        {
            List<OverlayItem> ls = new OverlaySetting("CT:0028,1050|zoom").dic["CT"];
            Assert.Equal(OverlayItem.TypeItem.dicom, ls[0].type);
            // iTag holds only the number after the comma, 0x1050; zoom sits at index 1 and matches
            // wlwwMag.isSameVal, while fov does not.
            Assert.Equal(0x1050, ls[0].iTag);
            Assert.Equal(1, ls.FindIndex(OverlayItem.wlwwMag.isSameVal));
            Assert.Equal(-1, new OverlaySetting("CT:0028,1050|fov").dic["CT"].FindIndex(OverlayItem.wlwwMag.isSameVal));
        }

        [Fact]
        public void SettingDialogsWriteOnOkOnly()
        {
            DragSetting ds = new DragSetting("4,2,7,1,1,3,7,1,0,0,0,0");
            using (FormDragSetting fm = new FormDragSetting(ds))
            {
                fm.Show();
                // 左 + Shift の欄
                at<ComboBox>(fm, 1, 2).SelectedIndex = (int)DragMode.Loupe;
                click(fm, fm.CancelButton, DialogResult.Cancel);
                // Cancel keeps the stored Slice for this cell, and the same query after OK returns
                // Loupe, so the dialog writes into the DragSetting passed in only on OK.
                Assert.Equal(DragMode.Slice, ds.getModByMBtnAndModifier(DragMode.None, true, false, false, true, false));
                click(fm, fm.AcceptButton, DialogResult.OK);
                Assert.Equal(DragMode.Loupe, ds.getModByMBtnAndModifier(DragMode.None, true, false, false, true, false));
            }
            WheelSetting whs = new WheelSetting("0,1,3,4");
            using (FormWheelSetting fm = new FormWheelSetting(whs))
            {
                fm.Show();
                at<ComboBox>(fm, 1, 4).SelectedIndex = (int)WheelMode.slice16;
                click(fm, fm.AcceptButton, DialogResult.OK);
                // OK writes the edit back into whs itself, and only the fourth number changes,
                // from 4 to 2.
                Assert.Equal("0,1,3,2", whs.ToString());
            }
            using (FormDirEx fm = new FormDirEx())
            {
                fm.astrNameEx = new string[] { "tmp" };
                // addDefault appends the two system folder names after the names already set,
                // keeping tmp first.
                fm.addDefault();
                Assert.Equal(new string[] { "tmp", "$RECYCLE.BIN", "System Volume Information" }, fm.astrNameEx);
                fm.Show();
                // The blank line between x and y is dropped when the text is split into names.
                at<TextBox>(fm, 0, 1).Text = "x" + Environment.NewLine + Environment.NewLine + "y";
                at<CheckBox>(fm, 0, 2).Checked = true;
                click(fm, fm.AcceptButton, DialogResult.OK);
                Assert.Equal(new string[] { "x", "y" }, fm.astrNameEx);
                Assert.True(fm.isHiddenEx);
            }
        }

        [Fact]
        public void WlwwPresetDialogEditsEachModality()
        {
            using (FormWlwwPreset fm = new FormWlwwPreset("viewer"))
            {
                // Brain and Bone fill rows 2 and 3 for CT; emptying Bone's name removes that
                // preset, and the value in column 2 of row 2 replaces Brain's 40 with 50.
                fm.wlwwSetting = new WlwwSetting("default:A=1,2;CT:Brain=40,80|Bone=300,1500");
                fm.strModCur = "CT";
                fm.Show();
                Assert.Equal("Bone", at<TextBox>(fm, 1, 3).Text);
                at<TextBox>(fm, 1, 3).Text = "";
                at<NumericUpDown>(fm, 2, 2).Value = 50;
                // 新しいモダリティは空の行から
                at<ComboBox>(fm, 1, 0).Text = "MR";
                Assert.Equal("", at<TextBox>(fm, 1, 2).Text);
                at<TextBox>(fm, 1, 2).Text = "Knee";
                click(fm, fm.AcceptButton, DialogResult.OK);
                // Switching to MR keeps the CT edits already made; Knee gets 127.5,256 without any
                // value being entered, and default is written back unchanged.
                Assert.Equal("default:A=1,2;CT:Brain=50,80;MR:Knee=127.5,256", fm.wlwwSetting.ToString());
            }
        }

        [Fact]
        public void EditorsApplyEachChangeAndReturnItOnOk()
        {
            Wlww wlwwApplied = null;
            using (wlww_editor.FormMain fm = new wlww_editor.FormMain(new Wlww(40, 400)))
            {
                // The callbacks fire on each value change, before OK, and get the edited object;
                // the form's own property holds the final value after OK.
                fm.deVoidAppWlww = w => wlwwApplied = w;
                fm.Show();
                at<NumericUpDown>(fm, 1, 0).Value = 60;
                Assert.Equal(new double[] { 60, 400 }, new[] { wlwwApplied.dWl, wlwwApplied.dWw });
                click(fm, fm.AcceptButton, DialogResult.OK);
                Assert.Equal(60, fm.wlww.dWl);
            }
            Gamma gamApplied = null;
            using (gamma_editor.FormMain fm = new gamma_editor.FormMain(new Gamma(1.0)))
            {
                fm.deVoidGammaApply = g => gamApplied = g;
                fm.Show();
                at<NumericUpDown>(fm, 1, 0).Value = 2.2m;
                Assert.Equal(2.2, gamApplied.dGamma);
                click(fm, fm.AcceptButton, DialogResult.OK);
                Assert.Equal(2.2, fm.gamma.dGamma);
            }
            Clut clut = Clut.getClut8Gray();
            Combi combiApplied = null;
            using (combi_editor.FormMain fm = new combi_editor.FormMain(new Wlww(40, 400), false, new Gamma(1.0), clut))
            {
                fm.deleVoidCombiApply = c => combiApplied = c;
                fm.strMsg = "Edit";
                fm.Show();
                // strMsg set before Show appears in the label at column 0, row 5.
                Assert.Equal("Edit", at<Label>(fm, 0, 5).Text);
                at<CheckBox>(fm, 1, 3).Checked = true;
                Assert.True(combiApplied.isInv);
                at<NumericUpDown>(fm, 1, 2).Value = 1.5m;
                Assert.Equal(1.5, combiApplied.gamma.dGamma);
                click(fm, fm.AcceptButton, DialogResult.OK);
                Combi combi = fm.combi;
                Assert.Equal(new double[] { 40, 400, 1.5 }, new[] { combi.wlww.dWl, combi.wlww.dWw, combi.gamma.dGamma });
                Assert.True(combi.isInv);
                // The colour table given to the constructor comes back as the same instance, not a
                // copy.
                Assert.Same(clut, combi.clut);
            }
        }
    }
}
