/*
 * Turns keystrokes and view-menu clicks into changes of the shown image: window level and width,
 * panning, magnification, slice and column position, rotation and mirroring, filtering and gamma.
 * FormView_KeyDown chooses an action from the exact modifier combination and then the key code,
 * and most menu handlers do the same through shared change methods such as changeWlww,
 * changeImgMag256, changeSpin, changeMirror and changeSliceIdx. Most handlers catch exceptions and
 * report them through Share.errMsgBox. Menus whose contents depend on current state, such as the
 * column list, WLWW captions, WLWW directory and gamma icon, are rebuilt or relabelled in their
 * DropDownOpening handlers.
 */
using dcm_lib;
using dcm_setting;
using img_prinerix;
using misc;
using my_dx;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Media;
using System.Windows.Forms;
using common_config;

namespace dcm_viewer
{
	public partial class FormView
	{
        #region メソッド
        /// <summary>
        /// Each modifier branch compares the whole modifier mask for equality, so Ctrl, Shift and
        /// Ctrl+Shift are handled separately. Any other combination, such as one that includes Alt,
        /// fails all three tests and reaches the unmodified switch. Each branch returns after its
        /// switch, so an unlisted key with a handled modifier does nothing.
        /// </summary>
        private void FormView_KeyDown ( Keys keyArg )
        {
            //修飾CTRL
            if ( ( ( int ) keyArg & ( int ) Keys.Modifiers ) == ( int ) Keys.Control )
            {
                // With Ctrl, Space and B change the first argument by +10 and -10, and N and V
                // change the second by +5 and -5. The same four keys appear in every branch, so
                // they act as one cluster whose meaning the modifier picks.
                switch ( keyArg & Keys.KeyCode )
                {
                case Keys.Space:
                    changeWlwwModify ( 10 , 0 , false );
                    return;
                case Keys.B :
                    changeWlwwModify ( -10 , 0 , false );
                    return;
                case Keys.N :
                    changeWlwwModify ( 0 , 5 , false );
                    return;
                case Keys.V :
                    changeWlwwModify ( 0 , -5 , false );
                    return;
                }
                // Without this return, Ctrl plus an unlisted key would fall into the unmodified
                // handling below.
                return;
            }
            //修飾SHIFT
            if ( ( ( int ) keyArg & ( int ) Keys.Modifiers ) == ( int ) Keys.Shift )
            {
                // With Shift, Space and B move the image point by ±5 on its second coordinate, and
                // N and V by ±5 on its first. Shift+Insert calls capture with true, while plain
                // Insert passes false.
                switch ( keyArg & Keys.KeyCode )
                {
                case Keys.Space:
                    changeImgPtModify ( 0 , 5 , false );
                    return;
                case Keys.B :
                    changeImgPtModify ( 0 , -5 , false );
                    return;
                case Keys.N :
                    changeImgPtModify ( 5 , 0 , false );
                    return;
                case Keys.V :
                    changeImgPtModify ( -5 , 0 , false );
                    return;
                case Keys.F10:
                    delAllSh();
                    return;
                case Keys.Insert :
                    capture ( true );
                    return;
                }
                return;
            }
            //修飾CTRL+SHIFT
            if ( ( ( int ) keyArg & ( int ) Keys.Modifiers ) == ( int ) ( Keys.Control | Keys.Shift ) )
            {
                // Ctrl+Shift pairs the keys: Space and N both step magnification by +16, and B and
                // V both step it by -16. The magnification menu handlers use the same scale, with
                // fixed values from 16 to 4096.
                switch ( keyArg & Keys.KeyCode )
                {
                case Keys.Space:
                case Keys.N :
                    changeImgMag256Modify ( 16 , true , false );
                    return;
                case Keys.B :
                case Keys.V :
                    changeImgMag256Modify ( -16 , true , false );
                    return;
                }
                return;
            }
            //修飾なし
            switch ( keyArg & Keys.KeyCode )
            {
            // menuColEach_Click passes a column difference as the first argument of
            // changeSliceIdx. So N and V step one column right or left, and Space and B step
            // within the current column.
            case Keys.Space:
                changeSliceIdx ( 0 , 1 );
                return;
            case Keys.B :
                changeSliceIdx ( 0 , -1 );
                return;
            case Keys.N :
                changeSliceIdx ( 1 , 0 );
                return;
            case Keys.V :
                changeSliceIdx ( -1 , 0 );
                return;

            //WLWW
            case Keys.D1 :
                // Digit-row keys pick WLWW presets with a zero-based index, so D1 selects entry 0
                // and D9 entry 8, while D0 restores the slice's original WLWW.
                aMenuItemWlww_Click ( 0 );
                return;
            case Keys.NumPad1:
                // When the MDI frame's isNumPadCine is set, a numpad key passes its own digit to
                // setCineTimer: NumPad1 gives 1 and NumPad0 gives 0. Otherwise it acts like the
                // matching digit-row key.
                if ( m_dv.frmMdi.isNumPadCine )
                    setCineTimer ( 1 );
                else
                    aMenuItemWlww_Click ( 0 );
                return;
            case Keys.D2 :
                aMenuItemWlww_Click ( 1);
                return;
            case Keys.NumPad2:
                if ( m_dv.frmMdi.isNumPadCine )
                    setCineTimer ( 2);
                else
                    aMenuItemWlww_Click ( 1);
                return;
            case Keys.D3 :
                aMenuItemWlww_Click ( 2 );
                return;
            case Keys.NumPad3:
                if ( m_dv.frmMdi.isNumPadCine )
                    setCineTimer ( 3 );
                else
                    aMenuItemWlww_Click ( 2 );
                return;
            case Keys.D4 :
                aMenuItemWlww_Click ( 3);
                return;
            case Keys.NumPad4:
                if ( m_dv.frmMdi.isNumPadCine )
                    setCineTimer ( 4);
                else
                    aMenuItemWlww_Click ( 3);
                return;
            case Keys.D5 :
                aMenuItemWlww_Click ( 4);
                return;
            case Keys.NumPad5:
                if ( m_dv.frmMdi.isNumPadCine )
                    setCineTimer ( 5);
                else
                    aMenuItemWlww_Click ( 4);
                return;
            case Keys.D6 :
                aMenuItemWlww_Click ( 5);
                return;
            case Keys.NumPad6:
                if ( m_dv.frmMdi.isNumPadCine )
                    setCineTimer ( 6);
                else
                    aMenuItemWlww_Click ( 5);
                return;
            case Keys.D7 :
                aMenuItemWlww_Click ( 6);
                return;
            case Keys.NumPad7:
                if ( m_dv.frmMdi.isNumPadCine )
                    setCineTimer ( 7);
                else
                    aMenuItemWlww_Click ( 6);
                return;
            case Keys.D8 :
                aMenuItemWlww_Click ( 7);
                return;
            case Keys.NumPad8:
                if ( m_dv.frmMdi.isNumPadCine )
                    setCineTimer ( 8);
                else
                    aMenuItemWlww_Click ( 7);
                return;
            case Keys.D9 :
                aMenuItemWlww_Click ( 8);
                return;
            case Keys.NumPad9:
                if ( m_dv.frmMdi.isNumPadCine )
                    setCineTimer ( 9);
                else
                    aMenuItemWlww_Click ( 8);
                return;
            case Keys.D0 :
                menuWlwwOrg_Click ();
                return;
            case Keys.NumPad0:
                if ( m_dv.frmMdi.isNumPadCine )
                    setCineTimer ( 0 );
                else
                    menuWlwwOrg_Click ();
                return;

            //キー操作による表示注釈の挿入
            case Keys.Insert :
                // Plain Insert calls capture with false. The Shift branch above calls it with
                // true.
                capture ( false );
                return;
            //表示するかしないか
            case Keys.I :
                // Each of these single letters toggles one overlay and needs no modifier.
                switchInfoShow(); 
                return;
            case Keys.D :
                toggleDrawShowHide(); 
                return;
            case Keys.P :
                toggleProgShowHide(); 
                return;
            case Keys.R :
                toggleRulerShowHide(); 
                return;
            case Keys.U :
                toggleFuInfShowHide(); 
                return;
            case Keys.O :
                toggleOriShowHide (); 
                return;
            }
        }
		/// <summary>
		/// KeyUp runs on key release, not key press. It reads the live ModifierKeys and
		/// MouseButtons instead of the event arguments, because releasing a modifier changes which
		/// drag and wheel actions apply.
		/// </summary>
		private void FormView_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				//修飾変わったようなので色々更新
				m_dv.frmMdi.setLblDrag ();
				m_dv.frmMdi.setLblWheel();

