/*
 * Shows a Left/Middle/Right by four-modifier grid of drag modes. On OK it writes each chosen index
 * into the DragSetting's own array, changing the passed object in place.
 */
using System;
using System.Windows.Forms;

namespace dcm_setting
{
    /// <summary>DragSetting のダイアログ: ボタンと修飾キー毎の動作を選ぶ. OK で渡された DragSetting に書く</summary>
    public class FormDragSetting : Form
    {
        public FormDragSetting(DragSetting dsArg)
        {
            TableLayoutPanel tlp = new TableLayoutPanel { ColumnCount = 4 };
            ComboBox[] acmb = DlgCtl.addCmbs(tlp, new string[] { "Left", "Middle", "Right" }, typeof(DragSetting.DragMode), Array.ConvertAll(dsArg.amod, m => (int)m));
            DlgCtl.setDlg(this, "Drag", tlp, () =>
            {
                for (int i = 0; i < acmb.Length; i++) dsArg.amod[i] = (DragSetting.DragMode)acmb[i].SelectedIndex;
            });
        }
    }
}
