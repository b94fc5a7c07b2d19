/*
 * Holds the option values as public fields that other code reads, and handles the option dialog's
 * buttons and check boxes. Save, Save & Exit and Clear move values between the controls and these
 * fields through saveValFromForm and loadValToForm. Their exceptions are caught and shown by
 * FormMain.errMsgBox, so none escapes an event handler. Every value change and every check-box
 * toggle sets isDirty. Each check-box handler passes its box and that row's controls to enableRow,
 * which enables or disables them together.
 */
using System;
using System.Windows.Forms;
using dcm_lib;

namespace dcm_conv
{
	// ==================================================
	// Form of Option: values of the options and the handlers of the dialog
	// ==================================================
	public partial class FormOption : Form
	{
		// ---------------------------------
		// member of class
		// ---------------------------------
		bool		m_isDirty;
		dcmFile		m_dcmFile;

		// ----- Common, Date -----
		public bool		isVrPn, isPrivate, isUseDbFile;
		public string		strDbPath;
		public DateType		typeDate;
		public int		iDateShiftAll, iDateShiftById;
		public bool		isStDate, isStTime, isSeDate, isSeTime, isAcDate, isAcTime;
		/// <summary>
		/// Dates and times are kept as separate DateTime values, matching the separate pickers and
		/// boxes (dtPkStDate and dtPkStTime, for example), so each half can be switched on alone.
		/// </summary>
		public DateTime		dtStDate, dtStTime, dtSeDate, dtSeTime, dtAcDate, dtAcTime;

		// ----- ID/UID -----
		public bool		isStId, isStUid, isSeNum, isSeUid, isAcNum, isInNum, isInUid, isInUidS, isSeDesc;
		/// <summary>
		/// The four numbered items each pair an IdType with an int (typeStId with iStId), and the
		/// four UID items pair a UidType with a string. Their rows enable a panel along with the
		/// value control.
		/// </summary>
		public IdType		typeStId, typeSeNum, typeAcNum, typeInNum;
		public UidType		typeStUid, typeSeUid, typeInUid, typeInUidS;
		public int		iStId, iSeNum, iAcNum, iInNum;
		public string		strStUid, strSeUid, strInUid, strInUidS, strSeDesc;

		// ----- 0x0008 -----
		public bool		isManuName, isModel, isInstiName, isInstiAddr, isInstiCode, isDepartment, isPhysiName, isPhysiAddr,
					isPhysiTel, isPhysiId, isPerformName, isPerformId, isReadName, isReadId, isOpeName, isOpeId;
		/// <summary>
		/// Each of the sixteen flags in this group has a string of the same stem, such as
		/// isManuName with strManuName.
		/// </summary>
		public string		strManuName, strModel, strInstiName, strInstiAddr, strInstiCode, strDepartment, strPhysiName, strPhysiAddr,
					strPhysiTel, strPhysiId, strPerformName, strPerformId, strReadName, strReadId, strOpeName, strOpeId;

		// ----- 0x0010 -----
		public bool		isName, isId, isBirth, isSex, isAge, isSize, isWeight, isAddr, is0010;
		/// <summary>
		/// Eight strings pair with the first eight flags above; is0010 has no string partner and no
		/// check-box handler in this file.
		/// </summary>
		public string		strName, strId, strBirth, strSex, strAge, strSize, strWeight, strAddr;

		// ----- 0x0012 -----
		public bool		isTrialSponserName, isTrialProtoId, isTrialProtoName, isTrialSiteId, isTrialSiteName,
					isTrialSubjId, isTrialReadId, isTrialTimeId, isTrialTimeDesc, isTrialCenterName, is0012;
		/// <summary>
		/// Ten strings match the ten trial flags; is0012, like is0010, has no string and no handler
		/// here.
		/// </summary>
		public string		strTrialSponserName, strTrialProtoId, strTrialProtoName, strTrialSiteId, strTrialSiteName,
					strTrialSubjId, strTrialReadId, strTrialTimeId, strTrialTimeDesc, strTrialCenterName;

		// ----- 0x0018 -----
		public bool		isSeName, isProtoName;
		/// <summary>
		/// isSeName, isProtoName, isVrPn and isPrivate get no enableRow handler in this file,
		/// unlike the other rows.
		/// </summary>
		public string		strSeName, strProtoName;


		// =================================
		// event function
		// =================================
		// ---------------------------------
		// Save: the dialog's values become the options
		// ---------------------------------
		private void btnSave_Click(object sender, EventArgs e)
		{
			try{
				// Stores the values but leaves the dialog open for further edits. On failure the
				// message is shown and the controls keep their current values.
				saveValFromForm();
			}catch( Exception exc ){
				FormMain.errMsgBox(this, exc);
			}
		}

		// ---------------------------------
		// Save & Exit: closes the dialog once saved (so closing finds nothing unsaved)
		// ---------------------------------
		private void btnSaveExit_Click(object sender, EventArgs e)
		{
			try{
				// DialogResult is assigned only after saveValFromForm returns, so a failed save
				// leaves the dialog open. On a modal dialog, setting DialogResult to OK is what
				// closes it.
				saveValFromForm();
				DialogResult		= DialogResult.OK;
			}catch( Exception exc ){
				FormMain.errMsgBox(this, exc);
			}
		}

		// ---------------------------------
		// Clear: drops the changes, the dialog shows the saved options again
		// ---------------------------------
		private void btnClear_Click(object sender, EventArgs e)
		{
			try{
				loadValToForm();
			}catch( Exception exc ){
				FormMain.errMsgBox(this, exc);
			}
		}