                DragSetting.DragMode modeDragReal = getDragModeFromKeyMouse(ModifierKeys, MouseButtons);

                // m_modeDragRealPrev caches the last drag mode, so the cursor is set again only
                // when the mode actually changes.
                if (modeDragReal != m_modeDragRealPrev)
                {
                    setCursor(modeDragReal);

                    m_modeDragRealPrev = modeDragReal;
                }
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}
		#region メニュー関連
        private void conMenuView_Opening ( object sender , System.ComponentModel.CancelEventArgs e )
        {
        }
		/// <summary>
		/// One color serves both the top-right text and the drawn shapes, and setFontDraw does the
		/// same for fonts.
		/// </summary>
		public void setColDraw ( Color colArg )
		{
			m_dx.colTopRight = colArg;
			m_dx.colShape= colArg;
		}
		public void setFontDraw ( Font fontArg )
		{
			m_dx.fontTopRight = fontArg;
			m_dx.fontShape = fontArg;
		}
		public void setDashDraw ( bool isDashArg )
		{
			// The menu check is set along with the drawing flag, so a setter called from outside
			// keeps the menu in step.
			m_dx.isDashShape = isDashArg;
			this.menuDrawDash.Checked = isDashArg;
		}
		public void setBoldDraw ( bool isBoldArg )
		{
			// Bold maps to a stroke width of 3, and anything else to 1. setBoldCorrespond uses the
			// same mapping.
			m_dx.fWidthShape = isBoldArg ? 3f : 1f;
			this.menuDrawBold.Checked = isBoldArg;
		}

