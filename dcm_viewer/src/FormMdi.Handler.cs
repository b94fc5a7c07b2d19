/*
 * Settings-menu handlers for the main MDI form. Each one copies a menu check state or a dialog
 * result into appSetting and usually saves it. Most then push the value to every open FormView in
 * aFv, unless checkFvAndApplyAtOnce (or checkApplyAtOnce for the left-drag items) returns true, in
 * which case the views are left alone. Folder settings use a FolderBrowserDialog seeded from the
 * stored path. Turning on a "Desig" toggle with no folder stored opens the matching folder dialog.
 * presetCacheFolder moves the per-instance cache folder (cache folder plus m_strUnique) and
 * repoints the views, and the drop-down openers refresh check marks from appSetting.
 */
using System;
using System.Windows.Forms;

namespace dcm_viewer
{
	public partial class FormMdi : System.Windows.Forms.Form
	{
		
		//------------------------------------

		private void menuIniViewSaveDesig_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The check state is stored and saved first, so the flag is kept even when the
				// folder prompt below is declined.
				appSetting.isIniViewSaveDesig = menuIniViewSaveDesig.Checked;
				appSetting.Save();
				
				// The folder prompt appears only when the option has just been turned on and no
				// folder is stored yet. Turning it off, or already having a folder, ends the
				// handler here.
				if( false == menuIniViewSaveDesig.Checked ) return;
				if( 0 < appSetting.strIniViewSaveDir.Length ) return;
						
				if( DialogResult.OK != MessageBox.Show(this, FormMdi_str.menuIniViewSaveDesig_Click_AskDir, FormMdi_str._VIEWER_NAME) ) return;

