/*
 * Shows four wheel-mode choices, one per modifier row. On OK it writes each chosen index into the
 * WheelSetting's own array, changing the passed object in place.
 */
using System;
using System.Windows.Forms;

namespace dcm_setting
{
    /// <summary>WheelSetting のダイアログ: 修飾キー毎の動作を選ぶ. OK で渡された WheelSetting に書く</summary>
    public class FormWheelSetting : Form
    {
        public FormWheelSetting(WheelSetting wsArg)
        {
            TableLayoutPanel tlp = new TableLayoutPanel { ColumnCount = 2 };
            ComboBox[] acmb = DlgCtl.addCmbs(tlp, new string[] { "Wheel" }, typeof(WheelSetting.WheelMode), Array.ConvertAll(wsArg.amod, m => (int)m));
            DlgCtl.setDlg(this, "Wheel", tlp, () =>
            {
                for (int i = 0; i < acmb.Length; i++) wsArg.amod[i] = (WheelSetting.WheelMode)acmb[i].SelectedIndex;
            });
        }
    }
}