		/// <summary>
		/// The loupe fonts are only stored here, and nothing is redrawn.
		/// </summary>
		public void setFontLoupe32 ( Font fontArg )
		{
			m_fontLoupe32 = fontArg;
		}
		public void setFontLoupe64 ( Font fontArg )
		{
			m_fontLoupe64 = fontArg;
		}

		/// <summary>
		/// The correspond setters change only m_dx, with no menu check to update.
		/// </summary>
		public void setColCorrespond ( Color colArg )
		{
			m_dx.colCorrespond = colArg;
		}
		public void setDashCorrespond ( bool isDashArg )
		{
			m_dx.isDashCorrespond = isDashArg;
		}
		public void setBoldCorrespond ( bool isBoldArg )
		{
			m_dx.fWidthCorrespond = isBoldArg ? 3f : 1f;
		}

		/// <summary>
		/// The item names built in menuCol_DropDownOpening are a nine-character prefix followed by
		/// a column index, so Substring(9) gives the index. For example, "menuColJ_3" gives 3.
		/// </summary>
		private void menuColEach_Click ( object sender , EventArgs e )
		{
			ToolStripMenuItem menu = sender as ToolStripMenuItem;
			if ( menu == null )
				return;

			// A name of nine characters or fewer has no index part and is ignored.
			if ( menu.Name.Length < 10 )
				return;
			string str = menu.Name.Substring ( 9 );
			int idx = 0;
			try
			{
				// If parsing fails, idx stays 0 and the click moves to column 0.
				idx = Convert.ToInt32 ( str );
			}
			catch  { }

			// changeSliceIdx takes a relative offset, so the target is turned into a difference.
			// Going from column 1 to column 3 passes 2.
			changeSliceIdx ( idx - m_dv.iIdxCol , 0 );
		}

