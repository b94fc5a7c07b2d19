/*
 * Implements the main window of a color look-up table editor: it holds the current palette in
 * m_aCol and keeps the grid on the data tab, the bar and icon previews and the bit-depth combo in
 * step with it. Every whole-palette replacement (presets, file load, XML table pick, image
 * sampling, inversion, bit-depth resampling) goes through updateAcol, which copies the array, sets
 * the depth and rebuilds the grid and previews. Direct grid edits and pastes flow the other way,
 * through convDgv2Acol. The flags m_isChanging and isChangingCmbBit mark writes made by the code
 * itself, so the grid and combo change handlers ignore them, and m_isReady keeps handlers quiet
 * until FormMain_Load has finished. Saving picks a writer from the format combo and loops through
 * a file dialog until a path is usable or the user gives up, while window position, folders and
 * language live in Properties.Settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using clut;
using misc;

namespace clut_editor
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Output formats for saveClut(Boolean, FmtClut). The cmBFmt index is never cast to this
        /// type: saveClut(Boolean) maps indexes 1..7 to members with an explicit switch, so index 4
        /// becomes tab (3), index 5 becomes space (5) and index 6 becomes csv (4).
        /// </summary>
        public enum FmtClut :int
        {
            simple = 0,
            siemens = 1,
            pal1024 = 2,
            tab = 3,
            csv = 4,
            space = 5,
            hex = 6,
        }; // List: cmBFmt Items
        
        /// <summary>
        /// Settings object shared by all handlers. Values written to it reach disk only when Save
        /// is called, which happens on move, on close and in the radio and language handlers.
        /// </summary>
        Properties.Settings appSetting = Properties.Settings.Default;

        /// <summary>
        /// XML document kept from the last loaded file that could not be read as a plain table.
        /// getAcolByIdxXml reads its lutTable entries when an item of cmBLut is picked, and it is
        /// set back to null once a plain table loads.
        /// </summary>
        XmlDocument m_xDoc = null;
        /// <summary>
        /// updateAcol replaces this with a copy of the array it is given, while convDgv2Acol writes
        /// into it one element at a time from the grid.
        /// </summary>
        Color[]     m_aCol = null; // non-null after construction, if necessary, allocated by user
        /// <summary>
        /// False until FormMain_Load has finished, so grid edits and the language message are
        /// ignored while the form fills its own controls.
        /// </summary>
        bool        m_isReady = false;
        /// <summary>
        /// True while this code writes into the grid, so dgvMain_CellValueChanged returns at once
        /// instead of feeding each write back through convDgv2Acol.
        /// </summary>
        bool        m_isChanging = false;

        /// <summary>
        /// Set by the iBit setter around its own change of cmbBit, so cmbBit_SelectedIndexChanged
        /// does not resample a palette that is already being installed.
        /// </summary>
        bool            isChangingCmbBit = false;
        /// <summary>
        /// Both this and m_iLenCol are derived from cmbBit.SelectedIndex by updateIbit: the depth
        /// is 8 plus the index, and the entry count is 256 doubled once per index step.
        /// </summary>
        int             m_iBit = 0;
        int             m_iLenCol = 0;

        /// <summary>
        /// Restores settings and picks the UI culture before InitializeComponent, because the
        /// designer code loads every text through ComponentResourceManager, which reads the
        /// thread's CurrentUICulture.
        /// </summary>
        public FormMain()
        {
            DateTime dt0 = appSetting.dtInstall;
            DateTime dt1 = new DateTime(1900, 1, 1);
            // An install date earlier than dt1 is taken as unset. Upgrade copies values from the
            // previous settings version, and if the date is still unset it is stamped with the
            // current time, so this branch does not repeat.
            if (dt0 < dt1)
            {
                appSetting.Upgrade();
                if (appSetting.dtInstall < dt1)
                    appSetting.dtInstall = DateTime.Now;
            }

            String strCurrentLang = "";
            // iLang 1 selects English and 2 selects Japanese. Any other value, including 0, leaves
            // strCurrentLang empty, so the check below skips the culture change and the system UI
            // language stays in use.
            switch (appSetting.iLang)
            {
                case 1:
                    strCurrentLang = "en";
                    break;
                case 2:
                    strCurrentLang = "ja";
                    break;
            } // switch
            if (strCurrentLang != null && 0 < strCurrentLang.Length)
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(strCurrentLang);

            m_isReady = false;
            m_isChanging = false;
            
            InitializeComponent ();
        } // constructor

        #region Event Receiver

        /// <summary>
        /// Stretches the grid to the full client width of its tab and to the height below its
        /// current top edge, so the space above the grid stays free for the combo and buttons.
        /// </summary>
        private void tabDataResize ()
        {
            dgvMain.Size = new Size (tabData.ClientSize.Width, tabData.ClientSize.Height - dgvMain.Top);
        } // func tabDataResize

        #endregion

        #region Event Receiver

        /// <summary>
        /// Finishes setup in an order that matters. Controls whose change handlers save settings
        /// are set first, then the grid is emptied and filled with the gray preset, then sizes are
        /// fitted. Only after that is m_isReady set, so later edits are handled.
        /// </summary>
        private void FormMain_Load (object sender, EventArgs e)
        {
            try
            {
                int  iLang = appSetting.iLang;
                // A stored index outside the combo's range falls back to 0. Assigning
                // SelectedIndex raises cmBLang_SelectedIndexChanged, which stores the value again
                // but shows no message because m_isReady is still false.
                if (iLang < 0 || cmBLang.Items.Count <= iLang)
                    iLang = 0;
                cmBLang.SelectedIndex = iLang;
                
                Wnd.setWithinScreen ((Form)(this), appSetting.ptFormMain, appSetting.szFormMain, new Size(32*10, 32*10));

                txtBFolderClut.Text = appSetting.strDirSpecified;
                if (appSetting.isDirSpecified)
                {
                    // Checking this raises rbtnSpecified_CheckedChanged, which enables the folder
                    // controls and writes the flag back to the settings.
                    rbtnSpecified.Checked = true;
                }
                else
                {
                    rbtnPrev.Checked = true;
                }

                // Removing the designer columns lets convAcol2Dgv create the columns from its
                // DataTable through DataSource.
                dgvMain.Rows.Clear ();
                dgvMain.Columns.Clear ();

                // dgvMain_DataError reports values that the byte columns cannot hold and cancels
                // those edits.
                dgvMain.DataError += new DataGridViewDataErrorEventHandler (dgvMain_DataError);

                // Gray is the start palette. updateAcol also sets the bit combo, m_iBit and
                // m_iLenCol, which convAcol2Dgv needs before it can fill any rows.
                updateAcol (Clut.acol8Gray);

                tabDataResize ();

                // Filling the format list selects index 0, whose change handler disables both save
                // buttons until the user chooses a format.
                initializeCmbFmt();

                tabClutResize ();

                tabSettingResize ();

                m_isReady = true;
            }
            catch (Exception ex)
            {
                // A failure anywhere above leaves m_isReady false, so grid edits stay ignored for
                // the rest of the session.
                Share.errMsgBox ((Form)null, ex);
            }
        } // FormMain_Load

        /// <summary>
        /// Stores the folder of the current table path as the previous folder only if that folder
        /// exists, so an empty or stale path does not overwrite the last good one. It then saves
        /// the window location and size. Exceptions are swallowed so they cannot stop the form from
        /// closing.
        /// </summary>
        private void FormMain_FormClosing(Object sender, FormClosingEventArgs e)
        {
            try
            {
                String  strPathClut;
                String  strDirPrev;
                strPathClut = txtBPathClut.Text;
                strDirPrev = MyPath.strPathDirFromFile (strPathClut);
                if (Directory.Exists (strDirPrev))
                    appSetting.strDirPrev = strDirPrev;

                appSetting.ptFormMain = this.Location;
                appSetting.szFormMain = this.Size;
                appSetting.Save ();
            }
            catch { }
        } // on_FormMainFormClosing

        /// <summary>
        /// Saves the location on every move, so the last position is kept on disk without waiting
        /// for the closing handler.
        /// </summary>
        private void FormMain_Move (object sender, EventArgs e)
        {
            try
            {
                appSetting.ptFormMain = this.Location;
                appSetting.Save ();
            }
            catch { }
        } // on_FormMainMove

        #endregion

        // setting m_acol and the all of other something(dgv, etc.)
        private Boolean updateAcol (Color [] acolArg)
        {
            // This is the single entry point for replacing the whole palette. It returns true when
            // it rejects the input: either a null array, or a length whose bit count from
            // Clut.getIBit lies outside 8..16. A rejected input leaves the current palette
            // untouched.
            if (acolArg == null)
            {
                MessageBox.Show (this, FormMain_str.updateAcol_acolArgNull, FormMain_str._CLUT_NAME);
                return true;
            }
            int iBit = Clut.getIBit (acolArg.Length);
            // The accepted range matches the nine items of cmbBit, which are indexes 0..8 for
            // 8..16 bits.
            if (iBit < 8 || 16 < iBit)
            {
                MessageBox.Show (this, FormMain_str.updateAcol_acolLenNot2Pow, FormMain_str._CLUT_NAME);
                return true;
            }
            // The iBit setter moves cmbBit under isChangingCmbBit and then recomputes m_iBit and
            // m_iLenCol; for example, 10 bits selects index 2 and gives 1024 entries. This must
            // run before convAcol2Dgv, which fills iLenCol rows.
            this.iBit = iBit;

            // The array is cloned, and Color is a value type, so later grid edits never write into
            // the caller's array, such as a preset table in Clut.
            m_aCol = (Color[])acolArg.Clone ();

            convData2Bar   (); //
            convData2Icon  (); // pict for help/ico
            convAcol2Dgv   (); // dgv to start edit

            return false;
        } // func updateAcol

        // make sure dgv HAS rows that before calling
        private void convAcol2Dgv ()
        {
            // Rebuilds the grid from m_aCol by binding a fresh DataTable. m_isChanging stays true
            // throughout, so the binding and the style changes do not reach convDgv2Acol.
            m_isChanging = true;
            {
                dgvMain.SuspendLayout ();
                {
                    // データをセットする
                    DataTable  dt = new DataTable();
                    // The column order is fixed: convDgv2Acol reads red, green and blue from cell
                    // indexes 2, 3 and 4, and cellsPaste writes only into that range. The byte
                    // type makes the grid refuse values above 255 through DataError.
                    dt.Columns.Add ("Val", typeof(int));
                    dt.Columns.Add ("Color", typeof(string));
                    dt.Columns.Add ("Red", typeof(byte));
                    dt.Columns.Add ("Green", typeof(byte));
                    dt.Columns.Add ("Blue", typeof(byte));
                    // The row count follows iLenCol, so updateIbit must already match the length
                    // of m_aCol when this runs.
                    for (int i=0; i<iLenCol; i++)
                    {
                        object [] o = new object [5];
                        o [0] = i;
                        // Hex text of the color; for example, R 255, G 128, B 0 gives 0xFF8000.
                        o [1] = String.Format ("0x{0:X02}{1:X02}{2:X02}", m_aCol [i].R, m_aCol [i].G, m_aCol [i].B);
                        o [2] = m_aCol [i].R;
                        o [3] = m_aCol [i].G;
                        o [4] = m_aCol [i].B;
                        // 行を追加
                        dt.Rows.Add (o);
                    }
                    dgvMain.DataSource = dt;

                    // Columns 0 and 1 are derived values and stay read-only. Only columns 2..4
                    // hold editable channels.
                    dgvMain.Columns [0].ReadOnly = true;
                    dgvMain.Columns [0].HeaderText = FormMain_str._COL_Val;
                    dgvMain.Columns [0].Width = 40;
                    dgvMain.Columns [1].ReadOnly = true;
                    dgvMain.Columns [1].HeaderText = FormMain_str._COL_Color;
                    dgvMain.Columns [1].Width = 80;

                    dgvMain.Columns [2].ReadOnly = false;
                    dgvMain.Columns [2].HeaderText = FormMain_str._COL_Red;
                    dgvMain.Columns [2].Width = 40;
                    dgvMain.Columns [3].ReadOnly = false;
                    dgvMain.Columns [3].HeaderText = FormMain_str._COL_Green;
                    dgvMain.Columns [3].Width = 40;
                    dgvMain.Columns [4].ReadOnly = false;
                    dgvMain.Columns [4].HeaderText = FormMain_str._COL_Blue;
                    dgvMain.Columns [4].Width = 40;

                    for (int i=0; i<iLenCol; i++)
                    {
                        dgvMain.Rows [i].Cells [1].Style.BackColor = m_aCol [i];
                        // Text is white on dark swatches. The channel sum is compared with 384, so
                        // (100,100,100) with a sum of 300 gets white text, while (200,200,200)
                        // with 600 gets black.
                        dgvMain.Rows [i].Cells [1].Style.ForeColor = m_aCol [i].R+m_aCol [i].G+m_aCol [i].B < 256*3/2 ? Color.White : Color.Black;
                    }
                }
                dgvMain.ResumeLayout ();
            }
            m_isChanging = false;
        } // convAcol2Dgv

        /// <summary>
        /// Copies grid values back into m_aCol. A row index inside m_aCol rereads only that row. A
        /// null argument, or an index outside m_aCol such as a header row of -1, rereads every row.
        /// The hex text is rewritten under m_isChanging so the write does not fire this method
        /// again, then the bar and icon previews are rebuilt. The method always returns false.
        /// </summary>
        private Boolean convDgv2Acol (DataGridViewCellEventArgs e)
        {
            Boolean  isVal = true;
            int iRow = 0;

            if (e == null)
                isVal = false;

            if (isVal)
            {
                iRow = e.RowIndex;
                if (iRow < 0 || m_aCol.Length <= iRow)
                    isVal = false;
            }
            
            m_isChanging = true;
            {
                if (isVal)
                {
                    // Color.FromArgb with three arguments sets alpha to 255, so any alpha that
                    // came from interpolation or a loaded file is replaced for this row.
                    m_aCol [iRow] = Color.FromArgb (Convert.ToInt32 (dgvMain.Rows [iRow].Cells [2].Value), Convert.ToInt32 (dgvMain.Rows [iRow].Cells [3].Value), Convert.ToInt32 (dgvMain.Rows [iRow].Cells [4].Value));
                    dgvMain.Rows [iRow].Cells [1].Style.BackColor = m_aCol [iRow];
                    dgvMain.Rows [iRow].Cells [1].Value = String.Format ("0x{0:X02}{1:X02}{2:X02}", m_aCol [iRow].R, m_aCol [iRow].G, m_aCol [iRow].B);
                }
                else
                {
                    for (int i=0; i<iLenCol; i++)
                    {
                        m_aCol [i] = Color.FromArgb (Convert.ToInt32 (dgvMain.Rows [i].Cells [2].Value), Convert.ToInt32 (dgvMain.Rows [i].Cells [3].Value), Convert.ToInt32 (dgvMain.Rows [i].Cells [4].Value));
                        dgvMain.Rows [i].Cells [1].Style.BackColor = m_aCol [i];
                        dgvMain.Rows [i].Cells [1].Value = String.Format ("0x{0:X02}{1:X02}{2:X02}", m_aCol [i].R, m_aCol [i].G, m_aCol [i].B);
                    }
                }
            }
            m_isChanging = false;
            
            convData2Bar  (); //
            convData2Icon (); // pict for help/ico

            return false;
        } // convDgv2Acol

        /// <summary>
        /// Puts the selected cells on the clipboard in the grid's own format. Its text form
        /// separates cells with tabs and rows with line breaks, which is the layout cellsPaste
        /// reads back.
        /// </summary>
        private void cellsCopy ()
        {
            Clipboard.SetDataObject (dgvMain.GetClipboardContent ());
        } // func cellsCopy

        /// <summary>
        /// Returns the selected cell with the smallest row, breaking ties by the smallest column;
        /// from (row 3, col 4), (2, 4) and (2, 3) it returns (2, 3). It needs at least one cell,
        /// which cellsPaste checks first.
        /// </summary>
        private DataGridViewCell getTopLeftCellOf (DataGridViewSelectedCellCollection cellsArg)
        {
            DataGridViewCell cellBuff = cellsArg [0];
            for (int i=1; i<cellsArg.Count; i++)
            {
                if (cellsArg [i].RowIndex < cellBuff.RowIndex)
                    cellBuff = cellsArg [i];
                else if (cellsArg [i].RowIndex == cellBuff.RowIndex)
                {
                    if (cellsArg [i].ColumnIndex < cellBuff.ColumnIndex)
                        cellBuff = cellsArg [i];
                }
            } // for cellsArg

            return cellBuff;
        } // func getTopLeftCellOf

        /// <summary>
        /// Linear search of the selection for one row and column pair. cellsPaste calls it once per
        /// pasted field, so the cost grows with selection size times the number of fields.
        /// </summary>
        private Boolean isContained (DataGridViewSelectedCellCollection cellsArg, int iRowArg, int iColArg)
        {
            Boolean isContained = false;
            foreach (DataGridViewCell cell in cellsArg)
            {
                if (cell.RowIndex == iRowArg)
                {
                    if (cell.ColumnIndex == iColArg)
                    {
                        isContained = true;
                        break;
                    }
                }
            } // foreach

            return isContained;
        } // func isContained

        /// <summary>
        /// Writes clipboard text into the channel columns, starting at the top-left selected cell:
        /// lines go to successive rows and tab-separated fields go to successive columns. With one
        /// cell selected every field is written; with several, only fields that land on a selected
        /// cell are written.
        /// </summary>
        private void cellsPaste ()
        {
            int  iRow = 0; // TOP of wws
            int  iCol = 0; // TOP of wws
            DataGridViewSelectedCellCollection  cells = dgvMain.SelectedCells;
            if (cells.Count < 1)
            {
                MessageBox.Show (this, FormMain_str.pasteCells_NotSelected, FormMain_str._CLUT_NAME);
                return;
            }

            DataGridViewCell cellBuff = getTopLeftCellOf (cells);
            iCol = cellBuff.ColumnIndex;
            iRow = cellBuff.RowIndex;

            // Only the red, green and blue columns (2..4) take pasted values, so an anchor in the
            // index or hex column does nothing.
            if (iCol < 2)
                return;
            if (4 < iCol)
                return;

            String  strData = Clipboard.GetText ();
            if (String.IsNullOrEmpty (strData))
                return;

            // Line endings are reduced to single LF characters and trailing ones are removed. This
            // way, text that ends with a newline does not produce an empty last line.
            strData = strData.Replace ("\r\n", "\n"); // msbug
            strData = strData.Replace ('\r', '\n');
            strData = strData.TrimEnd ('\n');
            string[] liness = strData.Split ('\n');
            string[] wwsss;
            byte valBuff = 0;

            try
            {
              // Writes happen with m_isChanging set, so each cell change is not converted on its
              // own; the finally block converts the whole grid once.
              m_isChanging = true;

              foreach (string lineBuff in liness)
              {
                  // Rows past the end of the grid stop the paste. The finally block still commits
                  // whatever was written before that.
                  if (iRow < 0 || dgvMain.Rows.Count <= iRow)
                      return;
                  wwsss = lineBuff.Split ('\t');
                  for (int j=0; j<wwsss.Length && iCol+j<=4; j++)
                  {
                      if (wwsss [j] == null)
                          continue;
                      // Empty fields, such as those from two tabs in a row, leave the target cell
                      // unchanged.
                      if (wwsss [j].Length < 1)
                          continue;
                      if (cells.Count <= 1 || isContained (cells, iRow, iCol+j))
                      {
                          try {
                              // Convert.ToByte throws for text that is not a number or lies
                              // outside 0..255, such as 256. The message names the cell, and the
                              // paste stops while keeping the cells already written.
                              valBuff = Convert.ToByte (wwsss [j]);
                          } catch (Exception exNum) {
                              MessageBox.Show (this, FormMain_str.pasteCells_PasteFailed+"\nCell: ("+iRow+","+(iCol+j)+
                              ")\nData: "+wwsss [j]+"\nReason: "+exNum.Message+"\n"+exNum.StackTrace, FormMain_str._CLUT_NAME);
                              return;
                          }
                          dgvMain.Rows [iRow].Cells [iCol+j].Value = valBuff;
                      } // ckecking cast position
                  }
                  iRow++;
              }
            } catch (Exception ex) {
                MessageBox.Show (this, ex.Message +"\n"+ ex.StackTrace, FormMain_str._CLUT_NAME);
            } finally {
              m_isChanging = false;
              // Passing null rereads every row, because CellValueChanged was suppressed for all
              // the pasted cells.
              convDgv2Acol (null);
            }
        } // cellsPaste

        /// <summary>
        /// Reverses the palette order; with 256 entries, the new entry 0 is the old entry 255. It
        /// goes through updateAcol, which keeps the length and rebuilds the grid and previews.
        /// </summary>
        private void invertCells ()
        {
            Color[]  colsBuff = new Color [iLenCol];
            for (int i=0, j=iLenCol-1; i<iLenCol; i++, j--)
                colsBuff [i] = m_aCol [j];
            updateAcol (colsBuff);
        } // invertCells

        #region Event Receiver dgv

        private void tabData_Resize (object sender, EventArgs e)
        {
            try
            {
                tabDataResize ();
            }
            catch { }
        } // tabData_Resize

        /// <summary>
        /// Ctrl+C and Ctrl+V run the same copy and paste code as the buttons and menu. Other keys
        /// are ignored, and exceptions here are swallowed.
        /// </summary>
        private void dgvMain_KeyDown (object sender, KeyEventArgs e)
        {
            try
            {
                if (!e.Control)
                    return;

                switch (e.KeyCode)
                {
                    default:
                        break;
                    case Keys.C:
                        cellsCopy ();
                        break;
                    case Keys.V:
                        cellsPaste ();
                        break;
                }
            }
            catch { }
        } // dgvMain_KeyDown

        // raw-data edit
        private void dgvMain_CellValueChanged (object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (m_isChanging) // if changing by myself
                    return;
                // Events raised while binding before Load completes are dropped. After that, only
                // the edited row is converted.
                if (m_isReady)
                    convDgv2Acol (e);
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // dgvMain_CellValueChanged

        // 大きすぎの数が入ったセルの対策
        private void dgvMain_DataError (object sender, DataGridViewDataErrorEventArgs e)
        {
            // Runs when a typed value cannot be stored in a byte column, such as 300 or text. The
            // message shows the row, the column and the current value. The edit is then cancelled
            // so the old value stays, the cell is reselected, and ThrowException is cleared so the
            // exception is not rethrown.
            String strMsg = "Row:"+e.RowIndex+", Column:"+e.ColumnIndex+"\nValue: "+dgvMain.Rows [e.RowIndex].Cells [e.ColumnIndex].Value +"\n"+ e.Exception.Message;
            MessageBox.Show(this, strMsg, FormMain_str._CLUT_NAME);
            dgvMain.CancelEdit();
            dgvMain.Rows [e.RowIndex].Cells [e.ColumnIndex].Selected = true;
            e.ThrowException = false;
        } // dgvMain_DataError

        #endregion

        #region Event Receiver conMenuDgv

        private void conMenuDgv_Opening (object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Copy needs a selection. Paste is offered only when the clipboard holds text, the
                // only form cellsPaste reads.
                menuDgvCopy.Enabled = ! (0 == dgvMain.SelectedCells.Count);
                menuDvgPaste.Enabled = Clipboard.ContainsText ();
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // conMenuDgv_Opening

        #endregion

        #region Event Receiver btnDgv

        /// <summary>
        /// The grid's buttons and its context menu items call the same three helpers, and each
        /// handler turns an exception into a message box.
        /// </summary>
        private void btnDgvCopy_Click (object sender, EventArgs e)
        {
            try
            {
                cellsCopy ();
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnDgvCopy_Click

        private void btnDgvPaste_Click (object sender, EventArgs e)
        {
            try
            {
                cellsPaste ();
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnDgvPaste_Click

        private void btnDgvInvert_Click (object sender, EventArgs e)
        {
            try
            {
                invertCells ();
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnDgvInvert_Click

        #endregion

        #region Data Manage

        /// <summary>
        /// Setting the depth selects cmbBit item (value minus 8); values outside the list show a
        /// message and change nothing. The change is made under isChangingCmbBit so the combo
        /// handler does not resample, and updateIbit then derives m_iBit and m_iLenCol from the
        /// selected item.
        /// </summary>
        private int iBit
        {
            set
            {
                int  iCmb = value - 8;
                if (iCmb < 0 || cmbBit.Items.Count <= iCmb)
                {
                    MessageBox.Show (this, FormMain_str.iBit_set_OutOfScope, FormMain_str._CLUT_NAME);
                    return;
                }
                isChangingCmbBit = true;
                {
                    cmbBit.SelectedIndex = iCmb;
                }
                isChangingCmbBit = false;
                updateIbit ();
            }
            get
            {
                return m_iBit;
            }
        } // iBit

        /// <summary>
        /// Number of palette entries, assigned only by updateIbit.
        /// </summary>
        private int iLenCol
        {
            get
            {
                return m_iLenCol;
            }
        } // iLenCol

        /// <summary>
        /// Derives both values from the combo rather than from m_aCol, so after a user change of
        /// cmbBit the new length is known before resampling. Index 2 gives 10 bits and 256*2*2 =
        /// 1024 entries.
        /// </summary>
        private void updateIbit ()
        {
            m_iBit = 8 + cmbBit.SelectedIndex;
            m_iLenCol = 256;
            for (int i=0; i<cmbBit.SelectedIndex; i++)
                m_iLenCol *= 2;
        } // updateIbit

        #endregion

        #region Event Receiver cmbBit

        // switch cmb-data only
        // order
        // set isChangingCmbBit to true
        // change m_iBit, m_iLenCol value
        // update current cmbbufferdata with new setting
        private void cmbBit_SelectedIndexChanged (object sender, EventArgs e)
        {
            try
            {
                // Returns when the change came from the iBit setter, since updateAcol already
                // holds the matching palette in that case.
                if (isChangingCmbBit)
                    return;

                // From here, iLenCol gives the new length while m_aCol still has the old one; the
                // loop needs both.
                updateIbit ();

                Color[]  colsBuff = new Color [iLenCol];
                for (int i=0; i<colsBuff.Length; i++)
                {
                    // Maps new index i to the fractional position i*old/new in the old table.
                    // Going from 512 to 256 entries, i = 3 lands on exactly 6.0, so entry 6 is
                    // copied.
                    decimal   x256 = (decimal)i*m_aCol.Length/(decimal)colsBuff.Length;
                    decimal xFloor = Math.Floor (x256);
                    decimal xPlus1 = xFloor + 1;
                    // An exact position, or one whose next entry would lie past the end, copies
                    // the entry at the truncated position. Going from 256 to 512 entries, i = 511
                    // gives 255.5, so entry 255 is copied.
                    if (xFloor == x256 || m_aCol.Length <= xPlus1)
                        colsBuff [i] = m_aCol [(int)x256];
                    else
                    {
                        Color  c0 = m_aCol [(int)xFloor];
                        Color  c1 = m_aCol [(int)xPlus1];
                        // The blend is weighted by distance. Going from 256 to 512 entries, i = 3
                        // gives 1.5, so entries 1 and 2 each get weight 0.5. Alpha is blended too,
                        // and the int casts truncate.
                        decimal r0 = x256 - xFloor;
                        decimal r1 = xPlus1 - x256;
                        int  a = (int)( c0.A*r1 + c1.A*r0 );
                        int  r = (int)( c0.R*r1 + c1.R*r0 );
                        int  g = (int)( c0.G*r1 + c1.G*r0 );
                        int  b = (int)( c0.B*r1 + c1.B*r0 );
                        colsBuff [i] = Color.FromArgb (a, r, g, b);
                    }
                } // for

                // updateAcol sets the combo again through the iBit setter under isChangingCmbBit,
                // and rebuilds the grid with the resampled entries.
                updateAcol (colsBuff);
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // cmbBit_SelectedIndexChanged

        #endregion

        #region Event Receiver conMenuDgv

        private void menuDgvCopy_Click (object sender, EventArgs e)
        {
            try
            {
                cellsCopy ();
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // menuDgvCopy_Click

        private void menuDgvPaste_Click (object sender, EventArgs e)
        {
            try
            {
                cellsPaste ();
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // menuDgvPaste_Click

        private void menuDgvInvert_Click (object sender, EventArgs e)
        {
            try
            {
                invertCells ();
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // menuDgvInvert_Click

        #endregion

        #region Event Receiver pre btnGray

        /// <summary>
        /// Each preset button replaces the palette with a fixed table from Clut. updateAcol stores
        /// a copy, so later grid edits leave the Clut table unchanged.
        /// </summary>
        private void btnGray_Click (object sender, EventArgs e)
        {
            try
            {
                updateAcol (Clut.acol8Gray); // this func has validation of self
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnGray_Click

        private void btnRed_Click (object sender, EventArgs e)
        {
            try
            {
                updateAcol (Clut.acol8Red); // this func has validation of self
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnRed_Click

        private void btnGreen_Click (object sender, EventArgs e)
        {
            try
            {
                updateAcol (Clut.acol8Green); // this func has validation of self
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnGreen_Click

        private void btnBlue_Click (object sender, EventArgs e)
        {
            try
            {
                updateAcol (Clut.acol8Blue); // this func has validation of self
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnBlue_Click

        private void btnYellow_Click (object sender, EventArgs e)
        {
            try
            {
                updateAcol (Clut.acol8Yellow); // this func has validation of self
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnYellow_Click

        private void btnCyan_Click (object sender, EventArgs e)
        {
            try
            {
                updateAcol (Clut.acol8Cyan); // this func has validation of self
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnCyan_Click

        private void btnMagenta_Click (object sender, EventArgs e)
        {
            try
            {
                updateAcol (Clut.acol8Magenta); // this func has validation of self
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnMagenta_Click

        private void btnHotIron_Click (object sender, EventArgs e)
        {
            try
            {
                updateAcol (Clut.acol8HotIron); // this func has validation of self
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnHotIron_Click

        private void btnPet_Click (object sender, EventArgs e)
        {
            try
            {
                updateAcol (Clut.acol8Pet); // this func has validation of self
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnPet_Click

        private void btnHotMetalBlue_Click (object sender, EventArgs e)
        {
            try
            {
                updateAcol (Clut.acol8HotMetalBlue); // this func has validation of self
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnHotMetalBlue_Click

        private void btnPet20Step_Click (object sender, EventArgs e)
        {
            try
            {
                updateAcol (Clut.acol8Pet20Step); // this func has validation of self
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnPet20Step_Click

        /// <summary>
        /// These handlers use the aCol8 tables and behave like the presets above, passing a Clut
        /// table straight to updateAcol.
        /// </summary>
        private void btnB2W2R_Click(object sender, EventArgs e)
        {
            try
            {
                updateAcol(Clut.aCol8B2W2R);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        } // btnB2W2R_Click

        private void btnB2W2RInv_Click(object sender, EventArgs e)
        {
            try
            {
                updateAcol(Clut.aCol8B2W2RInv);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        } // btnB2W2RInv_Click

        private void btnSeparate_Click(object sender, EventArgs e)
        {
            try
            {
                updateAcol(Clut.aCol8Separate);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        } // btnSeparate_Click

        private void btnK2R2Y2G2B2M2W_Click(object sender, EventArgs e)
        {
            try
            {
                updateAcol(Clut.aCol8K2R2G2C2W);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        } // btnK2R2Y2G2B2M2W_Click

        private void btnK2R2Y2G2C2WInv_Click(object sender, EventArgs e)
        {
            try
            {
                updateAcol(Clut.aCol8K2R2G2C2WInv);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        } // btnK2R2Y2G2C2WInv_Click

        private void btnK2B2C2G2Y2R2M2W_Click(object sender, EventArgs e)
        {
            try
            {
                updateAcol(Clut.aCol8K2B2C2G2Y2R2M2W);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        } // btnK2B2C2G2Y2R2M2W_Click

        private void btnK2B2C2G2Y2R2M2WInv_Click(object sender, EventArgs e)
        {
            try
            {
                updateAcol(Clut.aCol8K2B2C2G2Y2R2M2WInv);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        } // btnK2B2C2G2Y2R2M2WInv_Click

        private void btnR2Y2G2B2M_Click(object sender, EventArgs e)
        {
            try
            {
                updateAcol(Clut.aCol8R2Y2G2B2M);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        } // btnR2Y2G2B2M_Click

        private void btnR2Y2G2B2MInv_Click(object sender, EventArgs e)
        {
            try
            {
                updateAcol(Clut.aCol8R2Y2G2B2MInv);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        } // btnR2Y2G2B2MInv_Click

        private void btnR2Y2G2B_Click(object sender, EventArgs e)
        {
            try
            {
                updateAcol(Clut.aCol8R2Y2G2B);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        } // btnR2Y2G2B_Click

        private void btnR2Y2G2BInv_Click(object sender, EventArgs e)
        {
            try
            {
                updateAcol(Clut.aCol8R2Y2G2BInv);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        } // btnR2Y2G2BInv_Click

        private void btnR2y2G_Click(object sender, EventArgs e)
        {
            try
            {
                updateAcol(Clut.aCol8R2Y2G);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        } // btnR2y2G_Click

        private void btnR2Y2GInv_Click(object sender, EventArgs e)
        {
            try
            {
                updateAcol(Clut.aCol8R2Y2GInv);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        } // btnR2Y2GInv_Click

        #endregion

        #region tabClut

        /// <summary>
        /// Fits widths on the table tab. The path box and both groups get the tab's client width
        /// minus 16, and the controls inside a group get the group's client width minus 16.
        /// btnClutLoad sits in grpBLoad, so its final width comes from the second pass.
        /// </summary>
        private void tabClutResize ()
        {
            const int stRestSide = 16; // margin of tabClut outside the controls
            const int stRestInGrp = 16; // margin inside grpBLoad|grpBSave
            int iWtCtrl;

            Size szIn;
            szIn = tabClut.ClientSize;
            iWtCtrl = szIn.Width - stRestSide;

            txtBPathClut.Width = iWtCtrl;
            btnClutLoad.Width = iWtCtrl;
            grpBLoad.Width = iWtCtrl;
            grpBSave.Width = iWtCtrl;

            // Read after grpBLoad.Width is set, so the inner width follows the new group width.
            // The controls in grpBSave reuse it because both groups were given the same width.
            iWtCtrl = grpBLoad.ClientSize.Width - stRestInGrp;
            btnClutLoad.Width = iWtCtrl;
            cmBLut.Width = iWtCtrl;
            txtBExpFmt.Width = iWtCtrl;
            cmBFmt.Width = iWtCtrl;
            btnClutSave.Width = iWtCtrl;
            btnClutSaveAs.Width = iWtCtrl;
        } // func tabClutResize

        // true if the folder of the path does not exist
        private Boolean checkPath ()
        {
            // An empty path also counts as unusable. The file itself need not exist, so a new name
            // in an existing folder passes.
            if (txtBPathClut.Text.Length < 1)
              return true;

            String strPath = txtBPathClut.Text;
            String strDir  = MyPath.strPathDirFromFile (strPath);
            if (! Directory.Exists (strDir))
              return true;

            return false;
        } // func checkPath

        /// <summary>
        /// Asks for a save path and stores it in txtBPathClut, returning true if the user cancels.
        /// The dialog starts on the current file if it exists; otherwise it starts on the chosen
        /// folder or the previous folder, as selected on the settings tab.
        /// </summary>
        private Boolean saveDlgClut (FmtClut fmtArg)
        {
            SaveFileDialog  dlrSave = new SaveFileDialog ();
            if      (File.Exists (txtBPathClut.Text))
                dlrSave.FileName = txtBPathClut.Text;
            else if (rbtnSpecified.Checked)
            {
              if (Directory.Exists (txtBFolderClut.Text))
                  dlrSave.InitialDirectory = txtBFolderClut.Text;
            }
            else //if (rbtnPrev.Checked)
            {
              if (Directory.Exists (appSetting.strDirPrev))
                  dlrSave.InitialDirectory = appSetting.strDirPrev;
            }

            dlrSave.Filter = FormMain_str._Filter_lut+FormMain_str._Filter_clut+
                             FormMain_str._Filter_txt+FormMain_str._Filter_csv+FormMain_str._Filter_All;
            // FilterIndex counts from 1 over the filter entries in the order they were joined.
            // simple selects the first, siemens the second, csv the fourth, and every other format
            // the third.
            int  iFltBuff = 0;
            switch (fmtArg)
            {
                case FmtClut.simple:
                    iFltBuff = 1;
                    break;
                case FmtClut.siemens:
                    iFltBuff = 2;
                    break;
                case FmtClut.csv:
                    iFltBuff = 4;
                    break;
                default: // case FmtClut.pal1024:
                    iFltBuff = 3;
                    break;
            } // switch fmtArg
            dlrSave.FilterIndex = iFltBuff;

            // Cancel returns true, which saveClut reports as no path given.
            if (DialogResult.OK != dlrSave.ShowDialog (this))
            {
              dlrSave.Dispose ();
              return true;
            }
            
            // Only a confirmed name reaches txtBPathClut, where saveClut and checkPath read it.
            txtBPathClut.Text = dlrSave.FileName;

            return false;
        } // func saveDlgClut

        // assume user do not know EXSTENSION and ITS FORMAT(and neither how it saves)
        private void saveClut (Boolean isMustDlgArg, FmtClut fmtArg)
        {
            // Writes m_aCol in the given format, looping until the write succeeds or the user
            // stops. A dialog opens first in three cases: when one is requested, when the stored
            // path is empty or its folder is missing, or after a failed write the user chose to
            // retry. Cancelling the dialog ends with a message.
            for (Boolean isDlgOrErr = isMustDlgArg; ; )
            {
              // Example: a plain Save with an empty path starts with isDlgOrErr false. checkPath
              // returns true, the flag is set, and the next pass opens the dialog.
              if ( isDlgOrErr && saveDlgClut (fmtArg) )
              {
                MessageBox.Show (this, FormMain_str.saveClut_PathNotSpecified, FormMain_str._CLUT_NAME);
                return;
              }
              else if ( checkPath () )
              {
                isDlgOrErr = true;
                continue; // try again with dlg
              }
              // Each Clut writer here returns true on failure, which the check after the switch
              // relies on.
              Boolean isError = true;
              switch (fmtArg)
              {
                  case FmtClut.siemens:
                      isError = clut.Clut.saveAcol2ClutSiemens (m_aCol, txtBPathClut.Text, (Form)this);
                      break;
                  case FmtClut.simple:
                      isError = clut.Clut.saveAcol2ClutSimple (m_aCol, txtBPathClut.Text, (Form)this);
                      break;
                  case FmtClut.pal1024:
                      isError = clut.Clut.saveAcol2ClutBGRAn (m_aCol, txtBPathClut.Text, (Form)this);
                      break;
                  case FmtClut.tab:
                      isError = Clut.saveAcolToTxt (m_aCol, '\t', txtBPathClut.Text, (Form)this);
                      break;
                  case FmtClut.space:
                      isError = Clut.saveAcolToTxt (m_aCol, ' ', txtBPathClut.Text, (Form)this);
                      break;
                  case FmtClut.csv:
                      isError = Clut.saveAcolToTxt (m_aCol, ',', txtBPathClut.Text, (Form)this);
                      break;
                  case FmtClut.hex:
                      isError = Clut.saveAcolToHexTxt (m_aCol, txtBPathClut.Text, (Form)this);
                      break;
              } // switch fmtArg
              if ( ! isError )
                break;
              // Answering No ends without saving, while Yes reopens the dialog so another path can
              // be chosen.
              if (DialogResult.No == MessageBox.Show (this, FormMain_str.saveClut_ErrRetry, FormMain_str._CLUT_NAME, MessageBoxButtons.YesNo))
                return;
              isDlgOrErr = true;
            } // for
        } // func saveClut

        private void tabClut_Resize (object sender, EventArgs e)
        {
            try
            {
                tabClutResize ();
            }
            catch { }
        } // func tabClut_Resize

        /// <summary>
        /// Loads a table file. Bytes that Clut.getAcolFromAby cannot read as a table are tried as
        /// XML; if that parses, the names of the root's lutTable children fill cmBLut and the
        /// palette stays unchanged until one is picked. A readable table replaces the palette and
        /// clears any XML list.
        /// </summary>
        private void btnClutLoad_Click (object sender, EventArgs e)
        {
          try
          {
            OpenFileDialog dlg = new OpenFileDialog ();
            dlg.Filter = FormMain_str._Filter_CLUT_All+FormMain_str._Filter_All;

            // Start location order: the current file if it exists, then either the chosen folder
            // or the previous folder, according to the radio buttons on the settings tab.
            if (File.Exists (txtBPathClut.Text))
                dlg.FileName = txtBPathClut.Text;
            else if (rbtnSpecified.Checked)
            {
                if (Directory.Exists (txtBFolderClut.Text))
                    dlg.InitialDirectory = txtBFolderClut.Text;
            }
            else //if (rbtnPrev.Checked)
            {
                if (Directory.Exists (appSetting.strDirPrev))
                    dlg.InitialDirectory = appSetting.strDirPrev;
            }

            if (DialogResult.OK != dlg.ShowDialog (this))
            {
              dlg.Dispose ();
              return;
            }

            // The path box takes the new name before the file is read, so later saves target this
            // file even if reading fails.
            txtBPathClut.Text = dlg.FileName;
                String strPath;
                strPath = txtBPathClut.Text;
                if (!File.Exists (strPath))
                {
                    MessageBox.Show (this, FormMain_str.btnClutLoad_Click_FileNotFound+"\n"+strPath, FormMain_str._CLUT_NAME);
                    return;
                }

                byte[] aby = clut.Clut.getAbyFromFile (strPath, (Form)this);
                if (aby == null)
                {
                    MessageBox.Show (this, FormMain_str.btnClutLoad_Click_LoadFailed+"\n"+strPath, FormMain_str._CLUT_NAME);
                    return;
                }

                Boolean isEr = false;
                Color[] f = Clut.getAcolFromAby (aby, ref isEr);
                if (isEr)
                {
                    try {
                        m_xDoc = new XmlDocument ();
                        // The bytes are decoded as ASCII before parsing, and with XmlResolver set
                        // to null, LoadXml resolves no external resources.
                        String  b = Encoding.ASCII.GetString (aby);
                        m_xDoc.XmlResolver = null; // JVN:78276315
                        m_xDoc.LoadXml (b);

                        cmBLut.Enabled = true;
                        lblCmbLut.Visible = true;
                        // Clearing may raise cmBLut_SelectedIndexChanged with index -1, and
                        // getAcolByIdxXml answers that index with null.
                        cmBLut.Items.Clear ();
                        XmlNode n = m_xDoc.DocumentElement;
                        foreach (XmlNode child in n.ChildNodes)
                        {
                            if (child.Name != "lutTable")
                                continue;
                            String strLutName = (child as XmlElement).GetAttribute ("name");
                            cmBLut.Items.Add (strLutName);
                        } // foreach child

                        // Returns without touching m_aCol; the user then picks a table from the
                        // list.
                        return;
                    } catch (Exception ex) {
                        // A parse failure is reported, and control falls through to the check of f
                        // below.
                        MessageBox.Show (this, ex.Message+"\n"+ex.StackTrace, FormMain_str._CLUT_NAME);
                    }
                } // if xml
                if (f != null)
                {
                    updateAcol (f);
                    // Dropping the XML keeps cmBLut from reading an old document. It is cleared
                    // before the list, so the resulting -1 selection change finds nothing.
                    m_xDoc = null; // initialize for save as
                    cmBLut.Items.Clear ();
                    cmBLut.Enabled = false;
                    lblCmbLut.Visible = false;
                    MessageBox.Show (this, FormMain_str.ClutLoadSuccess, FormMain_str._CLUT_NAME);
                    return;
                }
                MessageBox.Show (this, FormMain_str.btnClutLoad_Click_InterpretFailed+"\n"+strPath, FormMain_str._CLUT_NAME);
          } catch (Exception ex) {
            Share.errMsgBox (this, ex);
          }
        } // btnClutLoad_Click

        /// <summary>
        /// Returns the colors of the iArg-th lutTable child of the root. Only lutTable elements are
        /// counted, so the index matches cmBLut, which was filled the same way. It returns null
        /// when there is no document, the index is negative, no such table exists, a parse error
        /// occurs (after a message), or Clut.getIBit rates the count below 8.
        /// </summary>
        private Color[] getAcolByIdxXml (int iArg)
        {
            if (m_xDoc == null)
                return null;
            if (iArg < 0)
                return null;
            try
            {
                XmlNode  root = m_xDoc.DocumentElement;
                XmlNodeList  nl = root.ChildNodes;
                XmlNode  child = null;
                int  iLut = 0;
                foreach (XmlNode nBuff in nl)
                {
                    if (nBuff.Name != "lutTable")
                        continue;
                    if (iLut == iArg)
                    {
                        child = nBuff;
                        break;
                    }
                    iLut++;
                }
                if (child == null)
                    return null;

                List<Color>  lsBuff = new List<Color> ();
                foreach (XmlNode cc in child.ChildNodes)
                {
                    if (cc.Name != "color")
                        continue;
                    
                    String  strVal = (cc as XmlElement).GetAttribute ("value");
                    // value is read as hex: FF8000 gives red 255, green 128 and blue 0. Bits above
                    // the low 24 are masked off, and alpha is 255.
                    int     val = Convert.ToInt32 (strVal, 16);
                    lsBuff.Add (Color.FromArgb ((val & 0xff0000)>>16, (val & 0x00ff00)>>8, (val & 0x0000ff)>>0));
                } // loop child owned color 

                if (8 <= clut.Clut.getIBit (lsBuff.Count)) // check if it is Not fake, weak check
                    return lsBuff.ToArray ();
            }
            catch (Exception ex)
            {
                MessageBox.Show (this, ex.Message+"\n"+ex.StackTrace, FormMain_str._CLUT_NAME);
            }

            return null;
        } // getAcolByIdxXml

        private void cmBLut_SelectedIndexChanged (object sender, EventArgs e)
        {
            try
            {
                // A null result, as for index -1 after the list is cleared, leaves the palette
                // unchanged; otherwise the chosen table replaces it.
                Color[] f = getAcolByIdxXml (cmBLut.SelectedIndex);
                if (f == null)
                    return;

                updateAcol (f);
                MessageBox.Show (this, FormMain_str.ClutLoadSuccess, FormMain_str._CLUT_NAME);
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // cmBLut_SelectedIndexChanged

        /// <summary>
        /// Fills the format list in the order that saveClut(Boolean) and
        /// cmBFmt_SelectedIndexChanged expect: index 0 is the no-format entry and 1..7 are the
        /// formats. Selecting index 0 runs the change handler, which disables saving.
        /// </summary>
        private void initializeCmbFmt ()
        {
            cmBFmt.Items.Clear ();
            cmBFmt.Items.Add (FormMain_str._Fmt_Null);
            cmBFmt.Items.Add (FormMain_str._Fmt_Simple);
            cmBFmt.Items.Add (FormMain_str._Fmt_Siemens);
            cmBFmt.Items.Add (FormMain_str._Fmt_Struct);
            cmBFmt.Items.Add (FormMain_str._Fmt_Tab);
            cmBFmt.Items.Add (FormMain_str._Fmt_Spc);
            cmBFmt.Items.Add (FormMain_str._Fmt_Csv);
            cmBFmt.Items.Add (FormMain_str._Fmt_Hex);
            cmBFmt.SelectedIndex = 0;
        } // initializeCmbFmt

        private void cmBFmt_SelectedIndexChanged (object sender, EventArgs e)
        {
            try
            {
                Boolean  is_Brandnewer = true;
                // Shows the description of the chosen format. Both save buttons are enabled only
                // for indexes 1..7; index 0 or -1 falls to default and disables them.
                switch (cmBFmt.SelectedIndex)
                {
                default:
                    txtBExpFmt.Text = FormMain_str._Exp_Null;
                    is_Brandnewer = false;
                    break;
                case 1:
                    txtBExpFmt.Text = FormMain_str._Exp_Simple;
                    break;
                case 2:
                    txtBExpFmt.Text = FormMain_str._Exp_Siemens;
                    break;
                case 3:
                    txtBExpFmt.Text = FormMain_str._Exp_Struct;
                    break;
                case 4:
                    txtBExpFmt.Text = FormMain_str._Exp_Tab;
                    break;
                case 5:
                    txtBExpFmt.Text = FormMain_str._Exp_Spc;
                    break;
                case 6:
                    txtBExpFmt.Text = FormMain_str._Exp_Csv;
                    break;
                case 7:
                    txtBExpFmt.Text = FormMain_str._Exp_Hex;
                    break;
                } // switch cmBFmt 
                btnClutSave.Enabled = is_Brandnewer;
                btnClutSaveAs.Enabled = is_Brandnewer;
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // cmBFmt_SelectedIndexChanged

        // isDlgArg : if save as ?
        private void saveClut (Boolean isDlgArg)
        {
            // Maps the format combo to FmtClut, for example index 3 to pal1024. With no format
            // chosen, it only shows the no-format text.
            switch (cmBFmt.SelectedIndex)
            {
                default:
                    MessageBox.Show (this, FormMain_str._Exp_Null, FormMain_str._CLUT_NAME);
                    break;
                case 1:
                    saveClut (isDlgArg, FmtClut.simple);
                    break;
                case 2:
                    saveClut (isDlgArg, FmtClut.siemens);
                    break;
                case 3:
                    saveClut (isDlgArg, FmtClut.pal1024);
                    break;
                case 4:
                    saveClut (isDlgArg, FmtClut.tab);
                    break;
                case 5:
                    saveClut (isDlgArg, FmtClut.space);
                    break;
                case 6:
                    saveClut (isDlgArg, FmtClut.csv);
                    break;
                case 7:
                    saveClut (isDlgArg, FmtClut.hex);
                    break;
            } // switch cmBFmt
        } // saveClut

        private void btnClutSave_Click (object sender, EventArgs e)
        {
            try
            {
                // Save uses the stored path when it is usable and asks only otherwise, while Save
                // As always opens the dialog first.
                saveClut (false);
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnClutSave_Click

        private void btnClutSaveAs_Click (object sender, EventArgs e)
        {
            try
            {
                saveClut (true);
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnClutSaveAs_Click

        #endregion

        #region tabImage

        /// <summary>
        /// Redraws the bar preview from m_aCol. It returns true and keeps the old image when the
        /// palette is missing or shorter than 256 entries, or when drawing fails (after showing a
        /// message). A null bitmap also keeps the old image but returns false.
        /// </summary>
        private Boolean convData2Bar ()
        {
            if (m_aCol == null || m_aCol.Length < 256)
                return true;

            try
            {
                Bitmap  b = Clut.getBmpBarFromAcol (m_aCol);
                if (b != null)
                    pictBar.Image = b;
            }
            catch (Exception ex)
            {
                MessageBox.Show (this, ex.Message +"\n"+ ex.StackTrace);
                return true;
            }

            return false;
        } // func convData2Bar

        /// <summary>
        /// Same checks and return values as convData2Bar, applied to the icon preview.
        /// </summary>
        private Boolean convData2Icon ()
        {
            if (m_aCol == null || m_aCol.Length < 256)
                return true;

            try
            {
                Bitmap  b = Clut.getBmpIconFromAcol (m_aCol);
                if (b != null)
                    pictIcon.Image = b;
            }
            catch (Exception ex)
            {
                MessageBox.Show (this, ex.Message +"\n"+ ex.StackTrace);
                return true;
            }

            return false;
        } // convData2Icon

        #region tabImage

        private void imgCopy ()
        {
            // Copy does nothing when no reference image is loaded.
            if (pictImg.Image == null)
                return;
            Clipboard.SetImage (pictImg.Image);
        } // imgCopy

        private void imgPaste ()
        {
            // Clipboard.GetImage returns null when the clipboard holds no image, so pasting in
            // that case clears the picture.
            pictImg.Image = Clipboard.GetImage ();
        } // imgPaste

        #endregion

        #region Event Receiver tabImage

        private void tabImage_PreviewKeyDown (object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // Ctrl+C and Ctrl+V on the image tab copy or paste the reference picture; other
                // keys are ignored.
                if (!e.Control)
                    return;

                switch (e.KeyCode)
                {
                    default:
                        break;
                    case Keys.C:
                        imgCopy ();
                        break;
                    case Keys.V:
                        imgPaste ();
                        break;
                }
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // tabImage_PreviewKeyDown

        /// <summary>
        /// Writes the bar preview as BMP to the chosen file. Cancelling disposes the dialog and
        /// writes nothing.
        /// </summary>
        private void btnSaveBar_Click (object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog  dlrSave = new SaveFileDialog ();
                dlrSave.Filter = FormMain_str._Filter_bmp+FormMain_str._Filter_All;
                if (DialogResult.OK != dlrSave.ShowDialog (this))
                {
                    dlrSave.Dispose ();
                    return;
                }

                pictBar.Image.Save (dlrSave.FileName, ImageFormat.Bmp);
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnSaveBar_Click

        #endregion

        #region Event Receiver btnSaveIcon

        /// <summary>
        /// Writes the icon preview with ImageFormat.Icon to the chosen file. Cancelling writes
        /// nothing.
        /// </summary>
        private void btnSaveIcon_Click (object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog  dlrSave = new SaveFileDialog ();
                dlrSave.Filter = FormMain_str._Filter_ico+FormMain_str._Filter_All;
                if (DialogResult.OK != dlrSave.ShowDialog (this))
                {
                    dlrSave.Dispose ();
                    return;
                }

                pictIcon.Image.Save (dlrSave.FileName, ImageFormat.Icon);
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnSaveIcon_Click

        #endregion

        #region Event Receiver btnImgRef

        /// <summary>
        /// Loads an image file as the reference picture from which the two bar buttons sample
        /// colors.
        /// </summary>
        private void btnImgRef_Click (object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog  dlrOpen = new OpenFileDialog ();
                dlrOpen.Filter = FormMain_str._Filter_bmp+FormMain_str._Filter_jpg+FormMain_str._Filter_All;
                if (DialogResult.OK != dlrOpen.ShowDialog (this))
                {
                    dlrOpen.Dispose ();
                    return;
                }

                Bitmap  m_bmpImg = new Bitmap (dlrOpen.FileName);
                pictImg.Image = m_bmpImg;
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnImgRef_Click

        #endregion

        #region Event Receiver btnImgCopy/Paste

        private void btnImgCopy_Click (object sender, EventArgs e)
        {
            try
            {
                imgCopy ();
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnImgCopy_Click

        private void btnImgPaste_Click (object sender, EventArgs e)
        {
            try
            {
                imgPaste ();
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnImgPaste_Click

        #endregion

        #region Event Receiver conMenuImg

        private void conMenuImg_Opening (object sender, CancelEventArgs e)
        {
            try
            {
                menuImgCopy.Enabled = ! (null == pictImg.Image);
                menuImgPaste.Enabled = Clipboard.ContainsImage ();
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // conMenuImg_Opening

        private void menuImgCopy_Click (object sender, EventArgs e)
        {
            try
            {
                imgCopy ();
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // menuImgCopy_Click

        private void menuImgPaste_Click (object sender, EventArgs e)
        {
            try
            {
                imgPaste ();
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // menuImgPaste_Click

        #endregion

        #region Event Receiver btnImgBarImg

        /// <summary>
        /// Builds a 256-entry palette from the top row of the reference image, taking entry i from
        /// pixel (i, 0). A narrower image repeats its last pixel, so with a width of 100, entries
        /// 100..255 all take pixel 99. The image is copied into a new Bitmap so GetPixel is
        /// available whatever type pictImg.Image holds.
        /// </summary>
        private void btnImgBarX_Click (object sender, EventArgs e)
        {
            try
            {
                if (pictImg.Image == null)
                    return;

                Bitmap   b = new Bitmap (pictImg.Image);
                int      iPointX;
                Color[]  colsBuff = new Color [256];
                for (int i=0; i<256; i++)
                {
                    iPointX = i;
                    if (b.Width <= iPointX)
                        iPointX = b.Width-1;
                    colsBuff [i] = b.GetPixel (iPointX, 0);
                }

                // The result always has 256 entries, whatever depth was selected before, and
                // updateAcol sets the combo to match.
                updateAcol (colsBuff);
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnImgBarX_Click

        /// <summary>
        /// Works like the X variant but along the left column, taking entry i from pixel (0, i); a
        /// shorter image repeats its bottom pixel.
        /// </summary>
        private void btnImgBarY_Click (object sender, EventArgs e)
        {
            try
            {
                if (pictImg.Image == null)
                    return;

                Bitmap   b = new Bitmap (pictImg.Image);
                int      iPointY;
                Color[]  colsBuff = new Color [256];
                for (int i=0; i<256; i++)
                {
                    iPointY = i;
                    if (b.Height <= iPointY)
                        iPointY = b.Height-1;
                    colsBuff [i] = b.GetPixel (0, iPointY);
                }

                updateAcol (colsBuff);
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnImgBarY_Click

        #endregion

        #endregion

        #region tabSetting

        /// <summary>
        /// Widens the folder box to the tab's client width minus 16, and keeps the browse button 8
        /// pixels from the right edge.
        /// </summary>
        private void tabSettingResize ()
        {
            Size szIn;
            szIn = tabSetting.ClientSize;

            txtBFolderClut.Width = tabSetting.ClientSize.Width - 16;
            btnRefFolder.Left = tabSetting.ClientSize.Width - 8 - btnRefFolder.Width;
        } // func tabSettingResize

        private void tabSetting_Resize (object sender, EventArgs e)
        {
            try
            {
                tabSettingResize ();
            }
            catch { }
        } // tabSetting_Resize

        #endregion

        #region Event Receiver rbtn,etc

        /// <summary>
        /// Enables the folder box and browse button only in specified-folder mode, and saves the
        /// mode at once. rbtnPrev needs no handler, because checking it unchecks this button and
        /// fires this handler too.
        /// </summary>
        private void rbtnSpecified_CheckedChanged (object sender, EventArgs e)
        {
            try
            {
                txtBFolderClut.Enabled = rbtnSpecified.Checked;
                btnRefFolder.Enabled = rbtnSpecified.Checked;
                appSetting.isDirSpecified = rbtnSpecified.Checked;
                appSetting.Save ();
            } catch (Exception ex) {
                Share.errMsgBox (this, ex);
            }
        } // rbtnSpecified_CheckedChanged

        #endregion

        #region Event Receiver btnRefFolder

        /// <summary>
        /// Lets the user pick the specified folder. The choice goes into the settings object and
        /// the text box, and reaches disk at the next appSetting.Save, such as on a move or on
        /// closing.
        /// </summary>
        private void btnRefFolder_Click (object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog  dlg = new FolderBrowserDialog ();
                if (Directory.Exists (txtBFolderClut.Text))
                    dlg.SelectedPath = MyPath.strPathDirExistUp (txtBFolderClut.Text, false);
                if (DialogResult.OK != dlg.ShowDialog (this))
                {
                    dlg.Dispose ();
                    return;
                }
                else
                {
                    appSetting.strDirSpecified = dlg.SelectedPath;
                    txtBFolderClut.Text = dlg.SelectedPath;
                }
            } catch (Exception ex) {
                Share.errMsgBox (this, ex);
            }
        } // btnRefFolder_Click

        #endregion

        /// <summary>
        /// Saves the language index at once. The culture itself is set only in the constructor, so
        /// the change takes effect at the next start. The message is shown only once m_isReady is
        /// true, so the selection made in FormMain_Load stays silent.
        /// </summary>
        private void cmBLang_SelectedIndexChanged (object sender, EventArgs e)
        {
            try
            {
                appSetting.iLang = cmBLang.SelectedIndex;
                appSetting.Save();
                if (m_isReady)
                    MessageBox.Show(this, FormMain_str.cmBLang_SelectedIndexChanged_Msg, FormMain_str._CLUT_NAME);
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // cmBLang_SelectedIndexChanged

        /// <summary>
        /// Shows the about form modally, with this form as its owner.
        /// </summary>
        private void btnAbout_Click (object sender, EventArgs e)
        {
            try
            {
                FormAbout  fa = new FormAbout ();
                fa.ShowDialog (this);
            }
            catch (Exception ex)
            {
                Share.errMsgBox (this, ex);
            }
        } // btnAbout_Click

    } // class FormMain
} // namespace clut_editor
