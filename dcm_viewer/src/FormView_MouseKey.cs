/*
 * Turns mouse and key input on the image box into drag modes, cursor shapes, status text, tooltips
 * and view changes. Each raw event handler first updates the cursor for the mode implied by the
 * buttons and modifiers held now. It then either queues a GuiEvent into m_lstEvQue under a lock
 * when m_isLat is set, or calls a same-named overload that takes point, button and keys directly.
 * Those overloads track a processed mode in m_modeDragProcPrev, kept apart from the cursor-facing
 * m_modeDragRealPrev; when it changes they end the old drag and begin the new one before acting.
 * Movement is measured as screen-pixel deltas, and in several modes the pointer is sent back to
 * the press point, so those drags depend only on relative motion.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.IO;

using misc;
using img_prinerix;
using coor;
using dcm_setting;
using amy_dx;

using dcm_viewer.Properties;

namespace dcm_viewer
{
	public partial class FormView : Form
	{
		#region Drag Methods
		/// <summary>
		/// Buttons are read from Control.MouseButtons at the moment of the call and modifiers from
		/// keysModArg; together with the left-drag mode chosen on the MDI form, dragSetting maps
		/// them to one mode.
		/// </summary>
		private DragSetting.DragMode getDragModeFromKeyMouse(Keys keysModArg, MouseButtons mBtnArg)
		{
			DragSetting.DragMode	modeLt	= m_dv.frmMdi.ltDrag;
			bool	isBtnL		= (Control.MouseButtons & MouseButtons.Left) != 0;
			bool	isBtnM		= (Control.MouseButtons & MouseButtons.Middle) != 0;
			bool	isBtnR		= (Control.MouseButtons & MouseButtons.Right) != 0;
			bool	isShift		= (keysModArg & Keys.Shift) != 0;
			bool	isCtrl		= (keysModArg & Keys.Control) != 0;
			
			return m_dv.frmMdi.dragSetting.getModByMBtnAndModifier(modeLt, isBtnL, isBtnM, isBtnR, isShift, isCtrl);
		}
		
		/// <summary>
		/// Has three outcomes: hide the pointer (Slice, SliceNonSkip, Loupe), show a mode cursor,
		/// or restore for any other mode. m_cursorPrev and m_isCursorHidden keep each replacement
		/// undoable and each Hide paired with one Show.
		/// </summary>
		private void setCursor(DragSetting.DragMode modeArg)
		{
			System.Windows.Forms.Cursor	cursorNew	= null;
			bool						isHide		= false;
			
			switch (modeArg)
			{
				case DragSetting.DragMode.Move:
					cursorNew	= Cursors.Hand;
					break;
				case DragSetting.DragMode.Slice:
				case DragSetting.DragMode.SliceNonSkip:
				case DragSetting.DragMode.Loupe:
					isHide		= true;
					break;
				case DragSetting.DragMode.Fusion:
					// Mode cursors are built from embedded resources each time the mode changes to
					// one of them.
					cursorNew	= new System.Windows.Forms.Cursor(new MemoryStream(Resources.fusion));
					break;
				case DragSetting.DragMode.WlwwFu:
					cursorNew	= new System.Windows.Forms.Cursor(new MemoryStream(Resources.wlwwFu));
					break;
				case DragSetting.DragMode.Wlww:
					cursorNew	= new System.Windows.Forms.Cursor(new MemoryStream(Resources.wlww));
					break;
				case DragSetting.DragMode.Mag:
					cursorNew	= new System.Windows.Forms.Cursor(new MemoryStream(Resources.mag));
					break;
				case DragSetting.DragMode.Circle:
				case DragSetting.DragMode.Line:
				case DragSetting.DragMode.DelDrawings:
				case DragSetting.DragMode.PtLnk:
					cursorNew	= Cursors.Cross;
					break;
				// Modes with no cursor of their own undo both the saved cursor and the hiding,
				// then stop.
				default:
					if (null != m_cursorPrev)
					{
						System.Windows.Forms.Cursor.Current	= m_cursorPrev;
						m_cursorPrev						= null;
					}
					if (m_isCursorHidden)
					{
						System.Windows.Forms.Cursor.Show();
						m_isCursorHidden	= false;
					}
					return;
			}
			
			if (isHide)
			{
				if (!m_isCursorHidden)
				{
					System.Windows.Forms.Cursor.Hide();
					m_isCursorHidden	= true;
				}
				return;
			}
			
			// Only the first replacement saves, so switching between two mode cursors still
			// restores the cursor from before either.
			if (null == m_cursorPrev)
			{
				m_cursorPrev	= System.Windows.Forms.Cursor.Current;
			}
			System.Windows.Forms.Cursor.Current	= cursorNew;
			if (m_isCursorHidden)
			{
				System.Windows.Forms.Cursor.Show();
				m_isCursorHidden	= false;
			}
		}
		
		/// <summary>
		/// In these modes the effect follows relative motion, so the pointer is put back to the
		/// press point after each move, letting a drag go on without reaching the screen edge.
		/// </summary>
		private void returnCursor(DragSetting.DragMode modeArg)
		{
			switch (modeArg)
			{
				case DragSetting.DragMode.Mag:
				case DragSetting.DragMode.Slice:
				case DragSetting.DragMode.Wlww:
				case DragSetting.DragMode.Fusion:
				case DragSetting.DragMode.WlwwFu:
				case DragSetting.DragMode.SliceNonSkip:
					// An empty point means no button press has been seen in this view yet, so
					// there is no place to return to. A pointer already there is not set again, as
					// each set queues another move (Mono), which would keep the button release away.
					if (!m_ptScrOnMouseDown.IsEmpty && System.Windows.Forms.Cursor.Position != m_ptScrOnMouseDown)
					{
						System.Windows.Forms.Cursor.Position	= m_ptScrOnMouseDown;
					}
					break;
			}
		}
		
		/// <summary>
		/// Only drawing, deleting, loupe and point-link modes act when a drag starts; the other
		/// modes act only on movement.
		/// </summary>
		private void beginDrag(DragSetting.DragMode modeArg, System.Drawing.Point ptMouseArg)
		{
			switch (modeArg)
			{
				case DragSetting.DragMode.Line:
					beginLine();
					break;
				case DragSetting.DragMode.Circle:
					beginCircle();
					break;
				case DragSetting.DragMode.DelDrawings:
					delDrawings(ptMouseArg);
					break;
				case DragSetting.DragMode.Loupe:
					changeLoupe();
					break;
				case DragSetting.DragMode.PtLnk:
					changePtLnk();
					break;
			}
		}
		
		/// <summary>
		/// Outside polygon drawing, an empty shape list just redraws, and a last shape with no
		/// strExp is dropped and m_isNewSh set, returning before endCircle or endLine and without a
		/// redraw. While a polygon is drawn these checks are skipped.
		/// </summary>
		private void endDrag(DragSetting.DragMode modeArg)
		{
			m_dx.bmpLoupe	= null;
			
			if (!m_dv.frmMdi.isDrawingPolygon)
			{
				if (m_lstShOrg == null || m_lstShOrg.Count < 1)
				{
					redraw();
					return;
				}
				Shape2d	shLast	= m_lstShOrg[m_lstShOrg.Count - 1];
				if (shLast.strExp == null)
				{
					m_lstShOrg.RemoveAt(m_lstShOrg.Count - 1);
					m_isNewSh	= true;
					return;
				}
			}
			
			switch (modeArg)
			{
				case DragSetting.DragMode.Circle:
					endCircle();
					break;
				case DragSetting.DragMode.Line:
					endLine();
					break;
			}
			redraw();
		}
		#endregion
		
		#region Mouse Methods
		/// <summary>
		/// Picks the context menu by 32-pixel corner zones: top-left info, bottom-left prog,
		/// top-right draw, bottom-right fu, anywhere else view. With a width of 500, iRight is 468,
		/// so a press at (470, 10) picks conMenuDraw.
		/// </summary>
		private void pbox_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				int	iRight	= pbox.ClientSize.Width - 32;
				int	iBottom	= pbox.ClientSize.Height - 32;
				
				if (e.X < 32)
				{
					if (e.Y < 32)
						this.ContextMenuStrip	= conMenuInf;
					else if (iBottom < e.Y)
						this.ContextMenuStrip	= conMenuProg;
					else
						this.ContextMenuStrip	= conMenuView;
				}
				else if (iRight <= e.X)
				{
					if (e.Y < 32)
						this.ContextMenuStrip	= conMenuDraw;
					else if (iBottom < e.Y)
						this.ContextMenuStrip	= conMenuFu;
					else
						this.ContextMenuStrip	= conMenuView;
				}
				else
				{
					this.ContextMenuStrip	= conMenuView;
				}
				
				// m_isStartingDrag marks the first move after this press. The screen points feed
				// the move deltas and the return point used by returnCursor.
				m_isStartingDrag	= true;
				m_ptScrOnMouseDown	= System.Windows.Forms.Cursor.Position;
				m_ptScrOnMousePrev	= System.Windows.Forms.Cursor.Position;
				
				DragSetting.DragMode	modeReal	= getDragModeFromKeyMouse(Control.ModifierKeys, Control.MouseButtons);
				if (modeReal != m_modeDragRealPrev)
				{
					setCursor(modeReal);
					m_modeDragRealPrev	= modeReal;
				}
				
				// With m_isLat set, events are queued with their time and modifiers, not handled
				// at once.
				if (m_isLat)
					lock (m_lstEvQue) m_lstEvQue.Add(new GuiEvent(GuiEvent.Kind.MouseDown, DateTime.Now, sender, e, Control.ModifierKeys));
				else
					pbox_MouseDown(e.Location, e.Button, Control.ModifierKeys);
			}
			catch (Exception ex)
			{
				Share.errMsgBox(this, ex);
			}
		}
		
		/// <summary>
		/// Snapshots the state at the press (form point, original-image point, image offset,
		/// magnification) that later moves are measured against, and zeroes the magnification
		/// change sum.
		/// </summary>
		private void pbox_MouseDown(System.Drawing.Point ptMouseArg, MouseButtons mbtnArg, Keys keyArg)
		{
			m_dx.ipMode				= m_ipDn;
			m_ptFormOnMouseDown		= ptMouseArg;
			m_pt2dOrgOnMouseDown	= getPt2dOrgByPt2dView(new Pt2d(ptMouseArg));
			m_ptFormOnMousePrev		= ptMouseArg;
			m_pt2dOrgOnMousePrev	= m_pt2dOrgOnMouseDown;
			m_ptImgOnMouseDown		= m_dv.ptImg;
			m_iMagX256OnMouseDown	= m_dv.iMag256X;
			m_iMagY256OnMouseDown	= m_dv.iMag256Y;
			m_iMag256DiffSum		= 0;
			
			bool	isRedraw	= false;
			// While a polygon is drawn, every press starts it or adds a vertex.
			if (m_dv.frmMdi.isDrawingPolygon)
			{
				beginPolygonOrAddPt();
				isRedraw	= true;
			}
			
			DragSetting.DragMode	modeProc	= getDragModeFromKeyMouse(keyArg, mbtnArg);
			// A new button or modifier combination ends the previous drag before beginning the new
			// one.
			if (modeProc != m_modeDragProcPrev)
			{
				endDrag(m_modeDragProcPrev);
				beginDrag(modeProc, ptMouseArg);
				m_modeDragProcPrev	= modeProc;
				isRedraw			= true;
			}
			
			if (isRedraw)
				redraw();
		}
		
		/// <summary>
		/// Also refreshes the status line with pixel value and coordinates, and sets corner
		/// tooltips when no button is held.
		/// </summary>
		private void pbox_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				showLblMainAll();
				
				DragSetting.DragMode	modeReal	= getDragModeFromKeyMouse(Control.ModifierKeys, Control.MouseButtons);
				if (modeReal != m_modeDragRealPrev)
				{
					setCursor(modeReal);
					m_modeDragRealPrev	= modeReal;
				}
				
				// The delta is taken before returnCursor moves the pointer. As m_ptScrOnMousePrev
				// is read after that move, in return modes it becomes the press point again, and a
				// move that lands back on it gives a zero delta and is ignored.
				int	iDiffX	= System.Windows.Forms.Cursor.Position.X - m_ptScrOnMousePrev.X;
				int	iDiffY	= System.Windows.Forms.Cursor.Position.Y - m_ptScrOnMousePrev.Y;
				returnCursor(modeReal);
				if (iDiffX == 0 && iDiffY == 0)
					return;
				m_ptScrOnMousePrev	= System.Windows.Forms.Cursor.Position;
				
				Pt2d	pt2dOrg	= getPt2dOrgByPt2dView(new Pt2d(e.Location));
				// int.MinValue means no value: no slice, no pixel data, or a point outside the
				// image.
				int		iVal	= int.MinValue;
				if (m_slice != null && m_slice.df != null && m_slice.plImg != null)
				{
					int	iX	= (int)pt2dOrg.X;
					int	iY	= (int)pt2dOrg.Y;
					if (0 <= iX && iX < m_slice.plImg.iPxWid && 0 <= iY && iY < m_slice.plImg.iPxHei)
						iVal	= m_slice.plImg.getValAt(iX, iY);
				}
				
				string	strStatus	= "";
				if (int.MinValue < iVal)
				{
					bool	isSuv	= false;
					double	dSuv	= 0.0;
					// For PT with a positive factor the value is shown as SUV; a pixel of 1200
					// with factor 0.001 shows as 1.2 SUVbw. CT values get an HU suffix, other
					// modalities none.
					if (m_slice.df.strModality == "PT")
					{
						double	dPx2Suv	= m_slice.df.dPx2Suv;
						if (0.0 < dPx2Suv)
						{
							isSuv	= true;
							dSuv	= iVal * dPx2Suv;
						}
					}
					string	strUnit	= (m_slice.df != null && m_slice.df.strModality == "CT") ? "HU" : "";
					strStatus	= isSuv ? string.Format("Val:{0:F}(SUVbw) ", dSuv) : string.Format("Val:{0:D}{1:S} ", iVal, strUnit);
				}
				strStatus	+= "Mouse:(" + e.X + "," + e.Y + ")";
				strStatus	+= " Slice:(" + pt2dOrg.dX.ToString("0.0") + "," + pt2dOrg.dY.ToString("0.0") + ")";
				
				// getPt3dOf may return null, in which case the Env part is left out.
				Pt3d	pt3d	= m_slice == null ? null : m_slice.getPt3dOf(pt2dOrg);
				if (pt3d != null)
				{
					strStatus	+= " Env:(" + pt3d.dX.ToString("0.0") + "," + pt3d.dY.ToString("0.0") + "," + pt3d.dZ.ToString("0.0") + ")";
				}
				m_dv.frmMdi.setStatusText(m_iViewNo, strStatus);
				
				// Tooltip zones are 32-pixel corners plus 32-pixel strips centred on the bottom
				// edge and the right edge. With a width of 400 the bottom strip covers X from 185
				// to 215.
				if (e.Button == MouseButtons.None)
				{
					int	iWid	= pbox.ClientSize.Width;
					int	iHei	= pbox.ClientSize.Height;
					
					if (e.X < 32)
					{
						if (e.Y < 32)
						{
							if (state != FormView.State.min)
								tipView.SetToolTip(pbox, FormView_str.PressI + "\r\n" + FormView_str.Corner);
						}
						else if (iHei - 32 < e.Y)
							tipView.SetToolTip(pbox, FormView_str.PressP + "\r\n" + FormView_str.PressP2 + "\r\n" + FormView_str.Corner);
						else if (state == FormView.State.min)
							tipView.SetToolTip(pbox, this.Text + "\r\n" + m_strStatus + m_strInf);
						else
							tipView.SetToolTip(pbox, null);
					}
					else if (iWid / 2 - 16 < e.X && e.X < iWid / 2 + 16)
					{
						if (iHei - 32 < e.Y)
							tipView.SetToolTip(pbox, FormView_str.PressO + "\r\n" + FormView_str.PressR);
						else if (state == FormView.State.min)
							tipView.SetToolTip(pbox, this.Text + "\r\n" + m_strStatus + m_strInf);
						else
							tipView.SetToolTip(pbox, null);
					}
					else if (iWid - 32 < e.X)
					{
						if (e.Y < 32)
							tipView.SetToolTip(pbox, FormView_str.PressD + "\r\n" + FormView_str.Corner);
						else if (iHei / 2 - 16 < e.Y && e.Y < iHei / 2 + 16)
							tipView.SetToolTip(pbox, FormView_str.PressO + "\r\n" + FormView_str.PressR);
						else if (iHei - 32 < e.Y)
							tipView.SetToolTip(pbox, FormView_str.PressU + "\r\n" + FormView_str.Corner);
						else if (state == FormView.State.min)
							tipView.SetToolTip(pbox, this.Text + "\r\n" + m_strStatus + m_strInf);
						else
							tipView.SetToolTip(pbox, null);
					}
					else
					{
						tipView.SetToolTip(pbox, null);
					}
				}
				
				// Any move that changes the position clears the menu, so a right-button drag does
				// not open a menu on release; only a press with no such move keeps the menu chosen
				// at the press.
				this.ContextMenuStrip	= null;
				
				if (m_isLat)
					lock (m_lstEvQue) m_lstEvQue.Add(new GuiEvent(GuiEvent.Kind.MouseMove, DateTime.Now, sender, e, Control.ModifierKeys, iDiffX, iDiffY, m_isStartingDrag));
				else
					pbox_MouseMove(e.Location, e.Button, Control.ModifierKeys, iDiffX, iDiffY, m_isStartingDrag);
				
				m_isStartingDrag	= false;
			}
			catch (Exception ex)
			{
				Share.errMsgBox(this, ex);
			}
		}
		
		/// <summary>
		/// Deltas are summed before the busy check, so moves that arrive during interpretation or a
		/// redraw are not lost but applied in one step later: two moves of +3 while busy, then a
		/// move of +2, give one step of +8.
		/// </summary>
		private void pbox_MouseMove(System.Drawing.Point ptMouseArg, MouseButtons mbtnArg, Keys keyArg, int iDiffXArg, int iDiffYArg, bool isStartingArg)
		{
			m_iMouseXDiffSum	+= iDiffXArg;
			m_iMouseYDiffSum	+= iDiffYArg;
			if (m_isMouseInterpreting || m_isEvRedrawing3)
				return;
			
			m_isMouseInterpreting	= true;
			try
			{
				int	iDiffX	= m_iMouseXDiffSum;
				m_iMouseXDiffSum	= 0;
				int	iDiffY	= m_iMouseYDiffSum;
				m_iMouseYDiffSum	= 0;
				
				m_ptFormOnMousePrev		= ptMouseArg;
				m_pt2dOrgOnMousePrev	= getPt2dOrgByPt2dView(new Pt2d(ptMouseArg));
				
				DragSetting.DragMode	modeProc	= getDragModeFromKeyMouse(keyArg, mbtnArg);
				if (modeProc != m_modeDragProcPrev)
				{
					endDrag(m_modeDragProcPrev);
					beginDrag(modeProc, ptMouseArg);
					m_modeDragProcPrev	= modeProc;
					redraw();
				}
				
				// Fusion and Mag use only the vertical delta.
				switch (modeProc)
				{
					case DragSetting.DragMode.Move:
						changeImgPtModify(iDiffX, iDiffY, true);
						break;
					case DragSetting.DragMode.Slice:
						changeSliceIdxByMouse(iDiffX, iDiffY, isStartingArg);
						break;
					case DragSetting.DragMode.SliceNonSkip:
						changeSliceIdxByMouseNonSkip(iDiffX, iDiffY);
						break;
					case DragSetting.DragMode.Wlww:
						changeWlwwModify(iDiffX, iDiffY, true);
						break;
					case DragSetting.DragMode.Fusion:
						changeFusionModify(iDiffY, true);
						break;
					case DragSetting.DragMode.WlwwFu:
						changeWlwwFuModify(iDiffX, iDiffY, true);
						break;
					case DragSetting.DragMode.Mag:
						changeImgMag256Modify(iDiffY, false, true);
						break;
					case DragSetting.DragMode.Line:
						changeLine();
						break;
					case DragSetting.DragMode.Circle:
						changeCircle();
						break;
					case DragSetting.DragMode.DelDrawings:
						delDrawings(ptMouseArg);
						break;
					case DragSetting.DragMode.Loupe:
						changeLoupe();
						break;
					case DragSetting.DragMode.PtLnk:
						changePtLnk();
						break;
				}
			}
			catch (Exception ex)
			{
				// The error is shown with its stack trace; the finally block clears the guard so
				// later moves are still handled.
				MessageBox.Show(this,
					FormView_str.FormView_MouseMove_Error + "\n" + string.Format(FormMdi_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace,
					FormMdi_str._VIEWER_NAME);
			}
			finally
			{
				m_isMouseInterpreting	= false;
			}
		}
		
		private void pbox_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				// The cursor follows the buttons still held after the release.
				DragSetting.DragMode	modeReal	= getDragModeFromKeyMouse(Control.ModifierKeys, Control.MouseButtons);
				if (modeReal != m_modeDragRealPrev)
				{
					setCursor(modeReal);
					m_modeDragRealPrev	= modeReal;
				}
				
				if (m_isLat)
					lock (m_lstEvQue) m_lstEvQue.Add(new GuiEvent(GuiEvent.Kind.MouseUp, DateTime.Now, sender, e, Control.ModifierKeys));
				else
					pbox_MouseUp(e.Location, e.Button, Control.ModifierKeys);
			}
			catch (Exception ex)
			{
				Share.errMsgBox(this, ex);
			}
		}
		
		/// <summary>
		/// Without a slice a message is shown and the view redrawn. Otherwise pending drag changes
		/// are flushed, then the mode for the remaining buttons ends the current drag.
		/// </summary>
		private void pbox_MouseUp(System.Drawing.Point ptMouseArg, MouseButtons mbtnArg, Keys keyArg)
		{
			m_dx.ipMode	= m_ipUp;
			if (m_slice == null)
			{
				MessageBox.Show(this, FormView_str._SLICE_NULL, FormMdi_str._VIEWER_NAME);
				redraw();
				return;
			}
			
			flushDrag();
			
			DragSetting.DragMode	modeProc	= getDragModeFromKeyMouse(keyArg, mbtnArg);
			if (modeProc != m_modeDragProcPrev)
			{
				endDrag(m_modeDragProcPrev);
				beginDrag(modeProc, ptMouseArg);
				m_modeDragProcPrev	= modeProc;
				redraw();
			}
		}
		
		/// <summary>
		/// Uses the original-image point saved at the last press. In polygon mode it adds the last
		/// vertex, closes the polygon and leaves polygon mode on the MDI form.
		/// </summary>
		private void pbox_DoubleClick(object sender, EventArgs e)
		{
			Pt2d	pt2dOrg	= m_pt2dOrgOnMouseDown;
			if (m_dv.frmMdi.isDrawingPolygon)
			{
				beginPolygonOrAddPt();
				endPolygon();
				m_dv.frmMdi.endModeDrawingPolygon();
				return;
			}
			addPoint(pt2dOrg);
		}
		
		private void pbox_MouseEnter(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Restores the cursor the same way as the restore branch of setCursor; exceptions are
		/// ignored.
		/// </summary>
		private void pbox_MouseLeave(object sender, EventArgs e)
		{
			try
			{
				if (null != m_cursorPrev)
				{
					System.Windows.Forms.Cursor.Current	= m_cursorPrev;
					m_cursorPrev						= null;
				}
				if (m_isCursorHidden)
				{
					System.Windows.Forms.Cursor.Show();
					m_isCursorHidden	= false;
				}
			}
			catch
			{
			}
		}
		#endregion
		
		#region Key Methods
		private void FormView_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			try
			{
				Keys	key		= e.KeyData;
				Keys	keyCode	= key & Keys.KeyCode;
				// Arrows and Home match only without modifiers; PageUp and PageDown match with any
				// modifiers, as only their key code is compared.
				if (Keys.Right == key || Keys.Down == key || Keys.Left == key || Keys.Up == key
					|| Keys.PageDown == keyCode || Keys.PageUp == keyCode || Keys.Home == key)
				{
					// Marking them as input keys keeps the form from using them for focus moves.
					e.IsInputKey	= true;
					if (m_isLat)
						lock (m_lstEvQue) m_lstEvQue.Add(new GuiEvent(GuiEvent.Kind.PrevKeyDown, DateTime.Now, sender, e));
					else
						FormView_PreviewKeyDown(e.KeyData);
				}
			}
			catch (Exception ex)
			{
				Share.errMsgBox(this, ex);
			}
		}
		
		private void FormView_PreviewKeyDown(Keys keyArg)
		{
			Keys	keyCode	= keyArg & Keys.KeyCode;
			
			// Right and Left step the first argument by one, Down and Up the second, Page keys the
			// second by 8; Home resets the view.
			if (Keys.Right == keyArg)
				changeSliceIdx(1, 0);
			else if (Keys.Down == keyArg)
				changeSliceIdx(0, 1);
			else if (Keys.Left == keyArg)
				changeSliceIdx(-1, 0);
			else if (Keys.Up == keyArg)
				changeSliceIdx(0, -1);
			else if (Keys.PageDown == keyCode)
				changeSliceIdx(0, 8);
			else if (Keys.PageUp == keyCode)
				changeSliceIdx(0, -8);
			else if (Keys.Home == keyArg)
				resetView();
		}
		
		private void FormView_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				// Modifier keys change the drag and wheel meanings, so both labels and the cursor
				// are refreshed on every key press.
				m_dv.frmMdi.setLblDrag();
				m_dv.frmMdi.setLblWheel();
				
				DragSetting.DragMode	modeReal	= getDragModeFromKeyMouse(Control.ModifierKeys, Control.MouseButtons);
				if (modeReal != m_modeDragRealPrev)
				{
					setCursor(modeReal);
					m_modeDragRealPrev	= modeReal;
				}
				
				Keys	keyCode	= e.KeyData & Keys.KeyCode;
				// M, the right Windows key and the menu key open the view menu at the form centre
				// at once, never through the queue.
				if (Keys.M == keyCode || Keys.RWin == keyCode || Keys.Apps == keyCode)
					conMenuView.Show(this, new System.Drawing.Point(this.Width / 2, this.Height / 2));
				else if (m_isLat)
					lock (m_lstEvQue) m_lstEvQue.Add(new GuiEvent(GuiEvent.Kind.KeyDown, DateTime.Now, sender, e));
				else
					FormView_KeyDown(e.KeyData);
			}
			catch (Exception ex)
			{
				Share.errMsgBox(this, ex);
			}
		}
		#endregion
	}
}
