/*
 * Adds a second constructor that turns the editor form into a dialog seeded with a given table. It
 * builds the button row, and on Apply it hands a copy of the table being edited to
 * deleVoidClutApply while the dialog stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace clut_editor
{
    // ビューアのダイアログとしての FormMain: 渡された表で始まり, 下に説明と 適用 / OK / キャンセル
    public partial class FormMain
    {
        Label m_lblMsg;

        /// <summary>適用ボタンで編集中の表を渡す先 (null なら何もしない)</summary>
        public Action<img_prinerix.Clut> deleVoidClutApply;

        /// <summary>
        /// The parameterless constructor runs first and builds the editor itself.
        /// </summary>
        public FormMain(img_prinerix.Clut clutArg) : this()
        {
            FlowLayoutPanel flp = new FlowLayoutPanel();
            flp.Dock = DockStyle.Bottom;
            flp.AutoSize = true;
            // Right to left, so the first control added sits rightmost: Cancel, OK, Apply and then
            // the message label.
            flp.FlowDirection = FlowDirection.RightToLeft;
            CancelButton = newBtnDlg(flp, FormMain_str.dlg_Cancel, DialogResult.Cancel);
            AcceptButton = newBtnDlg(flp, FormMain_str.dlg_OK, DialogResult.OK);
            // DialogResult.None keeps the dialog open after Apply.
            newBtnDlg(flp, FormMain_str.dlg_Apply, DialogResult.None).Click += (s, e) =>
            {
                if (deleVoidClutApply != null) deleVoidClutApply(getClut());
            };
            m_lblMsg = new Label();
            m_lblMsg.AutoSize = true;
            flp.Controls.Add(m_lblMsg);
            Controls.Add(flp);
            // FormMain_Load がグレーを入れた後に渡された表にする
            Load += (s, e) => updateAcol(clutArg.acol);
        }

        private static Button newBtnDlg(FlowLayoutPanel flpArg, string strTextArg, DialogResult drArg)
        {
            Button btn = new Button();
            btn.Text = strTextArg;
            btn.DialogResult = drArg;
            flpArg.Controls.Add(btn);
            return btn;
        }

        /// <summary>ダイアログに出す説明</summary>
        public string strMsg
        {
            get { return m_lblMsg.Text; }
            set { m_lblMsg.Text = value; }
        }

        /// <summary>編集中の表の写し</summary>
        public img_prinerix.Clut getClut()
        {
            // A copy, so later edits in the form do not change a table already handed out.
            return new img_prinerix.Clut((Color[])m_aCol.Clone());
        }
    }
}