		private void menuCol_DropDownOpening ( object sender , EventArgs e )
		{
			// The menu is cleared and rebuilt each time it opens, so it matches the current column
			// count and position.
			this.menuCol.DropDownItems.Clear ();
			//直前コラムへ移動
			ToolStripMenuItem tscol = new ToolStripMenuItem ();
			tscol.Text = FormView_str.menuColPrev;
			tscol.Name = "menuColB_" + ( m_dv.iIdxCol - 1 ).ToString();
			// The Prev item is disabled at column 0, so its name, which would then end in -1,
			// cannot be clicked.
			tscol.Enabled = 0 < m_dv.iIdxCol;
			tscol.Click += new EventHandler (menuColEach_Click);
			this.menuCol.DropDownItems.Add ( tscol );

			//指定コラムへ移動
			for ( int i = 0 ; i < m_dd.lstlstSliceAll.Count ; i++ )
			{
				ToolStripMenuItem tsiCol = new ToolStripMenuItem ();
				tsiCol.Text = m_dd.lstStrColDesc [ i ];
				tsiCol.Name = "menuColJ_" + i.ToString();
				tsiCol.Click += new EventHandler (menuColEach_Click);
				if ( i == m_dv.iIdxCol )
					tsiCol.Checked = true;
				menuCol.DropDownItems.Add ( tsiCol );
			}

			//次コラムへ移動
			ToolStripMenuItem tsrow = new ToolStripMenuItem ();
			tsrow.Text = FormView_str.menuColNext;
			tsrow.Name = "menuColN_" + ( m_dv.iIdxCol + 1).ToString();
			// The Next item is disabled at the last column, so it never targets an index past the
			// end.
			tsrow.Enabled = m_dv.iIdxCol < m_dd.lstlstSliceAll.Count - 1;
			tsrow.Click += new EventHandler (menuColEach_Click);
			menuCol.DropDownItems.Add ( tsrow );
		}

