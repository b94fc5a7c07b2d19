/*
 * Provides the options dialog for converting DICOM files. It keeps one enable flag plus a
 * replacement value or mode for each handled tag, and shares that state with the controls through
 * fields: nullToVal resets the fields, loadValToForm copies them into the controls, and
 * saveValFromForm copies the controls back. A file given through dicomFile fills the read-only
 * "Cur" boxes with the tags' present values when the form loads. saveOpt and loadOpt write and
 * read control states as key=value lines. isDirty keeps the save and clear buttons in step with
 * unsaved edits, and closing asks before discarding them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using dcm_lib;
using misc;

namespace dcm_conv
{
	// ==================================================
	// Form of Option 
	// ==================================================
	public partial class FormOption : Form
	{
		// ---------------------------------
		// member of class
		// ---------------------------------
		// Data's isDirty value 
		bool isDirty
		{		// ---------------------------------
				// GET
				// ---------------------------------
			get
			{
				return m_isDirty;
			}		// ---------------------------------
					// SET
					// ---------------------------------
			set
			{
				// Each assignment also enables or disables the save, save-and-exit and clear
				// buttons, so those buttons are usable only while there are unsaved edits. Because
				// the setter touches controls, it must not run before InitializeComponent has
				// created them; the constructor calls nullToVal after InitializeComponent for this
				// reason.
				m_isDirty		= value;
				btnSave.Enabled		= m_isDirty;
				btnSaveExit.Enabled	= m_isDirty;
				btnClear.Enabled	= m_isDirty;
			}
		}

		// ---------------------------------
		// Constructor of class
		// ---------------------------------
		public FormOption()
		{
			// ---------------------------------
			// Common behavior for GUI
				InitializeComponent();

			// ---------------------------------
			// initialize all values
				nullToVal();
		}	


		// ==================================================
		// set method
		// ==================================================
		// ---------------------------------
		// dicom file
		// ---------------------------------
		public dcmFile dicomFile
		{ set {m_dcmFile		= value;}}


		// ==================================================
		// member function
		// ==================================================
		// ---------------------------------
		// initial everywhere to NULL
		// ---------------------------------
		public void nullToVal()
		{
			// ----- Date -----
			typeDate		= DateType.none;
			// Every per-tag flag starts false, so a fresh dialog changes nothing until a box is
			// ticked. The values beside each flag are only the defaults shown in the controls.
			isVrPn			= false;
				isPrivate		= false;
			isUseDbFile		= false;
				strDbPath		= "";
			typeDate		= DateType.none;
			iDateShiftAll		= 0;
			iDateShiftById		= 0;
			isStDate		= false;	// 8,0020
					// The date and time defaults take the moment of the call, so each reset shows
					// the current clock in the pickers.
					dtStDate		= DateTime.Now;
			isStTime		= false;	// 8,0030
					dtStTime		= DateTime.Now;
			isSeDate		= false;	// 8,0021
					dtSeDate		= DateTime.Now;
			isSeTime		= false;	// 8,0031
					dtSeTime		= DateTime.Now;
			isAcDate		= false;	// 8,0022
					dtAcDate		= DateTime.Now;
			isAcTime		= false;	// 8,0032
					dtAcTime		= DateTime.Now;

			// ----- ID/UID -----
			isStId			= false;	// 20,0010 StId
					// Numeric identifiers default to the overwrite mode with the value 1000.
					typeStId		= IdType.overwrite;
					iStId			= 1000;
			isStUid			= false;	// 20,000D StUid
					// UID options default to create, with an empty text that loadValToForm copies
					// into the matching text box.
					typeStUid		= UidType.create;
					strStUid		= "";
			isSeNum			= false;	// 20,0011 SeNum
					typeSeNum		= IdType.overwrite;
					iSeNum			= 1000;
			isSeUid			= false;	// 20,000E SeUid
					typeSeUid		= UidType.create;
					strSeUid		= "";
			isAcNum			= false;	// 20,0012 AcNum
					typeAcNum		= IdType.overwrite;
					iAcNum			= 1000;
			isInNum			= false;	// 20,0013 InNum
					typeInNum		= IdType.overwrite;
					iInNum			= 1000;
			isInUid			= false;	// 8,0018 InUid
					typeInUid		= UidType.create;
					strInUid		= "";
			isInUidS		= false;	// 2,0003 InUidS
					// This UID is the only one whose default is same, which matches the extra
					// fourth radio button that loadValToForm and saveValFromForm handle for it.
					typeInUidS		= UidType.same;
					strInUidS		= "";
			isSeDesc		= false;	// 8,103E SeDesc
					strSeDesc		= "";

			// ----- 0x0008 -----
			isManuName		= false;	// 8,0070 ManuName
					strManuName		= "";
			isModel			= false;	// 8,1090 Model
					strModel		= "";
			isInstiName		= false;	// 8,0080 InstiName
					strInstiName		= "";
			isInstiAddr		= false;	// 8,0081 InstiAddr
					strInstiAddr		= "";
			isInstiCode		= false;	// 8,0082 InstiCode
					strInstiCode		= "";
			isDepartment		= false;	// 8,1040 Department
					strDepartment		= "";
			isPhysiName		= false;	// 8,0090 PhysiName
					strPhysiName		= "";
			isPhysiAddr		= false;	// 8,0092 PhysiAddr
					strPhysiAddr		= "";
			isPhysiTel		= false;	// 8,0094 PhysiTel
					strPhysiTel		= "";
			isPhysiId		= false;	// 8,0096 PhysiId
					strPhysiId		= "";
			isPerformName		= false;	// 8,1050 PerformName
					strPerformName		= "";
			isPerformId		= false;	// 8,1052 PerformId
					strPerformId		= "";
			isReadName		= false;	// 8,1060 ReadName
					strReadName		= "";
			isReadId		= false;	// 8,1062 ReadId
					strReadId		= "";
			isOpeName		= false;	// 8,1070 OpeName
					strOpeName		= "";
			isOpeId			= false;	// 8,1072 OpeId
					strOpeId		= "";

			// ----- 0x0010 -----
			isName			= false;	// 10,0010 Name
					strName			= "";
			isId			= false;	// 10,0020 Id
					strId			= "";
			isBirth			= false;	// 10,0030 Birth
					strBirth		= "";
			isSex			= false;	// 10,0040 Sex
					strSex			= "";
			isAge			= false;	// 10,1010 Age
					strAge			= "";
			isSize			= false;	// 10,1020 Size
					strSize			= "";
			isWeight		= false;	// 10,1030 Weight
					strWeight		= "";
			isAddr			= false;	// 10,1040 Addr
					strAddr			= "";
			// This flag has no value field; it maps to a single checkbox (chkB0010) in
			// loadValToForm and saveValFromForm.
			is0010			= false;

			// ----- 0x0012 -----
			isTrialSponserName	= false;	// 12,0010 TrialSponserName
					strTrialSponserName	= "";
			isTrialProtoId		= false;	// 12,0020 TrialProtoId
					strTrialProtoId		= ""; 
			isTrialProtoName	= false;	// 12,0021 TrialProtoName
					strTrialProtoName	= ""; 
			isTrialSiteId		= false;	// 12,0030 TrialSiteId 
					strTrialSiteId		= "";
			isTrialSiteName		= false;	// 12,0031 TrialSite Name
					strTrialSiteName	= "";
			isTrialSubjId		= false;	// 12,0040 TrialSubjId
					strTrialSubjId		= "";
			isTrialReadId		= false;	// 12,0042 TrialReadId
					strTrialReadId		= "";
			isTrialTimeId		= false;	// 12,0050 TrialTimeId
					strTrialTimeId		= "";
			isTrialTimeDesc		= false;	// 12,0051 TrialTimeDesc
					strTrialTimeDesc	= "";
			isTrialCenterName	= false;	// 12,0060
					strTrialCenterName	= "";	// 12,0060 TrialCenterName
			// As with is0010, this flag has only a checkbox and no value.
			is0012			= false;

			// ----- 0x0018 -----
			isSeName		= false;	// 18,0024 SeName
					strSeName		= "";
			// loadDcmFileToForm fills the matching current-value box from tag 0x0018,0x1030.
			isProtoName		= false;
					strProtoName		= "";

			// ----- Old Data ---
			isDirty			= false;
		}


		// ---------------------------------
		// display
		// ---------------------------------
		public void loadValToForm()
		{
			// ----- Date -----
			chkBVrPn.Checked	= isVrPn;
			// Each field goes to the control of the same base name, and saveValFromForm reads the
			// same controls back. A new option needs a line in nullToVal, here and in
			// saveValFromForm.
			chkBPrivate.Checked	= isPrivate;
			chkBUseDbFile.Checked	= isUseDbFile;
			txtBDbPath.Text		= strDbPath;
			// For none or an unknown value, only the date checkbox is cleared. The radio buttons
			// keep whatever they showed before, and saveValFromForm stores none whenever that
			// checkbox is off.
			switch( typeDate )
			{
				case DateType.shiftAll:	chkBDate.Checked	= true;
							rBtnDateAll.Checked	= true;		break;
				case DateType.shiftById:chkBDate.Checked	= true;
							rBtnDateById.Checked	= true;		break;
				case DateType.indivi:	chkBDate.Checked	= true;
							rBtnDateIndivi.Checked	= true;		break;
				case DateType.none:
				default:		chkBDate.Checked	= false;	break;
			}
			// NumericUpDown.Value throws ArgumentOutOfRangeException when the value lies outside
			// the control's Minimum..Maximum. The try block in FormOption_Load catches this, so a
			// stored value out of range stops the rest of this method.
			numDateShiftAll.Value	= (Decimal) iDateShiftAll;
			numDateShiftById.Value	= (Decimal) iDateShiftById;
			chkBStDate.Checked	= isStDate;
			// DateTimePicker.Value likewise throws for dates outside the picker's
			// MinDate..MaxDate.
			dtPkStDate.Value	= dtStDate;
			chkBStTime.Checked	= isStTime;
			dtPkStTime.Value	= dtStTime;
			chkBSeDate.Checked	= isSeDate;
			dtPkSeDate.Value	= dtSeDate;
			chkBSeTime.Checked	= isSeTime;
			dtPkSeTime.Value	= dtSeTime;
			chkBAcDate.Checked	= isAcDate;
			dtPkAcDate.Value	= dtAcDate;
			chkBAcTime.Checked	= isAcTime;
			dtPkAcTime.Value	= dtAcTime;

			// ----- ID/UID -----
			chkBStId.Checked	= isStId;
			// An unrecognised mode falls through to overwrite, which is also the fallback that
			// saveValFromForm uses when reading the radios back.
			switch( typeStId )
			{
				case IdType.add:	rBtnStIdAdd.Checked	= true;		break;
				case IdType.subtr:	rBtnStIdSubtr.Checked	= true;		break;
				case IdType.overwrite:
				default:		rBtnStIdOver.Checked	= true;		break;
			}
			numStId.Value		= (Decimal) iStId;
			chkBStUid.Checked	= isStUid;
			// For UID modes, create is both the listed default and the fallback for any unknown
			// value.
			switch( typeStUid )
			{
				case UidType.add:	rBtnStUidAdd.Checked	= true;		break;
				case UidType.replace:	rBtnStUidReplace.Checked= true;		break;
				case UidType.create:
				default:		rBtnStUidCreate.Checked	= true;		break;
			}
			txtBStUid.Text		= strStUid;
			chkBSeNum.Checked	= isSeNum;
			switch( typeSeNum )
			{
				case IdType.add:	rBtnSeNumAdd.Checked	= true;		break;
				case IdType.subtr:	rBtnSeNumSubtr.Checked	= true;		break;
				case IdType.overwrite:
				default:		rBtnSeNumOver.Checked	= true;		break;
			}
			numSeNum.Value		= (Decimal) iSeNum;
			chkBSeUid.Checked	= isSeUid;
			switch( typeSeUid )
			{
				case UidType.add:	rBtnSeUidAdd.Checked	= true;		break;
				case UidType.replace:	rBtnSeUidReplace.Checked= true;		break;
				case UidType.create:
				default:		rBtnSeUidCreate.Checked	= true;		break;
			}
			txtBSeUid.Text		= strSeUid;
			chkBAcNum.Checked	= isAcNum;
			switch( typeAcNum )
			{
				case IdType.add:	rBtnAcNumAdd.Checked	= true;		break;
				case IdType.subtr:	rBtnAcNumSubtr.Checked	= true;		break;
				case IdType.overwrite:
				default:		rBtnAcNumOver.Checked	= true;		break;
			}
			numAcNum.Value		= (Decimal) iAcNum;
			chkBInNum.Checked	= isInNum;
			switch( typeInNum )
			{
				case IdType.add:	rBtnInNumAdd.Checked	= true;		break;
				case IdType.subtr:	rBtnInNumSubtr.Checked	= true;		break;
				case IdType.overwrite:
				default:		rBtnInNumOver.Checked	= true;		break;
			}
			numInNum.Value		= (Decimal) iInNum;
			chkBInUid.Checked	= isInUid;
			switch( typeInUid )
			{
				case UidType.add:	rBtnInUidAdd.Checked	= true;		break;
				case UidType.replace:	rBtnInUidReplace.Checked= true;		break;
				case UidType.create:
				default:		rBtnInUidCreate.Checked	= true;		break;
			}
			txtBInUid.Text		= strInUid;
			chkBInUidS.Checked	= isInUidS;
			// This UID accepts four modes, and same is the fallback here, so the create case must
			// be listed explicitly.
			switch( typeInUidS )
			{
				case UidType.create:	rBtnInUidSCreate.Checked= true;		break;
				case UidType.add:	rBtnInUidSAdd.Checked	= true;		break;
				case UidType.replace:	rBtnInUidSReplace.Checked=true;		break;
				case UidType.same:
				default:		rBtnInUidSSame.Checked	= true;		break;
			}
			txtBInUidS.Text		= strInUidS;
			chkBSeDesc.Checked	= isSeDesc;
			txtBSeDesc.Text		= strSeDesc;

			// ----- 0x0008 -----
			chkBManuName.Checked	= isManuName;
			txtBManuName.Text	= strManuName;
			chkBModel.Checked	= isModel;
			txtBModel.Text		= strModel;
			chkBInstiName.Checked	= isInstiName;
			txtBInstiName.Text	= strInstiName;
			chkBInstiAddr.Checked	= isInstiAddr;
			txtBInstiAddr.Text	= strInstiAddr;
			chkBInstiCode.Checked	= isInstiCode;
			txtBInstiCode.Text	= strInstiCode;
			chkBDepartment.Checked	= isDepartment;
			txtBDepartment.Text	= strDepartment;
			chkBPhysiName.Checked	= isPhysiName;
			txtBPhysiName.Text	= strPhysiName;
			chkBPhysiAddr.Checked	= isPhysiAddr;
			txtBPhysiAddr.Text	= strPhysiAddr;
			chkBPhysiTel.Checked	= isPhysiTel;
			txtBPhysiTel.Text	= strPhysiTel;
			chkBPhysiId.Checked	= isPhysiId;
			txtBPhysiId.Text	= strPhysiId;
			chkBPerformName.Checked	= isPerformName;
			txtBPerformName.Text	= strPerformName;
			chkBPerformId.Checked	= isPerformId;
			txtBPerformId.Text	= strPerformId;
			chkBReadName.Checked	= isReadName;
			txtBReadName.Text	= strReadName;
			chkBReadId.Checked	= isReadId;
			txtBReadId.Text		= strReadId;
			chkBOpeName.Checked	= isOpeName;
			txtBOpeName.Text	= strOpeName;
			chkBOpeId.Checked	= isOpeId;
			txtBOpeId.Text		= strOpeId;

			// ----- 0x0010 -----
			chkBName.Checked	= isName;
			txtBName.Text		= strName;
			chkBId.Checked		= isId;
			txtBId.Text		= strId;
			chkBBirth.Checked	= isBirth;
			txtBBirth.Text		= strBirth;
			chkBSex.Checked		= isSex;
			txtBSex.Text		= strSex;
			chkBAge.Checked		= isAge;
			txtBAge.Text		= strAge;
			chkBSize.Checked	= isSize;
			txtBSize.Text		= strSize;
			chkBWeight.Checked	= isWeight;
			txtBWeight.Text		= strWeight;
			chkBAddr.Checked	= isAddr;
			txtBAddr.Text		= strAddr;
			// This line and chkB0012 below map group-wide flags that have no text value.
			chkB0010.Checked	= is0010;

			// ----- 0x0012 -----
			chkBTrialSponserName.Checked= isTrialSponserName;
			txtBTrialSponserName.Text = strTrialSponserName;
			chkBTrialProtoId.Checked= isTrialProtoId ;
			txtBTrialProtoId.Text	= strTrialProtoId;
			chkBTrialProtoName.Checked= isTrialProtoName ;
			txtBTrialProtoName.Text = strTrialProtoName;
			chkBTrialSiteId.Checked	= isTrialSiteId;
			txtBTrialSiteId.Text	= strTrialSiteId;
			chkBTrialSiteName.Checked= isTrialSiteName;
			txtBTrialSiteName.Text	= strTrialSiteName;
			chkBTrialSubjId.Checked	= isTrialSubjId;
			txtBTrialSubjId.Text	= strTrialSubjId;
			chkBTrialReadId.Checked	= isTrialReadId;
			txtBTrialReadId.Text	= strTrialReadId;
			chkBTrialTimeId.Checked	= isTrialTimeId;
			txtBTrialTimeId.Text	= strTrialTimeId;
			chkBTrialTimeDesc.Checked= isTrialTimeDesc;
			txtBTrialTimeDesc.Text	= strTrialTimeDesc;
			chkBTrialCenterName.Checked= isTrialCenterName;
			txtBTrialCenterName.Text= strTrialCenterName;
			chkB0012.Checked	= is0012;

			// ----- 0x0018 -----
			chkBSeName.Checked	= isSeName;
			txtBSeName.Text		= strSeName;
			chkBProtoName.Checked	= isProtoName;
			// Once every control holds the stored values, the flag is cleared so the buttons start
			// disabled.
			txtBProtoName.Text	= strProtoName;

			// ----- Old Data ---
			isDirty			= false;
		}

		// ---------------------------------
		// save 
		// ---------------------------------
		public void saveValFromForm()
		{
			// ----- Date -----
			isVrPn			= chkBVrPn.Checked;
			isPrivate		= chkBPrivate.Checked;
			isUseDbFile		= chkBUseDbFile.Checked;
			strDbPath		= txtBDbPath.Text;
			// When the date box is ticked but none of the three radios is checked, typeDate keeps
			// its previous value rather than falling back to none.
			if( chkBDate.Checked )
			{
				if( rBtnDateAll.Checked )	typeDate	= DateType.shiftAll;
				else if( rBtnDateById.Checked)	typeDate	= DateType.shiftById;
				else if( rBtnDateIndivi.Checked)typeDate	= DateType.indivi;
			}else{
				typeDate	= DateType.none;
			}
			// Casting a Decimal to Int32 drops the fractional part toward zero (2.7 gives 2, -2.7
			// gives -2) and throws OverflowException outside the Int32 range.
			iDateShiftAll			= (Int32) numDateShiftAll.Value;
			iDateShiftById			= (Int32) numDateShiftById.Value;
			isStDate		= chkBStDate.Checked;
			dtStDate		= dtPkStDate.Value;
			isStTime		= chkBStTime.Checked;
			dtStTime		= dtPkStTime.Value;
			isSeDate		= chkBSeDate.Checked;
			dtSeDate		= dtPkSeDate.Value;
			isSeTime		= chkBSeTime.Checked;
			dtSeTime		= dtPkSeTime.Value;
			isAcDate		= chkBAcDate.Checked;
			dtAcDate		= dtPkAcDate.Value;
			isAcTime		= chkBAcTime.Checked;
			dtAcTime		= dtPkAcTime.Value;

			// ----- StudyID -----
			isStId			= chkBStId.Checked;
			// The radios are tested in order, add before subtract, and anything else is stored as
			// overwrite. This mirrors the default used in loadValToForm, so a round trip keeps the
			// mode.
			if( rBtnStIdAdd.Checked )	typeStId	= IdType.add;
			else if( rBtnStIdSubtr.Checked)	typeStId	= IdType.subtr;
			else 				typeStId	= IdType.overwrite;
			iStId			= (Int32) numStId.Value;

			// ----- StudyUID -----
			isStUid			= chkBStUid.Checked;
			// Add is tested before replace; with neither checked, the mode becomes create.
			if( rBtnStUidAdd.Checked )	typeStUid	= UidType.add;
			else if( rBtnStUidReplace.Checked)typeStUid	= UidType.replace;
			else				typeStUid	= UidType.create;
			strStUid		= txtBStUid.Text;

			// ----- SeriesId -----
			isSeNum			= chkBSeNum.Checked;
			if( rBtnSeNumAdd.Checked )	typeSeNum	= IdType.add;
			else if( rBtnSeNumSubtr.Checked)typeSeNum	= IdType.subtr;
			else				typeSeNum	= IdType.overwrite;
			iSeNum			= (Int32) numSeNum.Value;

			// ----- SeriesUID -----
			isSeUid			= chkBSeUid.Checked;
			if( rBtnSeUidAdd.Checked )	typeSeUid	= UidType.add;
			else if( rBtnSeUidReplace.Checked)typeSeUid	= UidType.replace;
			else				typeSeUid	= UidType.create;
			strSeUid		= txtBSeUid.Text;

			// ----- AccessionNo -----
			isAcNum			= chkBAcNum.Checked;
			if( rBtnAcNumAdd.Checked )	typeAcNum	= IdType.add;
			else if( rBtnAcNumSubtr.Checked)typeAcNum	= IdType.subtr;
			else				typeAcNum	= IdType.overwrite;
			iAcNum			= (Int32) numAcNum.Value;

			// ----- InstaceNo -----
			isInNum			= chkBInNum.Checked;
			if( rBtnInNumAdd.Checked )	typeInNum	= IdType.add;
			else if( rBtnInNumSubtr.Checked)typeInNum	= IdType.subtr;
			else				typeInNum	= IdType.overwrite;
			iInNum			= (Int32) numInNum.Value;

			// ----- InstaceUID -----
			isInUid			= chkBInUid.Checked;
			if( rBtnInUidAdd.Checked )	typeInUid	= UidType.add;
			else if( rBtnInUidReplace.Checked)typeInUid	= UidType.replace;
			else				typeInUid	= UidType.create;
			strInUid		= txtBInUid.Text;

			// ----- InstaceUID(SOP) -----
			isInUidS		= chkBInUidS.Checked;
			// Unlike the other UIDs, create must be tested explicitly here, because same is the
			// fallback.
			if( rBtnInUidSAdd.Checked )	typeInUidS	= UidType.add;
			else if( rBtnInUidSReplace.Checked)typeInUidS	= UidType.replace;
			else if( rBtnInUidSCreate.Checked)typeInUidS	= UidType.create;
			else				typeInUidS	= UidType.same;
			strInUidS		= txtBInUidS.Text;

			// ----- SeriesDescription -----
			isSeDesc		= chkBSeDesc.Checked;
			strSeDesc		= txtBSeDesc.Text;

			// ----- 0x008 -----
			isManuName		= chkBManuName.Checked;
			strManuName		= txtBManuName.Text;
			isModel			= chkBModel.Checked;
			strModel		= txtBModel.Text;
			isInstiName		= chkBInstiName.Checked;
			strInstiName		= txtBInstiName.Text;
			isInstiAddr		= chkBInstiAddr.Checked;
			strInstiAddr		= txtBInstiAddr.Text;
			isInstiCode		= chkBInstiCode.Checked;
			strInstiCode		= txtBInstiCode.Text;
			isDepartment		= chkBDepartment.Checked;
			strDepartment		= txtBDepartment.Text;
			isPhysiName		= chkBPhysiName.Checked;
			strPhysiName		= txtBPhysiName.Text;
			isPhysiAddr		= chkBPhysiAddr.Checked;
			strPhysiAddr		= txtBPhysiAddr.Text;
			isPhysiTel		= chkBPhysiTel.Checked;
			strPhysiTel		= txtBPhysiTel.Text;
			isPhysiId		= chkBPhysiId.Checked;
			strPhysiId		= txtBPhysiId.Text;
			isPerformName		= chkBPerformName.Checked;
			strPerformName		= txtBPerformName.Text;
			isPerformId		= chkBPerformId.Checked;
			strPerformId		= txtBPerformId.Text;
			isReadName		= chkBReadName.Checked;
			strReadName		= txtBReadName.Text;
			isReadId		= chkBReadId.Checked;
			strReadId		= txtBReadId.Text;
			isOpeName		= chkBOpeName.Checked;
			strOpeName		= txtBOpeName.Text;
			isOpeId			= chkBOpeId.Checked;
			strOpeId		= txtBOpeId.Text;

			// ----- 0x0010 -----
			isName			= chkBName.Checked;
			strName			= txtBName.Text;
			isId			= chkBId.Checked;
			strId			= txtBId.Text;
			isBirth			= chkBBirth.Checked;
			strBirth		= txtBBirth.Text;
			isSex			= chkBSex.Checked;
			strSex			= txtBSex.Text;
			isAge			= chkBAge.Checked;
			strAge			= txtBAge.Text;
			isSize			= chkBSize.Checked;
			strSize			= txtBSize.Text;
			isWeight		= chkBWeight.Checked;
			strWeight		= txtBWeight.Text;
			isAddr			= chkBAddr.Checked;
			strAddr			= txtBAddr.Text;
			is0010			= chkB0010.Checked;

			// ----- 0x0012 -----
			isTrialSponserName	= chkBTrialSponserName.Checked;
			strTrialSponserName	= txtBTrialSponserName.Text; 
			isTrialProtoId		= chkBTrialProtoId.Checked; 
			strTrialProtoId		= txtBTrialProtoId.Text;
			isTrialProtoName	= chkBTrialProtoName.Checked; 
			strTrialProtoName	= txtBTrialProtoName.Text;
			isTrialSiteId		= chkBTrialSiteId.Checked;
			strTrialSiteId		= txtBTrialSiteId.Text;
			isTrialSiteName		= chkBTrialSiteName.Checked; 
			strTrialSiteName	= txtBTrialSiteName.Text;
			isTrialSubjId		= chkBTrialSubjId.Checked;
			strTrialSubjId		= txtBTrialSubjId.Text;
			isTrialReadId		= chkBTrialReadId.Checked;
			strTrialReadId		= txtBTrialReadId.Text;
			isTrialTimeId		= chkBTrialTimeId.Checked;
			strTrialTimeId		= txtBTrialTimeId.Text;
			isTrialTimeDesc		= chkBTrialTimeDesc.Checked;
			strTrialTimeDesc	= txtBTrialTimeDesc.Text;
			isTrialCenterName	= chkBTrialCenterName.Checked;
			strTrialCenterName	= txtBTrialCenterName.Text;
			is0012			= chkB0012.Checked;

			// ----- 0x0018 -----
			isSeName		= chkBSeName.Checked;
			strSeName		= txtBSeName.Text;
			isProtoName		= chkBProtoName.Checked;
			// The form's values are now stored in the fields, so the buttons are disabled until
			// the next edit.
			strProtoName		= txtBProtoName.Text;

			// ----- Save ---
			isDirty			= false;
		}

		// ---------------------------------
		// display from dicom File 
		// ---------------------------------
		private void loadDcmFileToForm()
		{
			// Without a file, the current-value boxes keep whatever they already contain.
			if( m_dcmFile == null ){	return;		}

			// ----- StudyDate, Time -----
			txtBStDateCur.Text	=     m_dcmFile.getDtOfTag(0x0008, 0x0020, dcmFile.DateTimeType.date).ToLongDateString();
			txtBStTimeCur.Text	=     m_dcmFile.getDtOfTag(0x0008, 0x0030, dcmFile.DateTimeType.time).ToLongTimeString();

			txtBSeDateCur.Text	=     m_dcmFile.getDtOfTag(0x0008, 0x0021, dcmFile.DateTimeType.date).ToLongDateString();
			txtBSeTimeCur.Text	=     m_dcmFile.getDtOfTag(0x0008, 0x0031, dcmFile.DateTimeType.time).ToLongTimeString();

			txtBAcDateCur.Text	=     m_dcmFile.getDtOfTag(0x0008, 0x0022, dcmFile.DateTimeType.date).ToLongDateString();
			txtBAcTimeCur.Text	=     m_dcmFile.getDtOfTag(0x0008, 0x0032, dcmFile.DateTimeType.time).ToLongTimeString();

			// ----- 0x0020 -----
			txtBStIdCur.Text	=     m_dcmFile.getStrDataOfTag(0x0020, 0x0010);
			txtBStUidCur.Text	=     m_dcmFile.getStrDataOfTag(0x0020, 0x000d);
			txtBSeNumCur.Text	=     m_dcmFile.getStrDataOfTag(0x0020, 0x0011);
			txtBSeUidCur.Text	=     m_dcmFile.getStrDataOfTag(0x0020, 0x000e);
			txtBAcNumCur.Text	=     m_dcmFile.getStrDataOfTag(0x0020, 0x0012);
			txtBInNumCur.Text	=     m_dcmFile.getStrDataOfTag(0x0020, 0x0013);

			// The instance UID comes from 0x0008,0x0018, while the SOP variant comes from
			// 0x0002,0x0003 in the DICOM file meta group.
			txtBInUidCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x0018);
			txtBInUidSCur.Text	=     m_dcmFile.getStrDataOfTag(0x0002, 0x0003);
			txtBSeDescCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x103e);

			// ----- 0x0008 -----
			txtBManuNameCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x0070);
			txtBModelCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x1090);
			txtBInstiNameCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x0080);
			txtBInstiAddrCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x0081);
			txtBInstiCodeCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x0082);
			txtBDepartmentCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x1040);
			txtBPhysiNameCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x0090);
			txtBPhysiAddrCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x0092);
			txtBPhysiTelCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x0094);
			txtBPhysiIdCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x0096);
			txtBPerformNameCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x1050);
			txtBPerformIdCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x1052);
			txtBReadNameCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x1060);
			txtBReadIdCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x1062);
			txtBOpeNameCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x1070);
			txtBOpeIdCur.Text	=     m_dcmFile.getStrDataOfTag(0x0008, 0x1072);		

			// ----- 0x0010 -----
			txtBNameCur.Text	=     m_dcmFile.getStrDataOfTag(0x0010, 0x0010);
			txtBIdCur.Text		=     m_dcmFile.getStrDataOfTag(0x0010, 0x0020);
			txtBBirthCur.Text	=     m_dcmFile.getStrDataOfTag(0x0010, 0x0030);
			txtBSexCur.Text		=     m_dcmFile.getStrDataOfTag(0x0010, 0x0040);
			txtBAgeCur.Text		=     m_dcmFile.getStrDataOfTag(0x0010, 0x1010);
			txtBSizeCur.Text	=     m_dcmFile.getStrDataOfTag(0x0010, 0x1020);
			txtBWeightCur.Text	=     m_dcmFile.getStrDataOfTag(0x0010, 0x1030);
			txtBAddrCur.Text	=     m_dcmFile.getStrDataOfTag(0x0010, 0x1040);

			// ----- 0x0012 -----
			txtBTrialSponserNameCur.Text=  m_dcmFile.getStrDataOfTag(0x0012, 0x0010);
			txtBTrialProtoIdCur.Text=     m_dcmFile.getStrDataOfTag(0x0012, 0x0020);
			txtBTrialProtoNameCur.Text=   m_dcmFile.getStrDataOfTag(0x0012, 0x0021);
			txtBTrialSiteIdCur.Text	=     m_dcmFile.getStrDataOfTag(0x0012, 0x0030);
			txtBTrialSiteNameCur.Text=    m_dcmFile.getStrDataOfTag(0x0012, 0x0031);
			txtBTrialSubjIdCur.Text	=     m_dcmFile.getStrDataOfTag(0x0012, 0x0040);
			txtBTrialReadIdCur.Text	=     m_dcmFile.getStrDataOfTag(0x0012, 0x0042);
			txtBTrialTimeIdCur.Text	=     m_dcmFile.getStrDataOfTag(0x0012, 0x0050);
			txtBTrialTimeDescCur.Text=    m_dcmFile.getStrDataOfTag(0x0012, 0x0051);
			txtBTrialCenterNameCur.Text=  m_dcmFile.getStrDataOfTag(0x0012, 0x0060);

			// ----- 0x0018 -----
			txtBSeNameCur.Text	=     m_dcmFile.getStrDataOfTag(0x0018, 0x0024);
			// The protocol name is read from 0x0018,0x1030, the tag used for the field whose reset
			// in nullToVal carries no tag note.
			txtBProtoNameCur.Text	=     m_dcmFile.getStrDataOfTag(0x0018, 0x1030);
		}


		// =====================================
		// Conversion Option (opt.txt)
		// =====================================
		// ---------------------------------
		// save
		// ---------------------------------
		public void saveOpt(StreamWriter swArg)
		{
			// -----
			swArg.WriteLine("### Conv Opt TAB Common    ###");
			// Every control directly on the common tab is written. Control.Controls lists only
			// direct children, so how nested controls are written depends on EncDec.saveCtrlToFs.
			foreach(Control cTemp in tabPCommon.Controls){
				EncDec.saveCtrlToFs(cTemp, swArg);
			}
			// Each section header starts with '#', which is what lets loadOpt skip these lines
			// when reading the file back.
			swArg.WriteLine("### Conv Opt TAB Date/Time ###");		
			foreach(Control cTemp in tabPDt.Controls){
				// Controls whose names end in "Cur" show values of the open file rather than
				// options, so they are left out of the saved options.
				if( !cTemp.Name.EndsWith("Cur") ){
					EncDec.saveCtrlToFs(cTemp, swArg);
				}
			}
			swArg.WriteLine("### Conv Opt TAB ID/UID    ###");
			foreach(Control cTemp in tabPUid.Controls){
				if( !cTemp.Name.EndsWith("Cur") ){
					EncDec.saveCtrlToFs(cTemp, swArg);
				}
			}
			swArg.WriteLine("### Conv Opt TAB 0x0008    ###");
			foreach(Control cTemp in tabP0008.Controls){
				if( !cTemp.Name.EndsWith("Cur") ){
					EncDec.saveCtrlToFs(cTemp, swArg);
				}
			}
			swArg.WriteLine("### Conv Opt TAB 0x0010    ###");
			foreach(Control cTemp in tabP0010.Controls){
				if( !cTemp.Name.EndsWith("Cur") ){
					EncDec.saveCtrlToFs(cTemp, swArg);
				}
			}
			swArg.WriteLine("### Conv Opt TAB 0x0012    ###");
			foreach(Control cTemp in tabP0012.Controls){
				if( !cTemp.Name.EndsWith("Cur") ){
					EncDec.saveCtrlToFs(cTemp, swArg);
				}
			}
			swArg.WriteLine("### Conv Opt TAB 0x0018    ###");
			foreach(Control cTemp in tabP0018.Controls){
				if( !cTemp.Name.EndsWith("Cur") ){
					EncDec.saveCtrlToFs(cTemp, swArg);
				}
			}
		}

		// ---------------------------------
		// load
		// ---------------------------------
		public string loadOpt(StreamReader srArg)
		{
				// A null reader is rejected before any line is read.
				if( srArg == null ){ throw new ArgumentNullException("srArg");}

				// Stays null when every line loads without error, so callers can test the result
				// for null to detect success.
				string		sRet	= null;
				char[]		caSep	= {'='};

				string		sAll;
				// Lines are read until ReadLine returns null at the end of the stream. Earlier
				// lines have already changed their controls when a later one fails.
				while((sAll = srArg.ReadLine()) != null ){
					// Skips the '#' section headers that saveOpt writes.
					if( !sAll.StartsWith("#") ){
						// Splitting into at most two parts keeps any later '=' in the value;
						// "txtBName=A=B" gives the key "txtBName" and the value "A=B".
						string[] saTemp	= sAll.Split(caSep,2);
						// A line without any '=' yields one part and is ignored without an error.
						if( saTemp.Length >= 2  ){
							// ----- vlaue -----
							string	sKey		= saTemp[0];
							string	sVal		= saTemp[1];

							// ----- Update dlg -----
							string	sError		= EncDec.loadCtrlFromStr(this, sKey, sVal);
							// Error texts are joined as returned, with no separator added here, so
							// any line break between messages must come from
							// EncDec.loadCtrlFromStr.
							if( sError != null ){
								if( sRet == null ){	sRet	= sError;	}
								else				{	sRet	+= sError;	}
							}
						}
					}
				}

			// Returns null when nothing failed, otherwise the joined error texts.
			return sRet;
		}


		// =================================
		// event function
		// =================================
		// ---------------------------------
		// Load Data
		// ---------------------------------
		private void FormOption_Load(object sender, EventArgs e)
		{
			// The stored options go into the controls first, then the current file values are
			// shown. If the first call throws, the second does not run.
			try{
					loadValToForm();
					loadDcmFileToForm();
			}catch( Exception exc ){
				// Errors are reported in a message box instead of being thrown, so the form still
				// opens with whatever was filled in before the failure.
				FormMain.errMsgBox(this, exc);
			}
		}

		// ---------------------------------
		// Closing Dialog
		//   if there are unsaved changes, ask whether to discard them
		// ---------------------------------
		private void FormOption_FormClosing(object sender, FormClosingEventArgs e)
		{
			try{
				// With no unsaved edits, the form closes without asking.
				if( !isDirty ){	return;	}

				// The warning offers OK to discard the edits and close, or Cancel to keep the form
				// open.
				DialogResult	iRet	= MessageBox.Show(this,
						FormOption_str.FormOption_FormClosing_discard,
						FormMain_str._CONV_NAME,
						MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				// Clearing the flag here also disables the save buttons, and the close then goes
				// ahead.
				if( iRet == DialogResult.OK){
					isDirty			= false;
				}else{
					// Setting Cancel stops the form from closing, so the unsaved edits stay in the
					// controls.
					e.Cancel		= true;
				}
			}catch( Exception exc ){
				// If anything here throws, the error is shown and Cancel keeps its current value,
				// so the form still closes.
				FormMain.errMsgBox(this, exc);
			}
		}

	}

}
