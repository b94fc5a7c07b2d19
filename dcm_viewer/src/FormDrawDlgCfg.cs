/*
 * Shows the comment-drawing options as a dialog, copies them between the shared application
 * settings object and the controls, and tracks whether the user has edited anything. Load fills
 * the controls while m_isLoaded is false, so the change events this fires neither mark the dialog
 * changed nor correct the slide range; only then does it set m_isLoaded. After that, every edit
 * calls taint(), and FormClosing asks for confirmation while unsaved edits remain. OK and Apply
 * write the controls back to the settings; Discard reloads them. Resizing lays out the controls
 * again through arrange() and stores the new window size.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows;

namespace dcm_viewer
{
	public partial class FormDrawDlgCfg : Form
	{
		private		Properties.Settings	appSetting = Properties.Settings.Default;
		//-----------------------------------------------------------------------
		public		FormDrawDlgCfg()
		{
			InitializeComponent();

			// The saved size is set before Load, and the Resize handler returns early while
			// m_isLoaded is false, so this does not run arrange() on controls that are not yet
			// filled.
			this.Size = appSetting.szDrawCommentCfg;
		}
		//-----------------------------------------------------------------------
		private void	taint()
		{
			// Edits are ignored until loading has finished, so filling the controls from the
			// settings does not count as a user change.
			if (m_isLoaded) { m_isTainted = true; }
		}
		//-----------------------------------------------------------------------
		private void arrange()
		{
			// Lays the controls out from the client size: the buttons go in a right-hand column,
			// the shape group and text box at the top, and the caption, text-box and slide rows
			// are stacked up from the bottom edge, with the text box taking whatever height
			// remains between them.
			int lw, lh, w, i;
			Size sz = this.ClientSize;

			lw=sz.Width / 4;
			lh=chkBDlgLine.Height;

			w=numSlideDecimal.Height;

			// Each button is a quarter of the client width and 1.5 check-box heights tall, with a
			// 9 px right margin; with a client width of 400, lw is 100 and Left is 400-9-100 =
			// 291.
			btnOk.Width=lw;
			btnOk.Height=(int)(lh*1.5);
			btnOk.Left=this.ClientSize.Width-9-btnOk.Width;

			btnCan.Width=lw;
			btnCan.Height=(int)(lh*1.5);
			btnCan.Left=btnOk.Left;

			btnApply.Width=lw;
			btnApply.Height=(int)(lh*1.5);
			btnApply.Left=btnOk.Left;

			btnDiscard.Width=lw;
			btnDiscard.Height=(int)(lh*1.5);
			btnDiscard.Left=btnOk.Left;


			grpBDlg.Width=(btnOk.Left-6)-grpBDlg.Left;
			grpBDlg.Height=lh*3+18;

				// Splits the shape group into two columns; the Circle and Point boxes start just
				// past the middle of its inner width.
				w= grpBDlg.ClientSize.Width - 3*6;
				chkBDlgCircle.Left=6+w/2+6;
				chkBDlgPoint.Left=chkBDlgCircle.Left;

			chkBTextShow.Top=grpBDlg.Bottom+6;

			txtBTextText.Top=chkBTextShow.Bottom+6;
			txtBTextText.Width=grpBDlg.Width;

			// From here the layout works upwards from the bottom edge: the caption row, then the
			// text-box row, then the slide group, then its check box.
			chkBCap.Top=this.ClientSize.Height-9-chkBCap.Height;
			cmBCap.Top=chkBCap.Top;
			cmBCap.Width=(int)((this.ClientSize.Width-12)*0.6);
			cmBCap.Left=this.ClientSize.Width-6-cmBCap.Width;

				chkBTxtBShow.Top=chkBCap.Top-6-chkBCap.Height;

			grpBSlide.Width=(this.ClientSize.Width-6)-grpBSlide.Left;
			grpBSlide.Height=(int)(lh*1.5)*4+24;
				grpBSlide.Top=chkBTxtBShow.Top-6-grpBSlide.Height;

				// Shares the slide group's inner width, less the "to" label and five 6 px gaps,
				// equally among three columns: the left column holds the labels, and the second
				// and fourth columns hold the value boxes.
				i= (grpBSlide.ClientSize.Width - this.lblSlideRangeTo.Width - 5*6)/3;
				numSlideMin.Width=i;
				numSlideMin.Left=6+i+6;

				numSlideDecimal.Width=i;
				numSlideDecimal.Left=numSlideMin.Left;
				numSlideDecimal.Top=numSlideMin.Bottom+6;
				lblSlideDecimal.Top=numSlideDecimal.Top+2;

				numSlideVal.Width=i;
				numSlideVal.Left=numSlideMin.Left;
				lblSlideVal.Top=numSlideVal.Top+2;

				lblSlideRangeTo.Left=numSlideMin.Right+6;
				numSlideMax.Left=lblSlideRangeTo.Right+6;
				numSlideMax.Width=i;

			chkBSlideShow.Top=grpBSlide.Top-6-chkBSlideShow.Height;


			w= chkBSlideShow.Top - 6 - txtBTextText.Top;
			// If the text box would be shorter than 16 px, it keeps its current height and the
			// minimum form height is raised by the shortfall; a 10 px gap gives Height+6, which
			// stops the window from shrinking further.
			if (w < (16)) { this.MinimumSize=new Size(240, this.Height+16-w); }
			else { txtBTextText.Height=w;  }
		}
		//-----------------------------------------------------------------------
		private bool checkForm()
		{
			Decimal	val, min, max;


			min=numSlideMin.Value;
			max=numSlideMax.Value;
			val=numSlideVal.Value;

			// Returns true when the slide value lies outside the closed range from min to max; for
			// example, min 0, max 100 and value 120 give true.
			if( (val < min)||(max < val) ){ return(true); }
			return(false);
		}
		//-----------------------------------------------------------------------
		private void loadConfToForm()
		{

			chkBDlgLine.Checked=		appSetting.isDrawCommentLine;
			chkBDlgCircle.Checked=		appSetting.isDrawCommentCircle;
			chkBDlgPolygon.Checked=		appSetting.isDrawCommentPolygon;
			chkBDlgPoint.Checked=		appSetting.isDrawCommentPoint;

			chkBTextShow.Checked=		appSetting.isDrawCommentText;
			txtBTextText.Text=			appSetting.strDrawCommentText;

			chkBSlideShow.Checked=			appSetting.isDrawCommentSlide;
			// Each stored value is passed with the control's own Maximum and Minimum, so that an
			// out-of-range setting does not throw when it is assigned to Value.
			numSlideMin.Value=				misc.Share.withinMaxMin<decimal>(appSetting.decDrawCommentSlideMin,    numSlideMin.Maximum, numSlideMin.Minimum);
			numSlideMax.Value=				misc.Share.withinMaxMin<decimal>(appSetting.decDrawCommentSlideMax,    numSlideMax.Maximum, numSlideMax.Minimum);
			numSlideVal.Value=				misc.Share.withinMaxMin<decimal>(appSetting.decDrawCommentSlideVal,    numSlideVal.Maximum, numSlideVal.Minimum);
			numSlideDecimal.Value=			misc.Share.withinMaxMin<decimal>(appSetting.decDrawCommentSlideDecPlace, numSlideDecimal.Maximum, numSlideDecimal.Minimum);


			chkBTxtBShow.Checked=		appSetting.isDrawCommentTxtB;
			chkBCap.Checked=			appSetting.isDrawCommentCap;
			// The caption list's item count and 0 are passed as the bounds for the stored index.
			cmBCap.SelectedIndex=		misc.Share.withinMaxMin<int>(appSetting.iDrawCommentCapCancel, cmBCap.Items.Count, 0);
		}
		//-----------------------------------------------------------------------
		private void saveConfFromForm()
		{
			appSetting.isDrawCommentLine=		chkBDlgLine.Checked;
			appSetting.isDrawCommentCircle=		chkBDlgCircle.Checked;
			appSetting.isDrawCommentPolygon=	chkBDlgPolygon.Checked;
			appSetting.isDrawCommentPoint=		chkBDlgPoint.Checked;

			appSetting.isDrawCommentText=		chkBTextShow.Checked;
			appSetting.strDrawCommentText=		txtBTextText.Text;

			appSetting.isDrawCommentSlide=		chkBSlideShow.Checked;
			appSetting.decDrawCommentSlideMin=	numSlideMin.Value;
			appSetting.decDrawCommentSlideMax=	numSlideMax.Value;
			appSetting.decDrawCommentSlideVal=	numSlideVal.Value;
			appSetting.decDrawCommentSlideDecPlace=	numSlideDecimal.Value;


			appSetting.isDrawCommentTxtB=		chkBTxtBShow.Checked;
			appSetting.isDrawCommentCap=		chkBCap.Checked;
			appSetting.iDrawCommentCapCancel=	cmBCap.SelectedIndex;
		}

		private bool	m_isLoaded=false;
		private bool	m_isTainted=false;
		//-----------------------------------------------------------------------
		private void FormCommentsDraw_Load(object sender, EventArgs e)
		{
			try
			{
				loadConfToForm();

				// Filling the controls cannot set the flag while m_isLoaded is false, so this
				// reset only makes sure the dialog opens unchanged.
				m_isTainted=false;

				arrange();

				m_isLoaded=true;
			}
			catch(Exception ex)
			{
				misc.Share.errMsgBox(this, ex);
			}
		}
		//-----------------------------------------------------------------------
		private void FormCommentsDraw_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// Asks only when edits are unsaved; No is the default button, and answering No
				// cancels the close and keeps the dialog open.
				if( (m_isTainted)
				  &&(DialogResult.Yes != MessageBox.Show(this, 
				 											"Do you really discard the changes before closing this dialog?", 
				 											FormMdi_str._VIEWER_NAME,
				                      						MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)) )
				{ 
					e.Cancel=true;
					return; 
				}
			}
			catch(Exception ex)
			{
				misc.Share.errMsgBox(this, ex);
			}
		}
		//-----------------------------------------------------------------------
		private void FormCommentsDraw_Resize(object sender, EventArgs e)
		{
			try
			{
				if(!m_isLoaded){return;}

				arrange();

				// Stores the new window size in the settings object on every resize once loading
				// has finished, whether or not the dialog is confirmed.
				appSetting.szDrawCommentCfg=this.Size;
			}
			catch(Exception ex)
			{
				misc.Share.errMsgBox(this, ex);
			}
		}
		//-----------------------------------------------------------------------
		private void btnOk_Click(object sender, EventArgs e)
		{
			try
			{
				saveConfFromForm();
				// Cleared before the form is closed, so FormClosing does not ask about changes
				// that were just saved.
				m_isTainted=false;
				// Setting DialogResult closes a modal dialog; FormClosing then passes straight
				// through because the flag is already cleared.
				DialogResult=DialogResult.OK;
			}
			catch(Exception ex)
			{
				misc.Share.errMsgBox(this, ex);
			}
		}
		//-----------------------------------------------------------------------
		private void btnCan_Click(object sender, EventArgs e)
		{
		}
		//-----------------------------------------------------------------------
		private void btnApply_Click(object sender, EventArgs e)
		{
			try
			{
				// Writes the settings like OK but keeps the dialog open, so later edits can still
				// be discarded back to this point.
				saveConfFromForm();
				m_isTainted=false;
			}
			catch(Exception ex)
			{
				misc.Share.errMsgBox(this, ex);
			}
		}
		//-----------------------------------------------------------------------
		private void btnDiscard_Click(object sender, EventArgs e)
		{
			try
			{
				// Reloading fires the same change events as user edits and marks the dialog
				// changed, so the flag is cleared afterwards. The range checks stay inert
				// meanwhile, as at load, so the stored values come back as they were.
				m_isLoaded=false;
				loadConfToForm();
				m_isLoaded=true;
				m_isTainted=false;
			}
			catch(Exception ex)
			{
				misc.Share.errMsgBox(this, ex);
			}
		}
		//-----------------------------------------------------------------------
		private void chkBDlgLine_CheckedChanged(object sender, EventArgs e)
		{
			taint();
		}

		private void chkBDlgCircle_CheckedChanged(object sender, EventArgs e)
		{
			taint();
		}

		private void chkBDlgPolygon_CheckedChanged(object sender, EventArgs e)
		{
			taint();
		}

		private void chkBDlgPoint_CheckedChanged(object sender, EventArgs e)
		{
			taint();
		}

		private void chkBTextShow_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				taint();
				// The text box is disabled while its check box is unchecked, though its text is
				// still saved.
				txtBTextText.Enabled=chkBTextShow.Checked;

			}
			catch(Exception ex)
			{
				misc.Share.errMsgBox(this, ex);
			}
		}
		//-----------------------------------------------------------------------
		private void txtBTextText_TextChanged(object sender, EventArgs e)
		{
			taint();
		}
		//-----------------------------------------------------------------------
		private void chkBSlideShow_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				taint();
				// Disabling the group disables all four number boxes and their labels together.
				grpBSlide.Enabled=chkBSlideShow.Checked;

			}
			catch(Exception ex)
			{
				misc.Share.errMsgBox(this, ex);
			}
		}
		//-----------------------------------------------------------------------
		private void numSlideMin_ValueChanged(object sender, EventArgs e)
		{
			// Sets the flag first, but corrects the range only after loading, so stored values are
			// loaded unchanged even if min is above max.
			taint();
			if(!m_isLoaded){return;}

			if(numSlideMax.Value < numSlideMin.Value)
			{
				// Setting Value raises this event again; on that second call min equals max, so
				// the correction stops. With max 100, entering 120 gives min 100. The slide value
				// itself is not clamped here.
				numSlideMin.Value=numSlideMax.Value;
			}
		}

		private void numSlideMax_ValueChanged(object sender, EventArgs e)
		{
			taint();
			if (!m_isLoaded) { return; }

			if(numSlideMax.Value < numSlideMin.Value)
			{
				// Mirrors the min handler: max cannot fall below min; with min 20, entering 10
				// gives max 20.
				numSlideMax.Value=numSlideMin.Value;
			}
		}

		private void numSlideDecimal_ValueChanged(object sender, EventArgs e)
		{
			taint();
			// Has no m_isLoaded guard, so the decimal places of the three value boxes also follow
			// the setting while it is being loaded.
			int i= (int)numSlideDecimal.Value;
			numSlideMin.DecimalPlaces=misc.Share.withinMaxMin<int>(i, (int)numSlideMin.Maximum, (int)numSlideMin.Minimum);
			numSlideMax.DecimalPlaces=misc.Share.withinMaxMin<int>(i, (int)numSlideMax.Maximum, (int)numSlideMax.Minimum);
			numSlideVal.DecimalPlaces=misc.Share.withinMaxMin<int>(i, (int)numSlideVal.Maximum, (int)numSlideVal.Minimum);
		}

		private void numSlideVal_ValueChanged(object sender, EventArgs e)
		{
			taint();
			if(!m_isLoaded){return;}

			// Clamps the value into the current min..max range; the re-raised event finds it
			// already in range and changes nothing.
			numSlideVal.Value=misc.Share.withinMaxMin<decimal>(numSlideVal.Value, numSlideMax.Value, numSlideMin.Value);
		}
		//-----------------------------------------------------------------------
		private void chkBTxtBShow_CheckedChanged(object sender, EventArgs e)
		{
			// This handler is also wired to the caption check box, so toggling either box marks
			// the dialog changed.
			taint();
		}

	}
}