		// ---------------------------------
		// any value changed
		// ---------------------------------
		private void val_Changed(object sender, EventArgs e)
		{
			// sender is ignored, so one handler can serve any control whose change should only
			// mark the dialog as modified.
			isDirty			= true;
		}

		// ---------------------------------
		// a row's check box enables the row's values; the first one takes the focus
		// ---------------------------------
		private void enableRow(CheckBox chkBArg, params Control[] actrlArg)
		{
			try{
				// isDirty is set first, so toggling a box marks the dialog modified even if no
				// value changes. CheckedChanged fires on every change of Checked, including
				// changes made from code, so setting a box programmatically marks it too.
				isDirty			= true;
				// Every listed control follows the box. With chkBStId checked, numStId and pnlStId
				// become enabled; unchecked, both are disabled, and a disabled panel also disables
				// the controls inside it.
				foreach( Control ctrl in actrlArg ){	ctrl.Enabled	= chkBArg.Checked;	}
				// Focus goes only to the first control and only on checking. Callers must pass at
				// least one control: an empty list makes actrlArg[0] throw, and the catch below
				// reports it. Every handler here passes one or more.
				if( chkBArg.Checked ){	actrlArg[0].Focus();	}
			}catch( Exception exc ){
				FormMain.errMsgBox(this, exc);
			}
		}

		/// <summary>
		/// Each handler names its own box and that row's controls, so a new row needs its own
		/// handler subscribed to its box's CheckedChanged.
		/// </summary>
		private void chkBUseDbFile_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBUseDbFile, txtBDbPath); }
		/// <summary>
		/// The date row enables five controls at once; numDateShiftAll comes first, so it is the
		/// one focused.
		/// </summary>
		private void chkBDate_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBDate, numDateShiftAll, numDateShiftById, rBtnDateAll, rBtnDateById, rBtnDateIndivi); }
		private void chkBStDate_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBStDate, dtPkStDate); }
		private void chkBStTime_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBStTime, dtPkStTime); }
		private void chkBSeDate_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBSeDate, dtPkSeDate); }
		private void chkBSeTime_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBSeTime, dtPkSeTime); }
		private void chkBAcDate_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBAcDate, dtPkAcDate); }
		private void chkBAcTime_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBAcTime, dtPkAcTime); }
		private void chkBStId_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBStId, numStId, pnlStId); }
		private void chkBStUid_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBStUid, txtBStUid, pnlStUid); }
		private void chkBSeNum_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBSeNum, numSeNum, pnlSeNum); }
		private void chkBSeUid_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBSeUid, txtBSeUid, pnlSeUid); }
		private void chkBAcNum_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBAcNum, numAcNum, pnlAcNum); }
		private void chkBInNum_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBInNum, numInNum, pnlInNum); }
		private void chkBInUid_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBInUid, txtBInUid, pnlInUid); }
		private void chkBInUidS_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBInUidS, txtBInUidS, pnlInUidS); }
		private void chkBSeDesc_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBSeDesc, txtBSeDesc); }
		private void chkBManuName_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBManuName, txtBManuName); }
		private void chkBModel_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBModel, txtBModel); }
		private void chkBInstiName_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBInstiName, txtBInstiName); }
		private void chkBInstiAddr_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBInstiAddr, txtBInstiAddr); }
		private void chkBInstiCode_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBInstiCode, txtBInstiCode); }
		private void chkBDepartment_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBDepartment, txtBDepartment); }
		private void chkBPhysiName_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBPhysiName, txtBPhysiName); }
		private void chkBPhysiAddr_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBPhysiAddr, txtBPhysiAddr); }
		private void chkBPhysiTel_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBPhysiTel, txtBPhysiTel); }
		private void chkBPhysiId_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBPhysiId, txtBPhysiId); }
		private void chkBPerformName_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBPerformName, txtBPerformName); }
		private void chkBPerformId_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBPerformId, txtBPerformId); }
		private void chkBReadName_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBReadName, txtBReadName); }
		private void chkBReadId_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBReadId, txtBReadId); }
		private void chkBOpeName_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBOpeName, txtBOpeName); }
		private void chkBOpeId_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBOpeId, txtBOpeId); }
		private void chkBName_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBName, txtBName); }
		private void chkBId_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBId, txtBId); }
		private void chkBBirth_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBBirth, txtBBirth); }
		private void chkBSex_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBSex, txtBSex); }
		private void chkBAge_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBAge, txtBAge); }
		private void chkBSize_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBSize, txtBSize); }
		private void chkBWeight_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBWeight, txtBWeight); }
		private void chkBAddr_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBAddr, txtBAddr); }
		private void chkBTrialSponserName_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBTrialSponserName, txtBTrialSponserName); }
		private void chkBTrialProtoId_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBTrialProtoId, txtBTrialProtoId); }
		private void chkBTrialProtoName_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBTrialProtoName, txtBTrialProtoName); }
		private void chkBTrialSiteId_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBTrialSiteId, txtBTrialSiteId); }
		private void chkBTrialSiteName_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBTrialSiteName, txtBTrialSiteName); }
		private void chkBTrialSubjId_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBTrialSubjId, txtBTrialSubjId); }
		private void chkBTrialReadId_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBTrialReadId, txtBTrialReadId); }
		private void chkBTrialTimeId_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBTrialTimeId, txtBTrialTimeId); }
		private void chkBTrialTimeDesc_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBTrialTimeDesc, txtBTrialTimeDesc); }
		/// <summary>
		/// As in every trial row, one text box follows the box. Disabling and re-enabling it leaves
		/// its text unchanged.
		/// </summary>
		private void chkBTrialCenterName_CheckedChanged(object sender, EventArgs e)	{ enableRow(chkBTrialCenterName, txtBTrialCenterName); }
	}
}