		/// <summary>
		/// The fixed-magnification handlers from 16 to 4096 differ only in the value they pass, and
		/// each reports its own errors.
		/// </summary>
		private void menuMag16_Click ( object sender, EventArgs e )
		{
			try
			{
				changeImgMag256 ( 16 , true , false);
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuMag32_Click ( object sender, EventArgs e )
		{
			try
			{
				changeImgMag256 ( 32 , true , false);
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuMag64_Click ( object sender, EventArgs e )
		{
			try
			{
				changeImgMag256 ( 64 , true , false);
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuMag128_Click ( object sender, EventArgs e )
		{
			try
			{
				changeImgMag256 ( 128 , true , false);
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuMag192_Click ( object sender, EventArgs e )
		{
			try
			{
				changeImgMag256 ( 192 , true , false);
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuMag256_Click ( object sender, EventArgs e )
		{
			try
			{
				changeImgMag256 ( 256 , true, false);
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuMag320_Click ( object sender, EventArgs e )
		{
			try
			{
				changeImgMag256 ( 320 , true, false );
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuMag392_Click ( object sender, EventArgs e )
		{
			try
			{
				changeImgMag256 ( 392 , true, false );
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuMag512_Click ( object sender, EventArgs e )
		{
			try
			{
				changeImgMag256 ( 512 , true, false );
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuMag768_Click ( object sender, EventArgs e )
		{
			try
			{
				changeImgMag256 ( 768 , true, false );
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuMag1024_Click ( object sender, EventArgs e )
		{
			try
			{
				changeImgMag256 ( 1024 , true, false);
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuMag2048_Click ( object sender, EventArgs e )
		{
			try
			{
				changeImgMag256 ( 2048 , true, false );
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuMag4096_Click ( object sender, EventArgs e )
		{
			try
			{
				changeImgMag256 ( 4096 , true, false );
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}
		private void menuMagFit_Click ( object sender , EventArgs e )
		{
			try
			{
				// Nothing happens while the form is not yet created or is being disposed.
				if ( !this.Created || this.Disposing )
					return;
				//プレーン無しか
				if ( m_slice == null )
				{
					MessageBox.Show ( this , FormView_str._SLICE_NULL , FormMdi_str._VIEWER_NAME );
					return;
				}
				//Fit用のAdPtと拡大率を得る
				double [] aAdd = getAdPtMagFit ( m_slice , this.ClientSize );
				if ( aAdd != null && 4 == aAdd.Length )
					changeImgPtMag ( new coor.Pt2d ( aAdd [ 2 ] , aAdd [ 3 ] ) , aAdd [ 0 ] , aAdd [ 1 ] , true , false );
			}
			catch  ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuSpinOrg0_Click ( object sender, EventArgs e )
		{
			try
			{
				// The SpinOrg handlers set an absolute spin step from 0 to 3, then call
				// updateMenuSpinAndMirror so the menu checks match the new state.
				changeSpin ( 0 , true );
                updateMenuSpinAndMirror();
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuSpinOrg1_Click ( object sender, EventArgs e )
		{
			try
			{
				changeSpin ( 1 , true );
                updateMenuSpinAndMirror();
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuSpinOrg2_Click ( object sender, EventArgs e )
		{
			try
			{
				changeSpin ( 2 , true );
                updateMenuSpinAndMirror();
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuSpinOrg3_Click ( object sender, EventArgs e )
		{
			try
			{
				changeSpin ( 3 , true );
                updateMenuSpinAndMirror();
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuSpinOrgMirror_Click ( object sender, EventArgs e )
		{
			try
			{
				// The mirror state comes from the item's Checked value as it is when the handler
				// runs.
				changeMirror ( menuSpinOrgMirror.Checked, true , true);
                updateMenuSpinAndMirror();
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuSpinOrgVMirror_Click ( object sender, EventArgs e )
		{
			try
			{
                // A checked item means the vertical mirror is on, so this clears the mirror and
                // spin. Otherwise it applies the mirror together with spin step 2, half of the
                // four steps.
                if (menuSpinOrgVMirror.Checked)
                {
                    changeMirror(false, true, false);
                    changeSpin(0, true);
                }
                else
                {
                    changeMirror(true, true, false);
                    changeSpin(2, true);
                }
                updateMenuSpinAndMirror();
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuSpinCur1_Click ( object sender, EventArgs e )
		{
			try
			{
				// Relative spin wraps modulo 4. From step 3, adding 1 gives 0, and Cur2 from step
				// 3 gives (3+2)%4 = 1.
				changeSpin ( ( m_dv.iSpin + 1 ) % 4 , true );
                updateMenuSpinAndMirror();
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
        }

        private void menuSpinCur2_Click ( object sender, EventArgs e )
		{
			try
			{
				changeSpin ( ( m_dv.iSpin + 2 ) % 4 , true );
                updateMenuSpinAndMirror();
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

        private void menuSpinCur3_Click ( object sender, EventArgs e )
		{
			try
			{
				// Adding 3 modulo 4 is one step back. From step 0 it gives 3.
				changeSpin ( ( m_dv.iSpin + 3 ) % 4 , true );
                updateMenuSpinAndMirror();
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuSpinCurMirror_Click ( object sender, EventArgs e )
		{
			try
			{
				changeMirror  ( !m_dv.isMirror, true , true);
                updateMenuSpinAndMirror();
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuSpinCurVMirror_Click ( object sender, EventArgs e )
		{
			try
			{
				// The mirror is toggled and the spin advances two steps, which reverses the
				// vertical mirror relative to the current view.
				changeMirror ( !m_dv.isMirror , true, true );
				changeSpin ( ( m_dv.iSpin + 2) % 4 , true );
                updateMenuSpinAndMirror();
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuSpinReset_Click ( object sender, EventArgs e )
		{
			try
			{
                // Reset clears the mirror first and then sets spin 0, matching the state the
                // VMirror handler restores.
                changeMirror(false , true, false);
                changeSpin(0, true);
                updateMenuSpinAndMirror();
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
        }
		#endregion

		private void menuFilter_Click(object sender, EventArgs e)
		{
			try
			{
				// The dialog starts with the current filter settings. Cancelling disposes it and
				// leaves every setting unchanged.
				FormFilter ff = new FormFilter ();
                ff.TopMost = this.TopMost;
				ff.isFilter = m_dv.isFilter;
				ff.modeFilter = m_dv.modeFilter;
				ff.isFilterMm = m_dv.isFilterMm;
				ff.dLen = m_dv.dLength;
				ff.dSharp = m_dv.dSharp;

				if ( DialogResult.OK != ff.ShowDialog ( this ) )
				{
					ff.Dispose ();
					return;
				}
                //全てフィルタを無効に
                foreach (dcmSlice2 sl in m_dd.lstlstSliceAll[0])
                    sl.invalidateFilt();
                GC.Collect();
                //パラメータ設定
                m_dv.setFilter(true , ff.isFilter, ff.modeFilter, ff.isFilterMm, ff.dLen, ff.dSharp);
                m_dd.updateSlabView ( m_slice);
				ff.Dispose ();
                // Setting both idle indices to -1 before updateSlabIdle makes the idle slab work
                // start over with the new filter.
                m_dd.iIdxAllImgIdle = -1;
                m_dd.iIdxColImgIdle = -1;
                m_dd.updateSlabIdle();
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuWlww_DropDownOpening(object sender, EventArgs e)
		{
			try
			{
				// The current-value caption is rebuilt on every opening. The adjust caption shows
				// the WL and WW that menuWlwwAdj would apply to the current image.
				ToolStripMenuItem tsi = menuWlwwCur;
				tsi.Text = "-- WL:" + m_dv.wlww.dWl.ToString () + " WW:" + m_dv.wlww.dWw.ToString () + " " +
						FormView_str.wlwwCurrent + " --";
				Wlww wlwwAdj = wlwwAdjWithImgCur ();
				menuWlwwAdj.Text = "&A. WL:" + wlwwAdj.dWl.ToString () + " WW:" + wlwwAdj.dWw.ToString () +
						FormView_str.wlwwAdjust;
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}
		
		private void applyWlww(Wlww wlwwArg)
		{
			changeWlww ( wlwwArg , true , false );
		}
		
		/// <summary>
		/// The WLWW is derived from the decoded maximum and minimum of the current slice's image
		/// plane. m_slice must be non-null, and every caller here runs inside a catch.
		/// </summary>
		public Wlww wlwwAdjWithImgCur()
		{
			//最大・最小値からWLWWを作成
			Plane p = m_slice.plImg;
			double dValMax = p.dValDecodeMax;
			double dValMin = p.dValDecodeMin;
			return Wlww.wlwwMaxMin ( dValMax , dValMin );
		}

		public void adjWlwwWithImgCur()
		{
			changeWlww ( wlwwAdjWithImgCur () , true , false );
		}
	
		private void menuWlwwAdj_Click ( object sender , EventArgs e )
		{
			try
			{
				adjWlwwWithImgCur ();
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		/// <summary>
		/// The original WLWW is applied only if the slice has one, and otherwise the view stays as
		/// it is. The D0 key calls this version, and the menu event wraps it in its own catch.
		/// </summary>
		private void menuWlwwOrg_Click ()
		{
			try
			{
				if ( m_slice.wlwwOrg != null )
					changeWlww ( m_slice.wlwwOrg , true , false );
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}
		private void menuWlwwOrg_Click ( object sender , EventArgs e )
		{
			try
			{
				menuWlwwOrg_Click ();
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}
		
		/// <summary>
		/// Out-of-range indices are ignored. An index with no configured entry, because the list is
		/// null or too short or the caption is empty, hides that menu item and menuWlww1 and stops
		/// there. A valid entry is applied and its item is made visible again. This method has no
		/// catch of its own, so the numbered menu wrappers below add one.
		/// </summary>
		private void aMenuItemWlww_Click(int iArg)
		{
			//過剰要求
			if ( iArg < 0 || m_aMenuItemWlww.Length <= iArg )
				return;
			//設定データ無し
			if ( m_lstWlwwItem == null 
				|| m_lstWlwwItem.Count <= iArg 
				|| m_lstWlwwItem [ iArg ].strCaption.Length < 1 )
			{
				m_aMenuItemWlww [ iArg ].Visible = false;
				menuWlww1.Visible = false;
				return;
			}
            
			changeWlww ( m_lstWlwwItem [ iArg ].wlww , true , false );
			m_aMenuItemWlww [ iArg ].Visible = true;
		}

		private void menuWlww1_Click(object sender, EventArgs e)
		{
			try
			{
				aMenuItemWlww_Click(0);
			}
			catch(Exception ex)
			{
				Share.errMsgBox (this, ex);
			}
		}

		private void menuWlww2_Click(object sender, EventArgs e)
		{
			try
			{
				aMenuItemWlww_Click(1);
			}
			catch(Exception ex)
			{
				Share.errMsgBox (this, ex);
			}
		}

		private void menuWlww3_Click(object sender, EventArgs e)
		{
			try
			{
				aMenuItemWlww_Click(2);
			}
			catch(Exception ex)
			{
				Share.errMsgBox (this, ex);
			}
		}

		private void menuWlww4_Click(object sender, EventArgs e)
		{
			try
			{
				aMenuItemWlww_Click(3);
			}
			catch(Exception ex)
			{
				Share.errMsgBox (this, ex);
			}
		}

		private void menuWlww5_Click(object sender, EventArgs e)
		{
			try
			{
				aMenuItemWlww_Click(4);
			}
			catch(Exception ex)
			{
				Share.errMsgBox (this, ex);
			}
		}

		private void menuWlww6_Click(object sender, EventArgs e)
		{
			try
			{
				aMenuItemWlww_Click(5);
			}
			catch(Exception ex)
			{
				Share.errMsgBox (this, ex);
			}
		}

		private void menuWlww7_Click(object sender, EventArgs e)
		{
			try
			{
				aMenuItemWlww_Click(6);
			}
			catch(Exception ex)
			{
				Share.errMsgBox (this, ex);
			}
		}

		private void menuWlww8_Click(object sender, EventArgs e)
		{
			try
			{
				aMenuItemWlww_Click(7);
			}
			catch(Exception ex)
			{
				Share.errMsgBox (this, ex);
			}
		}

		private void menuWlww9_Click(object sender, EventArgs e)
		{
			try
			{
				aMenuItemWlww_Click(8);
			}
			catch(Exception ex)
			{
				Share.errMsgBox (this, ex);
			}
		}

        private void menuWlwwInput_Click(object sender, EventArgs e)
        {
            try
            {
                // The current WLWW is saved so that a cancelled editor can restore it. The editor
                // is handed applyWlww as a delegate.
                Wlww wlwwBak = m_dv.wlww;

                wlww_editor.FormMain f = new wlww_editor.FormMain(m_dv.wlww);
                f.TopMost = this.TopMost;
                f.deVoidAppWlww = applyWlww;
                // The editor is centred on the MDI frame. For a frame with Left 100 and Width 1000
                // and an editor 400 wide, l = 100 + 300 = 400.
                int l = m_dv.frmMdi.Left + (m_dv.frmMdi.Width - f.Width) / 2;
                int t = m_dv.frmMdi.Top + (m_dv.frmMdi.Height - f.Height) / 2;
                f.Location = new Point ( l , t );
                // Anything other than OK reapplies the saved value. OK applies the editor's final
                // wlww.
                if ( DialogResult.OK != f.ShowDialog() )
                {
                    applyWlww(wlwwBak);
                    return;
                }
                applyWlww(f.wlww);
            }
            catch ( Exception ex )
            {
                Share.errMsgBox ( this , ex );
            }
        }
		private void menuWlwwAll ( object sender , EventArgs e )
		{
			try
			{
				// The click handler is shared by all directory items, and the WLWW is read from
				// the sender. A null result leaves the view unchanged, and otherwise a redraw is
				// forced after applying it.
				Wlww wlww = MenuItemWlww.getWlww ( sender as MenuItemWlww , this );
				if ( wlww == null )
					return;
				applyWlww ( wlww );
				redraw(true);
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}
        private void menuWlwwDirMenu_DropDownOpening(object sender, EventArgs e)
        {
            // The flag blocks re-entry while the menu is being rebuilt. The finally block clears
            // it on every exit, including the early return when the directory is missing.
            if ( m_isMenuWlwwDirMenu_DropDownOpening )
                return;
            try
            {
                m_isMenuWlwwDirMenu_DropDownOpening = true;

                //WLWWディレクトリ
                if ( !Directory.Exists ( Conf.strDirWlww ) )
                    return;

                //メニュー作成
                menuWlwwDirMenu.DropDownItems.Clear ();
                // The items are recreated from the WLWW directory on every opening, and each one
                // gets menuWlwwAll as its click handler.
                menuWlwwDirMenu.DropDownItems.AddRange ( 
                    MenuItemWlww.getAMenuWlwwFromDir ( Conf.strDirWlww
                        , new EventHandler ( menuWlwwAll )
                        , this
                        ) 
                    );
            }
            catch ( Exception ex )
            {
                Share.errMsgBox ( this , ex );
            }
            finally
            {
                m_isMenuWlwwDirMenu_DropDownOpening = false;
            }            
        }
        
        private void menuWlwwPreset_Click ( object sender , EventArgs e )
		{
			try
			{
				//モダリティから文字列作成
				string strModality = ( m_strModality == null ) ? "" : m_strModality.Trim ();
				//メインのプリセット
				m_dv.frmMdi.presetWlww ( strModality );
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
        }

        private void menuWlwwInv_Click ( object sender, EventArgs e )
		{
			try
			{
				// Inversion follows the item's Checked value at the time of the click.
				changeInv ( menuWlwwInv.Checked , true);
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}
		private void menuGamma_DropDownOpening ( object sender , EventArgs e )
		{
			try
			{
				// The icon reflects m_gam each time the menu opens. A null bitmap keeps the
				// previous image.
				Bitmap bmp = Gamma.getBmpIconFromGamma ( m_gam );
				if ( bmp == null )
					return;
				this.menuGammaCur.Image = bmp;
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuGammaMdi_Click ( object sender , EventArgs e )
		{
			try
			{
				setGammaMdi ();
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuGammaCustom_Click ( object sender , EventArgs e )
		{
			try
			{
				setGammaCustom ();
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}

		private void menuGammaDefault_Click ( object sender , EventArgs e )
		{
			try
			{
				// A Gamma of 1 is the default curve.
				applyGam(new Gamma(1));
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}
		private void menuGammaAll ( object sender , EventArgs e )
		{
			try
			{
				// Like menuWlwwAll, this reads the gamma from the clicked item. It ignores a null
				// result and otherwise applies the gamma and forces a redraw.
				Gamma gam = MenuItemGam.getGamma ( sender as MenuItemGam , this );
				if ( gam == null )
					return;
				applyGam ( gam );
				redraw(true);
			}
			catch ( Exception ex )
			{
				Share.errMsgBox ( this , ex );
			}
		}
        #endregion
    }
}