				// Calls the folder-dialog handler directly; that handler never reads sender or e,
				// so null and Empty are enough.
				menuIniViewSaveDlg_Click(null, System.EventArgs.Empty);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewSaveDlg_Click(object sender, System.EventArgs e)
		{
			try
			{
				FolderBrowserDialog foldBrowDlg = new FolderBrowserDialog();

				foldBrowDlg.Description = FormMdi_str.menuIniViewSaveDlg_Click_Description;
				// The dialog starts from a path that misc.MyPath.strPathDirExistUp derives from
				// the stored folder.
				foldBrowDlg.SelectedPath = misc.MyPath.strPathDirExistUp( appSetting.strIniViewSaveDir, false );

				// Only OK replaces and saves the folder; cancel leaves both the setting and the
				// saved file unchanged.
				if( DialogResult.OK == foldBrowDlg.ShowDialog(this) )
				{
					appSetting.strIniViewSaveDir = foldBrowDlg.SelectedPath;
					appSetting.Save();
				}

				foldBrowDlg.Dispose();

			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewCap_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The folder and the text contents that FormView.capture reads.
				FolderBrowserDialog foldBrowDlg = new FolderBrowserDialog();

				foldBrowDlg.Description = menuIniViewCap.Text;
				foldBrowDlg.SelectedPath = misc.MyPath.strPathDirExistUp( appSetting.strIniViewCapDir, false );

				// On cancel the dialog is disposed and the contents prompt is skipped, so both the
				// capture folder and its text stay as they were.
				if( DialogResult.OK != foldBrowDlg.ShowDialog(this) ) { foldBrowDlg.Dispose(); return; }
				appSetting.strIniViewCapDir = foldBrowDlg.SelectedPath;
				appSetting.Save();
				foldBrowDlg.Dispose();

				// The text is edited under the setting name strIniViewCapContents; the returned
				// flag is not checked because nothing follows.
				showInputDlg( "strIniViewCapContents", menuIniViewCap.Text );
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewMini_Click(object sender, System.EventArgs e)
		{
			try
			{
				// When showInputDlg returns false, the stored script is not parsed again and the
				// views are not touched.
				if( false == showInputDlg( "strInfMini", menuIniViewMini.Text ) ) return;

				// As at start, a script that does not parse leaves no minimal-state commands.
				System.Collections.Generic.List<path_scr.PathCmd> lstCmdMini = new System.Collections.Generic.List<path_scr.PathCmd>();
				// analizePathCmd fills the fresh list from appSetting.strInfMini and returns null
				// on success or an error text. Using a new list means a failed parse never leaves
				// partial commands in m_lstCmdMini.
				string strErrMini = path_scr.PathCmd.analizePathCmd( lstCmdMini, appSetting.strInfMini );
				if( strErrMini != null ) MessageBox.Show( this, strErrMini, FormMdi_str._VIEWER_NAME );
				m_lstCmdMini = ( strErrMini == null ) ? lstCmdMini : null;
				// The views rebuild their info text on the next draw.
				applyAll( fv => fv.setInfoShow( fv.isInfoShow ) );
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewCineOpt_Click(object sender, System.EventArgs e)
		{
			try
			{
				// FormNumPad writes the keypad cine settings into appSetting on OK.
				FormNumPad frmNumPad = new FormNumPad();
				// TopMost is copied so the dialog does not open behind a topmost main window.
				frmNumPad.TopMost = this.TopMost;
				frmNumPad.ShowDialog(this);
				frmNumPad.Dispose();
				// Settings are saved whatever the dialog returned, and only after it has been
				// disposed.
				appSetting.Save();
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewCacheMemoryDcm_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The flag is saved before the confirmation check, so the stored setting changes
				// even when the open views are not updated below.
				appSetting.isCacheMemDcm = menuIniViewCacheMemoryDcm.Checked;
				appSetting.Save();
				
				// An empty confirm text is passed when caching is turned off; turning it on passes
				// the memory warning text to checkFvAndApplyAtOnce instead.
				string strConfirm = "";
				if( menuIniViewCacheMemoryDcm.Checked )
				{
					#pragma warning disable 0642
					strConfirm = FormMdi_str.menuIniViewCacheMemory_Click_AskMemory;
					#pragma warning restore 0642
				}

				// A true result ends the handler with the open views unchanged; otherwise each
				// view in aFv gets the new check state.
				if( checkFvAndApplyAtOnce(strConfirm) ) return;
			
				foreach( FormView fv in aFv )
				{
					fv.isCacheMemoryDcm = menuIniViewCacheMemoryDcm.Checked;
				}
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewCacheMemoryImg_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same flow as the DICOM cache toggle above, for the image cache flag.
				appSetting.isCacheMemImg = menuIniViewCacheMemoryImg.Checked;
				appSetting.Save();
				
				string strConfirm = "";
				if( menuIniViewCacheMemoryImg.Checked )
				{
					#pragma warning disable 0642
					strConfirm = FormMdi_str.menuIniViewCacheMemory_Click_AskMemory;
					#pragma warning restore 0642
				}

				if( checkFvAndApplyAtOnce(strConfirm) ) return;
			
				foreach( FormView fv in aFv )
				{
					fv.isCacheMemoryImg = menuIniViewCacheMemoryImg.Checked;
				}
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewCacheMemoryBmp_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same flow again, for the bitmap cache flag.
				appSetting.isCacheMemBmp = menuIniViewCacheMemoryBmp.Checked;
				appSetting.Save();

				string strConfirm = "";
				if( menuIniViewCacheMemoryBmp.Checked )
				{
					#pragma warning disable 0642
					strConfirm = FormMdi_str.menuIniViewCacheMemory_Click_AskMemory;
					#pragma warning restore 0642
				}

				if( checkFvAndApplyAtOnce(strConfirm) ) return;
			
				foreach( FormView fv in aFv )
				{
					fv.isCacheMemoryBmp = menuIniViewCacheMemoryBmp.Checked;
				}
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewCacheFile_Click(object sender, System.EventArgs e)
		{
			try
			{
				appSetting.isCacheFileImg = menuIniViewCacheFile.Checked;
				appSetting.Save();
				
				// Turning file caching on creates the per-instance folder, the cache folder plus
				// m_strUnique, if it does not exist yet.
				if( true == menuIniViewCacheFile.Checked
				 && false == System.IO.Directory.Exists( m_strIniViewCacheDir + "\\" + m_strUnique ) )
				{
					try
					{
						System.IO.Directory.CreateDirectory( m_strIniViewCacheDir + "\\" + m_strUnique );
					}
					catch
					{
						// If creation throws, only the in-memory folder switches to this fixed
						// fallback. Nothing is created there at this point, and
						// appSetting.strIniViewCacheFolder keeps its old value.
						m_strIniViewCacheDir = "C:\\tmp";
					}
				}
				
				// Uses the overload with no confirmation text.
				if( checkFvAndApplyAtOnce() ) return;
			
				foreach( FormView fv in aFv )
				{
					fv.isCacheFile = menuIniViewCacheFile.Checked;
				}
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		/// <summary>
		/// Lets the user pick a new cache folder and relocates the per-instance subfolder there. It
		/// has no outer catch, so errors from the dialog or from saving reach its caller.
		/// </summary>
		public void presetCacheFolder()
		{
			FolderBrowserDialog foldBrowDlg = new FolderBrowserDialog();

			foldBrowDlg.Description = FormMdi_str.menuIniViewCacheFolder_Click_Description;
			foldBrowDlg.SelectedPath = misc.MyPath.strPathDirExistUp( m_strIniViewCacheDir, false );

			// Cancel unchecks file caching in the menu and keeps the old folder. Setting Checked
			// in code does not raise Click, so appSetting.isCacheFileImg is not changed here.
			if( DialogResult.OK != foldBrowDlg.ShowDialog() )
			{
				menuIniViewCacheFile.Checked = false;
				return;
			}
			
			string strOldDir = m_strIniViewCacheDir;
			// The chosen path is normalized by misc.MyPath.formatPath before it is stored, so the
			// comparison below uses the stored form.
			m_strIniViewCacheDir = misc.MyPath.formatPath(foldBrowDlg.SelectedPath);
			appSetting.strIniViewCacheFolder = m_strIniViewCacheDir;
			appSetting.Save();
			
			// Picking the same folder again saves the setting but moves nothing and leaves the
			// views' base path as is.
			if( strOldDir == m_strIniViewCacheDir ) return;

			
			// Only an existing old per-instance folder is carried over. For example, with
			// m_strUnique U, an old folder C:\a and a new folder D:\b, C:\a\U goes to D:\b\U.
			if( true == System.IO.Directory.Exists( strOldDir + "\\" + m_strUnique ) )
			{
				string strOldCacheDirBase = strOldDir + "\\" + m_strUnique;
				string strNewCacheDirBase = m_strIniViewCacheDir + "\\" + m_strUnique;
			
				try
				{
					// An existing target folder is deleted first, because Directory.Move throws
					// when the destination already exists.
					if( true == System.IO.Directory.Exists( strNewCacheDirBase ) )
						System.IO.Directory.Delete( strNewCacheDirBase, true );

					// Directory.Move works only within one volume, so the roots are compared.
					// C:\a\U to C:\b\U is a single move; C:\a\U to D:\b\U is a recursive copy
					// followed by deleting the source.
					if( System.IO.Directory.GetDirectoryRoot( strOldCacheDirBase ) == System.IO.Directory.GetDirectoryRoot( strNewCacheDirBase ) )
						System.IO.Directory.Move( strOldCacheDirBase, strNewCacheDirBase );
					else
					{
						FileSysPrinerix.DirFile.copyDir( strOldCacheDirBase, strNewCacheDirBase, true );
						System.IO.Directory.Delete( strOldCacheDirBase, true );
					}
				}
				catch( Exception err )
				{
					#pragma warning disable 0642
					// A failed move or copy is reported with both paths, the exception message and
					// the stack trace. The method then goes on to create the new folder anyway.
					MessageBox.Show( this,
						FormMdi_str.menuIniViewCacheFolder_Click_MoveFailed + "\n"
						+ FormMdi_str._DIR_MOVE_FAILED + "\n"
						+ string.Format( FormMdi_str._DIR_MOVE_FROM, strOldCacheDirBase ) + "\n"
						+ string.Format( FormMdi_str._DIR_MOVE_TO, strNewCacheDirBase ) + "\n"
						+ string.Format( FormMdi_str._EX_MSG, err.Message ) + "\n"
						+ err.StackTrace,
						FormMdi_str._VIEWER_NAME );
					#pragma warning restore 0642
				}
			}

			// Runs whether or not anything was moved, so the new per-instance folder exists before
			// the views are pointed at it. A creation failure is only reported, and the method
			// continues.
			if( false == System.IO.Directory.Exists( m_strIniViewCacheDir + "\\" + m_strUnique ) )
			{
				try
				{
					System.IO.Directory.CreateDirectory( m_strIniViewCacheDir + "\\" + m_strUnique );
				}
				catch( Exception err )
				{
					#pragma warning disable 0642
					MessageBox.Show( this,
						FormMdi_str.menuIniViewCacheFolder_Click_CreateFailed + "\n"
						+ string.Format( FormMdi_str._DIR, m_strIniViewCacheDir + "\\" + m_strUnique ) + "\n"
						+ string.Format( FormMdi_str._EX_MSG, err.Message ) + "\n"
						+ err.StackTrace,
						FormMdi_str._VIEWER_NAME );
					#pragma warning restore 0642
				}
			}

			// Every open view is repointed to the new base, even when the move or the creation
			// above failed.
			foreach( FormView fv in aFv )
				fv.strCacheDirBase = m_strIniViewCacheDir + "\\" + m_strUnique;
			
			// The old folder can still exist here only when the move, copy or delete above stopped
			// partway. It is then deleted whether or not its contents reached the new folder.
			if( true == System.IO.Directory.Exists( strOldDir + "\\" + m_strUnique ) )
			{
				try
				{
					System.IO.Directory.Delete( strOldDir + "\\" + m_strUnique, true );
				}
				catch( Exception err )
				{
					#pragma warning disable 0642
					MessageBox.Show( this,
						FormMdi_str.menuIniViewCacheFolder_Click_DeleteFailed + "\n"
						+ string.Format( FormMdi_str._DIR, strOldDir + "\\" + m_strUnique ) + "\n"
						+ string.Format( FormMdi_str._EX_MSG, err.Message ) + "\n"
						+ err.StackTrace,
						FormMdi_str._VIEWER_NAME );
					#pragma warning restore 0642
				}
			}
		}

		private void menuIniViewCacheFolder_Click(object sender, System.EventArgs e)
		{
			try
			{
				presetCacheFolder();
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewDetail_DropDownOpening(object sender, System.EventArgs e)
		{
			try
			{
				// Refreshes the check mark from appSetting each time the submenu opens, so it
				// always shows the stored value.
				menuIniViewNoDrop.Checked = appSetting.isNoDrop;
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewMouseSens_Click(object sender, System.EventArgs e)
		{
			try
			{
				FormMouseSense formMouseSense = new FormMouseSense();
			
				formMouseSense.TopMost = this.TopMost;
				// The dialog starts with the stored sensitivities; cancel disposes it and changes
				// nothing.
				formMouseSense.dMouseXSens = this.appSetting.dMouseXSens;
				formMouseSense.dMouseYSens = this.appSetting.dMouseYSens;
			
				if( DialogResult.OK != formMouseSense.ShowDialog(this) )
				{
					formMouseSense.Dispose();
					return;
				}

				// The new values are read from the dialog and saved. They are then given to each
				// open view unless checkFvAndApplyAtOnce returns true.
				appSetting.dMouseXSens = formMouseSense.dMouseXSens;
				appSetting.dMouseYSens = formMouseSense.dMouseYSens;
				appSetting.Save();
				
				if( checkFvAndApplyAtOnce() ) return;
			
				foreach( FormView fv in aFv )
				{
					fv.dMouseXSens = formMouseSense.dMouseXSens;
					fv.dMouseYSens = formMouseSense.dMouseYSens;
				}
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		/// <summary>
		/// Edits the four timing settings through FormPfmc. It has no catch of its own;
		/// menuIniViewPfmc_Click wraps it in one.
		/// </summary>
		public void presetPfmc()
		{
			FormPfmc formPfmc = new FormPfmc();

			formPfmc.TopMost = this.TopMost;
			formPfmc.iWait = this.appSetting.iPfmcWait;
			formPfmc.isLat = this.appSetting.isPfmcLat;
			formPfmc.iLat = this.appSetting.iPfmcLatMsec;
			formPfmc.iInterval = this.appSetting.iPfmcIntervalMsec;

			if( DialogResult.OK != formPfmc.ShowDialog(this) )
			{
				formPfmc.Dispose();
				return;
			}

			// The results are copied into locals before Dispose, so the dialog is released before
			// the settings and views are updated from those copies.
			int iWaitWk = formPfmc.iWait;
			bool isLatWk = formPfmc.isLat;
			int iLatWk = formPfmc.iLat;
			int iIntervalWk = formPfmc.iInterval;

			formPfmc.Dispose();

			appSetting.iPfmcWait = iWaitWk;
			appSetting.isPfmcLat = isLatWk;
			appSetting.iPfmcLatMsec = iLatWk;
			appSetting.iPfmcIntervalMsec = iIntervalWk;
			appSetting.Save();
			
			if( checkFvAndApplyAtOnce() ) return;

			foreach( FormView fv in aFv )
			{
				fv.iWait = iWaitWk;
				fv.isLat = isLatWk;
				fv.iLat = iLatWk;
				fv.iInterval = iIntervalWk;
			}			
		}

		private void menuIniViewPfmc_Click(object sender, System.EventArgs e)
		{
			try
			{
				presetPfmc();
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void prepairMenuIpUp()
		{
			// Exactly one item is checked when ipMode is one of these seven modes; any other value
			// leaves all seven unchecked.
			menuIniViewIpUpLq.Checked = ( System.Drawing.Drawing2D.InterpolationMode.Low == appSetting.ipMode );
			menuIniViewIpUpHq.Checked = ( System.Drawing.Drawing2D.InterpolationMode.High == appSetting.ipMode );
			menuIniViewIpUpBl.Checked = ( System.Drawing.Drawing2D.InterpolationMode.Bilinear == appSetting.ipMode );
			menuIniViewIpUpBc.Checked = ( System.Drawing.Drawing2D.InterpolationMode.Bicubic == appSetting.ipMode );
			menuIniViewIpUpNn.Checked = ( System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor == appSetting.ipMode );
			menuIniViewIpUpHbl.Checked = ( System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear == appSetting.ipMode );
			menuIniViewIpUpHbc.Checked = ( System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic == appSetting.ipMode );
		}

		private void menuIniViewIp_DropDownOpening(object sender, System.EventArgs e)
		{
			try
			{
				prepairMenuIpUp();
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}
		
		private void setIpUp(System.Drawing.Drawing2D.InterpolationMode ipArg)
		{
			// The mode is stored but not saved here. When checkFvAndApplyAtOnce returns false,
			// each view gets the mode and is redrawn at once so the change shows.
			appSetting.ipMode = ipArg;
			
			if( checkFvAndApplyAtOnce() ) return;
			
			foreach( FormView fv in aFv )
			{
				fv.setIpUp(ipArg);
				fv.redraw();
			}
		}

		private void menuIniViewIpLq_Click(object sender, System.EventArgs e)
		{
			try
			{
				setIpUp(System.Drawing.Drawing2D.InterpolationMode.Low);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewIpHq_Click(object sender, System.EventArgs e)
		{
			try
			{
				setIpUp(System.Drawing.Drawing2D.InterpolationMode.High);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewIpBl_Click(object sender, System.EventArgs e)
		{
			try
			{
				setIpUp(System.Drawing.Drawing2D.InterpolationMode.Bilinear);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewIpBc_Click(object sender, System.EventArgs e)
		{
			try
			{
				setIpUp(System.Drawing.Drawing2D.InterpolationMode.Bicubic);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewIpNn_Click(object sender, System.EventArgs e)
		{
			try
			{
				setIpUp(System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewIpHbl_Click(object sender, System.EventArgs e)
		{
			try
			{
				setIpUp(System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewIpHbc_Click(object sender, System.EventArgs e)
		{
			try
			{
				setIpUp(System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void prepairMenuIpDn()
		{
			// Same one-of-seven rule as prepairMenuIpUp, checked against ipModeDrag.
			menuIniViewIpDnLq.Checked = ( System.Drawing.Drawing2D.InterpolationMode.Low == appSetting.ipModeDrag );
			menuIniViewIpDnHq.Checked = ( System.Drawing.Drawing2D.InterpolationMode.High == appSetting.ipModeDrag );
			menuIniViewIpDnBl.Checked = ( System.Drawing.Drawing2D.InterpolationMode.Bilinear == appSetting.ipModeDrag );
			menuIniViewIpDnBc.Checked = ( System.Drawing.Drawing2D.InterpolationMode.Bicubic == appSetting.ipModeDrag );
			menuIniViewIpDnNn.Checked = ( System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor == appSetting.ipModeDrag );
			menuIniViewIpDnHbl.Checked = ( System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear == appSetting.ipModeDrag );
			menuIniViewIpDnHbc.Checked = ( System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic == appSetting.ipModeDrag );
		}

		private void menuIniViewIpDrag_DropDownOpening(object sender, System.EventArgs e)
		{
			try
			{
				prepairMenuIpDn();
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}
		
		private void setIpDn(System.Drawing.Drawing2D.InterpolationMode ipArg)
		{
			// Stored without saving, like setIpUp, but the views are not redrawn after setIpDn.
			appSetting.ipModeDrag = ipArg;
			
			if( checkFvAndApplyAtOnce() ) return;
			
			foreach( FormView fv in aFv )
			{
				fv.setIpDn(ipArg);
			}
		}

		private void menuIniViewIpDragLq_Click(object sender, System.EventArgs e)
		{
			try
			{
				setIpDn(System.Drawing.Drawing2D.InterpolationMode.Low);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewIpDragHq_Click(object sender, System.EventArgs e)
		{
			try
			{
				setIpDn(System.Drawing.Drawing2D.InterpolationMode.High);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewIpDragBl_Click(object sender, System.EventArgs e)
		{
			try
			{
				setIpDn(System.Drawing.Drawing2D.InterpolationMode.Bilinear);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewIpDragBc_Click(object sender, System.EventArgs e)
		{
			try
			{
				setIpDn(System.Drawing.Drawing2D.InterpolationMode.Bicubic);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewIpDragNn_Click(object sender, System.EventArgs e)
		{
			try
			{
				setIpDn(System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewIpDragHbl_Click(object sender, System.EventArgs e)
		{
			try
			{
				setIpDn(System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewIpDragHbc_Click(object sender, System.EventArgs e)
		{
			try
			{
				setIpDn(System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewNoDrop_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Stored without Save. Each view then gets setNoDrop unless checkFvAndApplyAtOnce
				// returns true.
				appSetting.isNoDrop = menuIniViewNoDrop.Checked;
				
				if( checkFvAndApplyAtOnce() ) return;
			
				foreach( FormView fv in aFv )
				{
					fv.setNoDrop(appSetting.isNoDrop);
				}
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewDx_Click(object sender, System.EventArgs e)
		{
			try
			{
				// IntPtr.Size is 4 only in a 32-bit process. Turning the option on in any other
				// process shows the 32-bit-only notice and unchecks it again. Every other case,
				// including turning it off, shows the other notice.
				if( 4 != System.IntPtr.Size && menuIniViewDx.Checked )
				{
					MessageBox.Show( this,
							FormMdi_str.menuIniViewDx_Click_Dx32BitOnly,
							FormMdi_str._VIEWER_NAME );
					menuIniViewDx.Checked = false;
				}
				else
				{
					MessageBox.Show( this,
							FormMdi_str.menuIniViewDx_Click_Next,
							FormMdi_str._VIEWER_NAME );
				}
				// Read after the forced uncheck, so a 64-bit process stores false even when the
				// user tried to turn the option on.
				appSetting.isDx = menuIniViewDx.Checked;
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniViewDlgDll_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Sets a static flag on img_prinerix.Plane; it is neither stored in appSetting nor
				// saved.
				img_prinerix.Plane.isDllDlg = menuIniViewDlgDll.Checked;
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}
		
		private void menuIniReadDcmFileDesig_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same flow as menuIniViewSaveDesig_Click, for the DICOM file read folder.
				appSetting.isIniReadDcmFileDesig = menuIniReadDcmFileDesig.Checked;
				appSetting.Save();
				
				if( false == menuIniReadDcmFileDesig.Checked ) return;
				if( 0 < appSetting.strIniReadDcmFileDir.Length ) return;
						
				if( DialogResult.OK != MessageBox.Show(this, FormMdi_str.menuIniReadDcmFileDesig_Click_AskDir, FormMdi_str._VIEWER_NAME) ) return;

				menuIniReadDcmFileDlg_Click(null, System.EventArgs.Empty);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniReadDcmFileDlg_Click(object sender, System.EventArgs e)
		{
			try
			{
				FolderBrowserDialog foldBrowDlg = new FolderBrowserDialog();

				foldBrowDlg.Description = FormMdi_str.menuIniReadDcmFileDlg_Click_Description;
				foldBrowDlg.SelectedPath = misc.MyPath.strPathDirExistUp( appSetting.strIniReadDcmFileDir, false );

				if( DialogResult.OK == foldBrowDlg.ShowDialog(this) )
				{
					// The choice is stored in appSetting but not saved here, unlike the view save
					// folder.
					appSetting.strIniReadDcmFileDir = foldBrowDlg.SelectedPath;
				}

				foldBrowDlg.Dispose();

			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniReadStudyDirDesig_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The flag is stored without Save; the prompt flow otherwise matches the other
				// Desig handlers.
				appSetting.isIniReadStudyDirDesig = menuIniReadStudyDirDesig.Checked;
				
				if( false == menuIniReadStudyDirDesig.Checked ) return;
				if( 0 < appSetting.strIniReadStudyDir.Length ) return;
						
				if( DialogResult.OK != MessageBox.Show(this, FormMdi_str.menuIniReadStudyDirDesig_Click_AskDir, FormMdi_str._VIEWER_NAME) ) return;

				menuIniReadStudyDirDlg_Click(null, System.EventArgs.Empty);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniReadStudyDirDlg_Click(object sender, System.EventArgs e)
		{
			try
			{
				FolderBrowserDialog foldBrowDlg = new FolderBrowserDialog();

				foldBrowDlg.Description = FormMdi_str.menuIniReadStudyDirDlg_Click_Description;
				foldBrowDlg.SelectedPath = misc.MyPath.strPathDirExistUp( appSetting.strIniReadStudyDir, false );

				if( DialogResult.OK == foldBrowDlg.ShowDialog(this) )
				{
					appSetting.strIniReadStudyDir = foldBrowDlg.SelectedPath;
				}

				foldBrowDlg.Dispose();

			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniReadStudyDirEx_Click(object sender, System.EventArgs e)
		{
			try
			{
				dcm_setting.FormDirEx formDirEx = new dcm_setting.FormDirEx();
				// A null m_astrDirEx means no exclusion list has been set yet, so the dialog
				// starts from its defaults.
				if( null == m_astrDirEx ) formDirEx.addDefault();
				else formDirEx.astrNameEx = m_astrDirEx;
				formDirEx.isHiddenEx = m_isHiddenEx;

				// Cancel disposes the dialog and keeps both the list and the hidden flag
				// unchanged.
				if( DialogResult.OK != formDirEx.ShowDialog(this) )
				{
					formDirEx.Dispose(); return;
				}

				m_isHiddenEx = formDirEx.isHiddenEx;
				m_astrDirEx = formDirEx.astrNameEx;
				formDirEx.Dispose();

				appSetting.isHiddenEx = m_isHiddenEx;
				string strDirEx;
				// The names are joined with tabs into one setting string. Names a, b and c become
				// a, tab, b, tab, c; a single name stays as it is; an empty array gives an empty
				// string.
				if( 0 < m_astrDirEx.Length )
				{
					strDirEx = m_astrDirEx[0];;
					for( int ii = 1 ; ii < m_astrDirEx.Length ; ii ++ )
					{
						strDirEx = strDirEx + "\t" + m_astrDirEx[ii];
					}
				}
				else
				{
					strDirEx = "";
				}
				// Neither strDirEx nor isHiddenEx is saved here.
				appSetting.strDirEx = strDirEx;

			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		/// <summary>
		/// Checks only the item matching iArg, so a value other than 1, 5, 10 or 30 would leave all
		/// four unchecked. The count is stored and saved before updateMenuReadHist runs, so the
		/// rebuild sees the new m_iHistNum.
		/// </summary>
		private void setIniHistNum( int iArg )
		{
			try
			{
				menuIniReadHistNum01.Checked = ( 1 == iArg );
				menuIniReadHistNum05.Checked = ( 5 == iArg );
				menuIniReadHistNum10.Checked = ( 10 == iArg );
				menuIniReadHistNum30.Checked = ( 30 == iArg );

				m_iHistNum = iArg;
				appSetting.iIniHist = m_iHistNum;
				appSetting.Save();
				updateMenuReadHist();
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniReadHistNum01_Click(object sender, System.EventArgs e) { setIniHistNum(  1 ); }

		private void menuIniReadHistNum05_Click(object sender, System.EventArgs e) { setIniHistNum(  5 ); }

		private void menuIniReadHistNum10_Click(object sender, System.EventArgs e) { setIniHistNum( 10 ); }

		private void menuIniReadHistNum30_Click(object sender, System.EventArgs e) { setIniHistNum( 30 ); }

		private void menuIniReadHistOpen_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Opens the history file path through the shell, using whatever program is
				// associated with it.
				System.Diagnostics.Process.Start(sm_strHistory);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}

		private void menuIniReadHistClear_Click(object sender, System.EventArgs e)
		{
			try
			{
				initializeHistFile(sm_strHistory, true);
			}catch(Exception err){ misc.Share.errMsgBox(this, err); }
		}
		
		//------------------------------------

		private void menuIniLDragPosLinkDesig_Click(object sender, System.EventArgs e)
		{
			// Desig handlers only store and save their flag; nothing is applied to the current
			// menus or views.
			appSetting.isIniPosLinkDesig = menuIniLDragPosLinkDesig.Checked;
			appSetting.Save();
		}

		private void menuIniLDragPosLinkMode_Click(object sender, System.EventArgs e)
		{
			// Mode handlers save the flag, then mirror it into the live left-drag menu item unless
			// checkApplyAtOnce returns true.
			appSetting.isIniPosLinkMode = menuIniLDragPosLinkMode.Checked;
			appSetting.Save();

			if( checkApplyAtOnce() ) return;
			menuLDragImgPosOptLink.Checked = menuIniLDragPosLinkMode.Checked;
		}

		private void menuIniLDragSliceLinkDesig_Click(object sender, System.EventArgs e)
		{
			appSetting.isIniSliceLinkDesig = menuIniLDragSliceLinkDesig.Checked;
			appSetting.Save();
		}

		private void menuIniLDragSliceLinkMode_Click(object sender, System.EventArgs e)
		{
			// Same pattern as the position-link mode, for slice linking.
			appSetting.isIniSliceLinkMode = menuIniLDragSliceLinkMode.Checked;
			appSetting.Save();

			if( checkApplyAtOnce() ) return;
			menuLDragImgSliceOptLink.Checked = menuIniLDragSliceLinkMode.Checked;
		}

		private void menuIniLDragSliceLinkMiniDesig_Click(object sender, System.EventArgs e)
		{
			appSetting.isIniSliceLinkMiniDesig = menuIniLDragSliceLinkMiniDesig.Checked;
			appSetting.Save();
		}

		private void menuIniLDragSliceLinkMiniMode_Click(object sender, System.EventArgs e)
		{
			appSetting.isIniSliceLinkMiniMode = menuIniLDragSliceLinkMiniMode.Checked;
			appSetting.Save();

			if( checkApplyAtOnce() ) return;
			menuLDragImgSliceOptLinkMini.Checked = menuIniLDragSliceLinkMiniMode.Checked;
		}

		private void menuIniLDragSliceLinkDragDesig_Click(object sender, System.EventArgs e)
		{
			appSetting.isIniSliceLinkDragDesig = menuIniLDragSliceLinkDragDesig.Checked;
			appSetting.Save();
		}

		private void menuIniLDragSliceLinkDragMode_Click(object sender, System.EventArgs e)
		{
			// Same Mode pattern; the live item updated is menuLDragImgSliceOptLinkDrag.
			appSetting.isIniSliceLinkDragMode = menuIniLDragSliceLinkDragMode.Checked;
			appSetting.Save();

			if( checkApplyAtOnce() ) return;
			menuLDragImgSliceOptLinkDrag.Checked = menuIniLDragSliceLinkDragMode.Checked;
		}

		private void menuIniLDragSliceInfDragDesig_Click(object sender, System.EventArgs e)
		{
			appSetting.isIniSliceInfDragDesig = menuIniLDragSliceInfDragDesig.Checked;
			appSetting.Save();
		}

		private void menuIniLDragSliceInfDragMode_Click(object sender, System.EventArgs e)
		{
			appSetting.isIniSliceInfDragMode = menuIniLDragSliceInfDragMode.Checked;
			appSetting.Save();

			if( checkApplyAtOnce() ) return;
			menuLDragImgSliceOptInfDrag.Checked = menuIniLDragSliceInfDragMode.Checked;
		}

		private void menuIniLDragSliceDrawDragDesig_Click(object sender, System.EventArgs e)
		{
			appSetting.isIniSliceDrawDragDesig = menuIniLDragSliceDrawDragDesig.Checked;
			appSetting.Save();
		}

		private void menuIniLDragSliceDrawDragMode_Click(object sender, System.EventArgs e)
		{
			appSetting.isIniSliceDrawDragMode = menuIniLDragSliceDrawDragMode.Checked;
			appSetting.Save();

			if( checkApplyAtOnce() ) return;
			menuLDragImgSliceOptDrawDrag.Checked = menuIniLDragSliceDrawDragMode.Checked;
		}

		private void menuIniLDragSliceProgDragDesig_Click(object sender, System.EventArgs e)
		{
			appSetting.isIniSliceProgDragDesig = menuIniLDragSliceProgDragDesig.Checked;
			appSetting.Save();
		}

		private void menuIniLDragSliceProgDragMode_Click(object sender, System.EventArgs e)
		{
			// Same Mode pattern; the live item updated is menuLDragImgSliceOptProgDrag.
			appSetting.isIniSliceProgDragMode = menuIniLDragSliceProgDragMode.Checked;
			appSetting.Save();

			if( checkApplyAtOnce() ) return;
			menuLDragImgSliceOptProgDrag.Checked = menuIniLDragSliceProgDragMode.Checked;
		}

		private void menuIniLDragSliceFuInfDragDesig_Click(object sender, System.EventArgs e)
		{
			appSetting.isIniSliceFuInfDragDesig = menuIniLDragSliceFuInfDragDesig.Checked;
			appSetting.Save();
		}

		private void menuIniLDragSliceFuInfDragMode_Click(object sender, System.EventArgs e)
		{
			// Same Mode pattern; the live item updated is menuLDragImgSliceOptFuInfDrag.
			appSetting.isIniSliceFuInfDragMode = menuIniLDragSliceFuInfDragMode.Checked;
			appSetting.Save();

			if( checkApplyAtOnce() ) return;
			menuLDragImgSliceOptFuInfDrag.Checked = menuIniLDragSliceFuInfDragMode.Checked;
		}

		private void menuIniLDragWlwwLinkDesig_Click(object sender, System.EventArgs e)
		{
			// Stored and saved only, like the other Desig flags.
			appSetting.isIniWlwwLinkDesig = menuIniLDragWlwwLinkDesig.Checked;
			appSetting.Save();
		}
	}
}
