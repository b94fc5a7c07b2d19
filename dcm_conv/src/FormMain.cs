/*
 * Converts one input file in a batch run. It loads the file into a fresh dcmFile and builds the
 * output path and extension from the form's controls. A non-DICOM file is then skipped or copied
 * as is; a DICOM file goes through date and location filters, pixel edits and tag rewrites before
 * it is saved as DICOM or one frame is exported as a bitmap. Options come from checkboxes, combo
 * boxes and m_FrmOpt, while m_dicStrNewUidByOldUid and m_iNumSerial keep UID mappings across calls
 * so that files sharing an original UID get the same new one. The result is true to abort the run
 * and false otherwise, including for skipped files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.IO;

using dcm_lib;
using misc;
using path_scr;



namespace dcm_conv
{
    /// <summary>
    /// メインフォームクラス。
    /// </summary>
    public partial class FormMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// 代表のDCMファイルの複製画像変換
        /// </summary>
        /// <param name="strIPathArg">入力ファイルパス</param>
        /// <param name="strRdirArg">出力相対フォルダ</param>
        /// <param name="strFileArg">出力ファイル名</param>
        /// <param name="strExtArg">拡張子</param>
        /// <param name="swArg">ログ出力先</param>
        /// <param name="isGuiArg">GUI表示の有無</param>
        /// <returns>true:Abort false:正常</returns>
        private bool convCopyDcm(String strIPathArg, String strRdirArg, String strFileArg, String strExtArg, StreamWriter swArg, Boolean isGuiArg)
        {
            // Holds the detail text that writePlToImgNo and calcBmpFromPlane report through an out
            // parameter, alongside dcmIn.strError.
            String strError = null;
            // The four path parts must be non-null. swArg may be null, in which case each log
            // write below is skipped. isGuiArg decides whether failures are also shown in a
            // dialog.
            if (null == strIPathArg) throw new System.ArgumentNullException("strIPathArg");
            if (null == strRdirArg) throw new System.ArgumentNullException("strRdirArg");
            if (null == strFileArg) throw new System.ArgumentNullException("strFileArg");
            if (null == strExtArg) throw new System.ArgumentNullException("strExtArg");

            // 変換後ごとに作り直さないと問題が発生する
            dcmFile dcmIn = new dcmFile();
            // setDcmParams prepares the fresh dcmFile from the form's settings before anything is
            // loaded. A true result counts as failure and aborts the whole run before the input is
            // read.
            if (setDcmParams(dcmIn))
            {
                if (null != swArg)
                {
                    // The log is flushed at once so the error line is on disk even though the run
                    // stops here.
                    swArg.WriteLine("{0}\t{1}", strIPathArg, "Program Error");
                    swArg.WriteLine("# Aborted");
                    swArg.Flush();
                }
                return true;
            }

            // loadFile returns true when the input could not be taken as DICOM, and that flag
            // later chooses between copying and converting. The output path is built either way,
            // so a non-DICOM copy lands where a conversion would have.
            bool isNoDcm = dcmIn.loadFile(strIPathArg);

            String strOPath = "";
            // A path script is used only when the path option is on and a command list has been
            // loaded. calcPath receives the loaded dcmFile, so the script can build the name from
            // tag values.
            if (chkBPath.Checked && null != m_lstCmd)
            {
                strOPath = PathCmd.calcPath(m_lstCmd, m_strODir, strRdirArg, strFileArg, strExtArg, dcmIn);
            }
            // An empty script result, or no script, falls back to output folder, relative folder
            // and file name. For example, m_strODir "C:\out", strRdirArg "s1" and strFileArg "a"
            // give "C:\out\s1\a", and an empty relative folder adds no extra separator.
            if ("" == strOPath)
            {
                strOPath = m_strODir;
                if (0 < strRdirArg.Length) strOPath += "\\" + strRdirArg;
                strOPath += "\\" + strFileArg;
            }

            // 絶対パスに拡張子を加える
            String strOExt = strExtArg;
            // The extension follows the image format combo index and must stay in step with the
            // ImageFormat switch further down. When no index from 0 to 9 is selected, strOExt
            // keeps the caller's extension.
            if (chkBToImg.Checked)
            {
                switch (cmBConvImg.SelectedIndex)
                {
                    case 0:
                        strOExt = ".bmp";
                        break;
                    case 1:
                        strOExt = ".jpg";
                        break;
                    case 2:
                        strOExt = ".png";
                        break;
                    case 3:
                        strOExt = ".tif";
                        break;
                    case 4:
                        strOExt = ".bmp";
                        break;
                    case 5:
                        strOExt = ".gif";
                        break;
                    case 6:
                        strOExt = ".exf";
                        break;
                    case 7:
                        strOExt = ".wmf";
                        break;
                    case 8:
                        strOExt = ".emf";
                        break;
                    case 9:
                        strOExt = ".ico";
                        break;
                }
            }
            else
                strOExt = ".dcm";
            // The extension is appended only when the option is on and the path does not already
            // end with it. For example, "C:\out\s1\a" becomes "C:\out\s1\a.dcm", while a script
            // result ending in ".dcm" is left alone. EndsWith is case-sensitive here, so "A.DCM"
            // still gets ".dcm" added.
            if (chkBExt.Checked && 0 < strOExt.Length && !strOPath.EndsWith(strOExt)) strOPath += strOExt;

            // フォルダ名を取得
            String strODirP = MyPath.strPathDirFromFile(strOPath);

            // Non-DICOM input never reaches the filters or edits below. It is either skipped
            // without a log line or copied byte for byte.
            if (isNoDcm)
            {
                // Leaving non-DICOM files out is a quiet skip, not an abort, so the caller carries
                // on with the next file.
                if (!chkBCpNonDicom.Checked)
                {
                    return false;
                }

                try
                {
                    // The target folder is created on demand, and File.Copy is told to overwrite,
                    // so an existing file at the output path is replaced without a prompt.
                    if (!Directory.Exists(strODirP)) Directory.CreateDirectory(strODirP);
                    File.Copy(strIPathArg, strOPath, true);
                    if (null != swArg)
                    {
                        swArg.WriteLine("{0}\t{1}\t{2}", strIPathArg, "NonDICOM", "Copied as " + strOPath);
                    }
                }
                catch (Exception exc)
                {
                    if (null != swArg)
                    {
                        swArg.WriteLine("{0}\t{1}\t{2}\t{3}", strIPathArg, "NonDICOM", "Copy Failed", exc.Message);
                        swArg.Flush();
                    }
                    // Without a GUI a failed copy ends the run. With one, the user answers Yes to
                    // continue with the next file or No to abort, and the choice is written to the
                    // log as "# Continued" or "# Aborted".
                    if (!isGuiArg) { return true; }
                    if (DialogResult.Yes != MessageBox.Show(this,
                        FormMain_str.convCopyDcm_NoDcmCopyError +
                        "\n" + String.Format(FormMain_str._FILE1, strIPathArg) +
                        "\n" + String.Format(FormMain_str._FILE2, strOPath) +
                        "\n" + String.Format(FormMain_str._EX_MSG, exc.Message) +
                        "\n" + exc.StackTrace,
                        FormMain_str._CONV_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                    {
                        if (null != swArg)
                        {
                            swArg.WriteLine("# Aborted");
                            swArg.Flush();
                        }

                        return true;
                    }
                    else
                    {
                        if (null != swArg)
                        {
                            swArg.WriteLine("# Continued");
                            swArg.Flush();
                        }
                    }
                }

                // Reached after a successful copy or after the user chose to continue, so the run
                // goes on.
                return false;
            }

            // The date filter reads the first eight characters of Study Date (0008,0020) as an
            // integer of the form yyyymmdd, so it can be compared numerically with m_iDateStart
            // and m_iDateEnd.
            if (chkBDate.Checked)
            {
                String strD = dcmIn.getStrDataOfTag(0x0008, 0x0020).Trim();
                int iD;
                // A value shorter than eight characters makes Substring throw, and a non-numeric
                // one makes Convert throw. Either case is logged as an exam date error and aborts
                // the whole run rather than skipping the file.
                try
                {
                    strD = strD.Substring(0, 8);
                    iD = Convert.ToInt32(strD);
                }
                catch (Exception exc)
                {
                    if (null != swArg)
                    {
                        swArg.WriteLine("{0}\t{1}\tDATA:{2}", strIPathArg, "Exam Date Error.", strD);
                        swArg.WriteLine("# Aborted");
                        swArg.Flush();
                    }
                    // In batch mode without a GUI, only the log records the bad date value.
                    if (isGuiArg)
                    {
                        MessageBox.Show(this,
                            FormMain_str.convCopyDcm_DateError +
                            "\n" + String.Format(FormMain_str._FILE, strIPathArg) +
                            "\n" + String.Format(FormMain_str._EX_MSG, exc.Message) +
                            "\n" + exc.StackTrace,
                            FormMain_str._CONV_NAME);
                    }

                    return true;
                }

                // The file is skipped when being inside the inclusive range equals the out option.
                // With the option off, only dates inside the range are converted; with it on, only
                // dates outside. For example, range 20200101 to 20201231 with date 20210305 and
                // the option off gives false == false, so the file is skipped with no log line.
                if ((m_iDateStart <= iD && iD <= m_iDateEnd) == chkBDateOut.Checked)
                {
                    return false;
                }
            }

            // The slice location filter uses the same inside-equals-out rule on dcmIn.dSliceLoc,
            // with inclusive bounds m_dLocStart and m_dLocEnd.
            if (chkBLoc.Checked)
            {
                Double dLoc = dcmIn.dSliceLoc;
                if ((m_dLocStart <= dLoc && dLoc <= m_dLocEnd) == chkBLocOut.Checked)
                {
                    return false;
                }
            }

            // Everything in this block edits the DICOM data set and runs only for DICOM output.
            // Image export skips it and uses only the pixel frame further down, so tag options
            // have no effect on exported bitmaps.
            if (!chkBToImg.Checked)
            {
                // Either option decodes every frame, runs each through procPl and writes the whole
                // set back in the chosen transfer format. Otherwise only the selected frame is
                // edited, and only when an edit is requested.
                if (chkBImgAll.Checked || chkBConvFmtDcm.Checked)
                {
                    // All frames are read and processed before setEndian and setExIm touch dcmIn.
                    // They are written back only afterwards, by writeAplToImgAll.
                    plane[] tbplArr = new plane[dcmIn.iFrameCount];
                    // A combo index outside FmtDcm.arW, including -1 for no selection, falls back
                    // to FmtDcm.imLit.
                    FmtDcm fmtOut = (0 <= cmBFmtDcm.SelectedIndex && cmBFmtDcm.SelectedIndex < FmtDcm.arW.Length) ? FmtDcm.arW[cmBFmtDcm.SelectedIndex] : FmtDcm.imLit;
                    for (int i = 0; i < dcmIn.iFrameCount; ++i)
                    {
                        plane pl = dcmIn.plImgNo(i);
                        // A frame that cannot be read aborts the run. In GUI mode the file name
                        // and dcmIn.strError are shown.
                        if (null == pl)
                        {
                            if (!isGuiArg) { return true; }
                            MessageBox.Show(this,
                                FormMain_str.convCopyDcm_SrcReadFailed +
                                "\n" + String.Format(FormMain_str._FILE, strIPathArg) +
                                "\n" + dcmIn.strError,
                                FormMain_str._CONV_NAME);
                            return true;
                        }

                        // procPl applies the form's plane edits to each frame on its own, and the
                        // results keep frame order so they line up with the frame slots when
                        // written back.
                        tbplArr[i] = procPl(pl);
                    }

                    // setEndian switches dcmIn to the byte order the target format asks for. As
                    // with the other dcmFile calls in this method, true signals failure.
                    if (dcmIn.setEndian(fmtOut.isBig))
                    {
                        if (null != swArg)
                        {
                            swArg.WriteLine("{0}\t{1}", strIPathArg, "Invert Endean Error");
                            swArg.WriteLine("# Aborted");
                            swArg.Flush();
                        }

                        if (!isGuiArg) { return true; }
                        MessageBox.Show(this,
                            FormMain_str.convCopyDcm_invEndianFailed +
                            "\n" + String.Format(FormMain_str._FILE, strIPathArg) +
                            "\n" + dcmIn.strError,
                            FormMain_str._CONV_NAME);
                        return true;
                    }

                    // exBig and exLit force explicit form, imLit forces implicit form, and any
                    // other format leaves the form to writeAplToImgAll, which sets the target's.
                    if (FmtDcm.exBig == fmtOut || FmtDcm.exLit == fmtOut)
                    {
                        // setExIm(true) asks for explicit VR encoding for both explicit targets. A
                        // failure is logged under the same text as an endian failure.
                        if (dcmIn.setExIm(true))
                        {
                            if (null != swArg)
                            {
                                swArg.WriteLine("{0}\t{1}", strIPathArg, "Invert Endean Error");
                                swArg.WriteLine("# Aborted");
                                swArg.Flush();
                            }

                            if (!isGuiArg) { return true; }
                            MessageBox.Show(this,
                                FormMain_str.convCopyDcm_invEndianFailed +
                                "\n" + String.Format(FormMain_str._FILE, strIPathArg) +
                                "\n" + dcmIn.strError,
                                FormMain_str._CONV_NAME);
                            return true;
                        }
                    }
                    else if (FmtDcm.imLit == fmtOut)
                    {
                        // setExIm(false) asks for implicit VR encoding for the implicit
                        // little-endian target.
                        if (dcmIn.setExIm(false))
                        {
                            if (null != swArg)
                            {
                                swArg.WriteLine("{0}\t{1}", strIPathArg, "Invert Endean Error");
                                swArg.WriteLine("# Aborted");
                                swArg.Flush();
                            }

                            if (!isGuiArg) { return true; }
                            MessageBox.Show(this,
                                FormMain_str.convCopyDcm_invEndianFailed +
                                "\n" + String.Format(FormMain_str._FILE, strIPathArg) +
                                "\n" + dcmIn.strError,
                                FormMain_str._CONV_NAME);
                            return true;
                        }
                    }

                    // The pixel type of the first processed frame is passed for the whole set, so
                    // every frame is expected to come out of procPl with that same type.
                    if (dcmIn.writeAplToImgAll(tbplArr, tbplArr[0].typData, fmtOut))
                    {
                        if (null != swArg)
                        {
                            swArg.WriteLine("{0}\t{1}", strIPathArg, "Format Conversion Error");
                            swArg.WriteLine("# Aborted");
                            swArg.Flush();
                        }

                        if (!isGuiArg) { return true; }
                        MessageBox.Show(this,
                            FormMain_str.convCopyDcm_ConvDcmImgFailed +
                            "\n" + String.Format(FormMain_str._FILE, strIPathArg) +
                            "\n" + dcmIn.strError,
                            FormMain_str._CONV_NAME);
                        return true;
                    }
                }
                else
                {
                    // 画像編集
                    if (chkBMask.Checked || cmbSpin.SelectedIndex != 0 || chkBMirror.Checked)
                    {
                        // Only the frame chosen in numImgNo is read and edited, and only when
                        // masking, rotation or mirroring is set. The other frames are saved
                        // unchanged.
                        plane pl = dcmIn.plImgNo((int)numImgNo.Value);
                        if (null == pl)
                        {
                            if (!isGuiArg) { return true; }
                            MessageBox.Show(this,
                                FormMain_str.convCopyDcm_SrcReadFailed +
                                "\n" + String.Format(FormMain_str._FILE, strIPathArg) +
                                "\n" + dcmIn.strError,
                                FormMain_str._CONV_NAME);
                            return true;
                        }
                        plane plE = null;
                        if (null != pl) plE = procPl(pl);
                        // writePlToImgNo puts the edited plane back into the same frame slot. On
                        // failure its out message and dcmIn.strError are joined into one text for
                        // both the log and the dialog.
                        if (null != plE && dcmIn.writePlToImgNo((int)numImgNo.Value, plE, out strError))
                        {
                            String strM = "";
                            if (null != strError) strM += strError;
                            if (null != dcmIn.strError) strM += dcmIn.strError;

                            if (null != swArg)
                            {
                                swArg.WriteLine("{0}\t{1}", strIPathArg, "Format Conversion Error");
                                swArg.WriteLine("# Aborted");
                                swArg.WriteLine(strM);
                                swArg.Flush();
                            }

                            if (!isGuiArg) { return true; }
                            MessageBox.Show(this,
                                FormMain_str.convCopyDcm_invEndianFailed +
                                "\n" + String.Format(FormMain_str._FILE, strIPathArg) +
                                "\n" + strM,
                                FormMain_str._CONV_NAME);
                            return true;
                        }
                    }
                }

                // Invert
                if (chkBInv.Checked)
                {
                    // Inversion swaps MONOCHROME1 and MONOCHROME2 in Photometric Interpretation
                    // (0028,0004) without changing pixel values. The prefix check ignores case and
                    // trailing padding. Any other value leaves strK empty, so the tag is
                    // overwritten with an empty string.
                    String strM = dcmIn.getStrDataOfTag(0x0028, 0x0004);
                    String strK = "";
                    if (strM.ToUpper().StartsWith("MONOCHROME2")) strK = "MONOCHROME1";
                    else if (strM.ToUpper().StartsWith("MONOCHROME1")) strK = "MONOCHROME2";
                    bString bstr = new bString(12, strK);
                    dcmIn.overWriteTag(0x0028, 0x0004, bstr);
                }

                // Option File
                if (chkBOptFile.Checked)
                {
                    // Each key/value line of the loaded option file is applied in order through
                    // convEle. The first line that fails aborts the run, so later lines are not
                    // applied and the file is not saved.
                    foreach (KvLine line in m_lineList)
                    {
                        if (dcmIn.convEle(line.strKey, line.strVal))
                        {
                            if (null != swArg)
                            {
                                swArg.WriteLine("{0}\t{1}\t{2}:{3}", strIPathArg, "Script Error", "Line", line.ToString());
                                swArg.WriteLine("# Aborted");
                                swArg.Flush();
                            }

                            String strM =
                                FormMain_str.convCopyDcm_ScriptFailed +
                                "\n" + String.Format(FormMain_str._LINE, line.ToString()) +
                                "\n" + String.Format(FormMain_str._FILE, strIPathArg);
                            // The library's own error text is added to the dialog message when
                            // there is one.
                            if (null != dcmIn && null != dcmIn.strError) strM += "\n" + dcmIn.strError;

                            if (!isGuiArg) return true;
                            MessageBox.Show(this, strM, FormMain_str._CONV_NAME);
                            return true;
                        }
                    }
                }


                // Option Dialog

                if (chkBOptDlg.Checked)
                {
                    // 人名を保存しない
                    if (m_FrmOpt.isVrPn)
                    {
                        // Every element whose actual VR is PN is emptied rather than removed, so
                        // the tags stay in the data set with no value.
                        for (int i = 0; i < dcmIn.lstElement.Count; ++i)
                        {
                            if (dcmIn.lstElement[i].vrAct == dcmEleStd.VR.PN)
                            {
                                dcmIn.lstElement[i].emptify();
                            }
                        }
                    }

                    // Private Tag を保存しない
                    if (m_FrmOpt.isPrivate)
                    {
                        try
                        {
                            // Private elements are first gathered into a separate list and removed
                            // afterwards, because removing from lstElement while foreach walks it
                            // would make the List enumerator throw. Any exception in this step
                            // aborts the run.
                            List<dcmElement> er = new List<dcmElement>();
                            foreach (dcmElement ele in dcmIn.lstElement)
                            {
                                if (ele.isPrivate()) { er.Add(ele); }
                            }
                            foreach (dcmElement ele in er)
                            {
                                dcmIn.lstElement.Remove(ele);
                            }
                        }
                        catch (Exception exc)
                        {
                            if (null != swArg)
                            {
                                swArg.WriteLine("{0}\t{1}", strIPathArg, "GUI Error");
                                swArg.WriteLine("# Aborted");
                                swArg.Flush();
                            }

                            if (!isGuiArg) return true;
                            MessageBox.Show(this,
                                FormMain_str.convCopyDcm_delePrivateFailed +
                                "\n" + String.Format(FormMain_str._EX_MSG, exc.Message) +
                                "\n" + exc.StackTrace,
                                FormMain_str._CONV_NAME);
                            return true;
                        }
                    }

                    // 日付のシフト量
                    int iShift = 0;
                    // For shiftById, the configured shift is scaled by a factor taken from Patient
                    // ID (0010,0020), so files of the same patient move by the same number of
                    // days. shiftAll moves every file by the same amount. Any other type leaves
                    // iShift at zero.
                    switch (m_FrmOpt.typeDate)
                    {
                        case FormOption.DateType.shiftById:
                            iShift = m_FrmOpt.iDateShiftById;
                            String strId = dcmIn.getStrDataOfTag(0x0010, 0x0020);
                            // iT is 64 plus the sum of the ID's character codes, and iR is a
                            // running remainder below iT. The factor 1 - 2*iR/iT is therefore
                            // above -1 and at most 1. For example, "AB" (65, 66) gives iT 195 and
                            // iR 1, 130, 66, so the factor is about 0.323 and a shift of 100
                            // becomes 32 days. An empty ID gives a factor of 0.96875.
                            int iT = 64, iR = 1;
                            for (int i = 0; i < strId.Length; ++i) iT += strId[i];
                            for (int i = 0; i < strId.Length; ++i) iR = ((iR + 1) * strId[i]) % iT;
                            // The cast truncates toward zero, so a scaled shift of -3.7 becomes -3
                            // days and one of 0.9 becomes 0.
                            iShift = (int)((1.0 - 2.0 * iR / iT) * iShift);
                            break;
                        case FormOption.DateType.shiftAll:
                            iShift = m_FrmOpt.iDateShiftAll;
                            break;
                    }

                    // Both shift types walk every DA and DT element. indivi instead overwrites
                    // only the study, series and acquisition dates and times that are ticked on
                    // the option form.
                    switch (m_FrmOpt.typeDate)
                    {
                        // 日付のシフト
                        case FormOption.DateType.shiftAll:
                        case FormOption.DateType.shiftById:
                            // Elements are matched by their actual VR, not by tag, so every date
                            // value in lstElement is shifted wherever it appears.
                            for (int i = 0; i < dcmIn.lstElement.Count; ++i)
                            {
                                if (dcmIn.lstElement[i].vrAct == dcmEleStd.VR.DA || dcmIn.lstElement[i].vrAct == dcmEleStd.VR.DT)
                                {
                                    // 日付データ
                                    String strD = dcmIn.lstElement[i].bstrData.readToString();
                                    // A value too short to hold yyyymmdd is emptied, and
                                    // processing moves on to the next element rather than aborting
                                    // the file.
                                    if (strD.Length < 8)
                                    {
                                        dcmIn.lstElement[i].emptify();
                                        continue;
                                    }

                                    // strDをDateTimeに変換
                                    int year, month, day;
                                    DateTime date;
                                    // Non-numeric parts throw in Convert, and impossible dates
                                    // such as month 13 or 31 April throw in the DateTime
                                    // constructor. In both cases the catch empties the element and
                                    // moves on.
                                    try
                                    {
                                        year = Convert.ToInt32(strD.Substring(0, 4));
                                        month = Convert.ToInt32(strD.Substring(4, 2));
                                        day = Convert.ToInt32(strD.Substring(6, 2));
                                        date = new DateTime(year, month, day, new GregorianCalendar());
                                    }
                                    catch
                                    {
                                        dcmIn.lstElement[i].emptify();
                                        continue;
                                    }

                                    // Days are added through the invariant culture's calendar, so
                                    // month and year rollover follow Gregorian rules. For example,
                                    // 20200228 shifted by 2 gives 20200301.
                                    Calendar calendar = System.Globalization.CultureInfo.InvariantCulture.Calendar;
                                    date = calendar.AddDays(date, iShift);

                                    // Only the eight-digit date is written back, so any time part
                                    // after the date in a DT value is not kept. A true result from
                                    // writeFromString counts as a write failure and aborts the
                                    // run.
                                    String strOut =
                                        String.Format("{0:d4}{1:d2}{2:d2}",
                                        date.Year, date.Month, date.Day);
                                    if (dcmIn.lstElement[i].bstrData.writeFromString(strOut))
                                    {
                                        if (null != swArg)
                                        {
                                            swArg.WriteLine("{0}\t{1}", strIPathArg, "Program Error");
                                            swArg.WriteLine("# Aborted");
                                            swArg.Flush();
                                        }

                                        if (!isGuiArg) { return true; }
                                        MessageBox.Show(this,
                                            FormMain_str.convCopyDcm_writeDataFailed +
                                            String.Format(FormMain_str._TAG_DATA, dcmIn.lstElement[i].iTag1, dcmIn.lstElement[i].iTag2, strOut),
                                            FormMain_str._CONV_NAME);
                                        return true;
                                    }

                                }
                            }
                            break;

                        case FormOption.DateType.indivi:
                            // 個別の値に置き換え
                            if (m_FrmOpt.isStDate)
                            {
                                // Each ticked value is formatted into DICOM DA or TM text by
                                // convDt2StrDa or convDt2StrTm. It is written through
                                // overwriteTag, which gets the log writer and GUI flag and returns
                                // true on failure.
                                if (overwriteTag(dcmIn, 0x0008, 0x0020,
                                    dcmFile.convDt2StrDa(m_FrmOpt.dtStDate),
                                    strIPathArg, swArg, isGuiArg))
                                    return true;
                            }
                            if (m_FrmOpt.isStTime)
                            {
                                if (overwriteTag(dcmIn, 0x0008, 0x0030,
                                    dcmFile.convDt2StrTm(m_FrmOpt.dtStTime),
                                    strIPathArg, swArg, isGuiArg))
                                    return true;
                            }
                            if (m_FrmOpt.isSeDate)
                            {
                                if (overwriteTag(dcmIn, 0x0008, 0x0021,
                                    dcmFile.convDt2StrDa(m_FrmOpt.dtSeDate),
                                    strIPathArg, swArg, isGuiArg))
                                    return true;
                            }
                            if (m_FrmOpt.isSeTime)
                            {
                                if (overwriteTag(dcmIn, 0x0008, 0x0031,
                                    dcmFile.convDt2StrTm(m_FrmOpt.dtSeTime),
                                    strIPathArg, swArg, isGuiArg))
                                    return true;
                            }
                            if (m_FrmOpt.isAcDate)
                            {
                                if (overwriteTag(dcmIn, 0x0008, 0x0022,
                                    dcmFile.convDt2StrDa(m_FrmOpt.dtAcDate),
                                    strIPathArg, swArg, isGuiArg))
                                    return true;
                            }
                            if (m_FrmOpt.isAcTime)
                            {
                                if (overwriteTag(dcmIn, 0x0008, 0x0032,
                                    dcmFile.convDt2StrTm(m_FrmOpt.dtAcTime),
                                    strIPathArg, swArg, isGuiArg))
                                    return true;
                            }
                            break;
                    }


                    // Study ID
                    if (m_FrmOpt.isStId)
                    {
                        // Study ID (0020,0010) is either overwritten with the configured number or
                        // adjusted by it. add gives original plus value; any other non-overwrite
                        // type gives original minus value. For example, original 5 and value 100
                        // give 105 for add and -95 otherwise.
                        int iOpeSt = m_FrmOpt.iStId;
                        if (m_FrmOpt.typeStId != FormOption.IdType.overwrite)
                        {
                            // captureDcm and releaseDcm bracket the read of the original number,
                            // and the DateTime returned by capture is handed back to release.
                            DateTime dtSt = dcmIn.captureDcm();
                            bString bstrOrg = dcmIn.getBstrDataOfTag(0x0020, 0x0010);
                            int iOrg = bstrOrg.readToStringToInt(0);
                            if (m_FrmOpt.typeStId == FormOption.IdType.add) iOpeSt = iOrg + iOpeSt;
                            else iOpeSt = iOrg - iOpeSt;
                            dcmIn.releaseDcm(dtSt);
                        }
                        if (overwriteTag(dcmIn, 0x0020, 0x0010, iOpeSt.ToString(), strIPathArg, swArg, isGuiArg))
                            return true;
                    }

                    // StudyUID
                    if (m_FrmOpt.isStUid)
                    {
                        String strOrg = dcmIn.getStrDataOfTag(0x0020, 0x000D);
                        switch (m_FrmOpt.typeStUid)
                        {
                            case FormOption.UidType.add:
                                if (!m_FrmOpt.strStUid.StartsWith(".")) strOrg += ".";
                                if (overwriteTag(dcmIn, 0x0020, 0x000D, strOrg + m_FrmOpt.strStUid, strIPathArg, swArg, isGuiArg))
                                    return true;
                                break;
                            case FormOption.UidType.replace:
                                if (overwriteTag(dcmIn, 0x0020, 0x000D, m_FrmOpt.strStUid, strIPathArg, swArg, isGuiArg))
                                    return true;
                                break;
                            case FormOption.UidType.create:
                            default:
                                {
                                    String strNew = "";
                                    // create, and any type not listed, first looks the original
                                    // UID up in m_dicStrNewUidByOldUid, so every file in this
                                    // session that shares the study UID gets the same new one.
                                    if (m_dicStrNewUidByOldUid.ContainsKey(strOrg))
                                    {
                                        strNew = m_dicStrNewUidByOldUid[strOrg];
                                    }
                                    else
                                    {
                                        // On a miss, the new UID is a fixed prefix followed by
                                        // m_iNumInstall, m_iNumAppIns and the pre-incremented
                                        // m_iNumSerial. For example, values 3 and 1 with a serial
                                        // of 41 end the UID in ".3.1.42".
                                        strNew = "1.2.826.0.1.3680043.8.582.1.2."
                                            + m_iNumInstall.ToString() + "."
                                            + m_iNumAppIns.ToString() + "."
                                            + (++m_iNumSerial).ToString();
                                        // The same dictionary is used for study, series, instance
                                        // and media UIDs and is keyed only by the original value.
                                        // An original UID already mapped by another kind is
                                        // therefore reused as it is.
                                        m_dicStrNewUidByOldUid.Add(strOrg, strNew);
                                    }

                                    if (overwriteTag(dcmIn, 0x0020, 0x000D, strNew, strIPathArg, swArg, isGuiArg))
                                        return true;
                                }
                                break;
                        }
                    }

                    // SERIES ID
                    if (m_FrmOpt.isSeNum)
                    {
                        // Series Number (0020,0011) follows the same overwrite, add or subtract
                        // rule as the study ID, reading the original inside the same capture and
                        // release pair.
                        int iOpeSe = m_FrmOpt.iSeNum;
                        if (m_FrmOpt.typeSeNum != FormOption.IdType.overwrite)
                        {
                            DateTime dt = dcmIn.captureDcm();
                            bString bstr = dcmIn.getBstrDataOfTag(0x0020, 0x0011);
                            int iOrg = bstr.readToStringToInt(0);
                            if (m_FrmOpt.typeSeNum == FormOption.IdType.add) iOpeSe = iOrg + iOpeSe;
                            else iOpeSe = iOrg - iOpeSe;
                            dcmIn.releaseDcm(dt);
                        }
                        if (overwriteTag(dcmIn, 0x0020, 0x0011, iOpeSe.ToString(), strIPathArg, swArg, isGuiArg))
                            return true;
                    }

                    if (m_FrmOpt.isSeUid)
                    {
                        // Series Instance UID (0020,000E) uses the same add, replace and create
                        // rules as the study UID, with its own prefix for created values.
                        String strOrg = dcmIn.getStrDataOfTag(0x0020, 0x000E);
                        switch (m_FrmOpt.typeSeUid)
                        {
                            case FormOption.UidType.add:
                                if (!m_FrmOpt.strSeUid.StartsWith(".")) strOrg += ".";
                                if (overwriteTag(dcmIn, 0x0020, 0x000E, strOrg + m_FrmOpt.strSeUid, strIPathArg, swArg, isGuiArg))
                                    return true;
                                break;
                            case FormOption.UidType.replace:
                                if (overwriteTag(dcmIn, 0x0020, 0x000E, m_FrmOpt.strSeUid, strIPathArg, swArg, isGuiArg))
                                    return true;
                                break;
                            case FormOption.UidType.create:
                            default:
                                {
                                    String strNew = "";
                                    if (m_dicStrNewUidByOldUid.ContainsKey(strOrg))
                                    {
                                        strNew = m_dicStrNewUidByOldUid[strOrg];
                                    }
                                    else
                                    {
                                        strNew = "1.2.826.0.1.3680043.8.582.1.3."
                                            + m_iNumInstall.ToString() + "."
                                            + m_iNumAppIns.ToString() + "."
                                            + (++m_iNumSerial).ToString();
                                        m_dicStrNewUidByOldUid.Add(strOrg, strNew);
                                    }

                                    if (overwriteTag(dcmIn, 0x0020, 0x000E, strNew, strIPathArg, swArg, isGuiArg))
                                        return true;
                                }
                                break;
                        }
                    }

                    // Acquisition Number (0020,0012) follows the same numeric rule. A value
                    // written by an earlier step for this file is what gets adjusted.
                    if (m_FrmOpt.isAcNum)
                    {
                        int iOpeAc = m_FrmOpt.iAcNum;
                        if (m_FrmOpt.typeAcNum != FormOption.IdType.overwrite)
                        {
                            DateTime dt = dcmIn.captureDcm();
                            bString bstr = dcmIn.getBstrDataOfTag(0x0020, 0x0012);
                            int iOrg = bstr.readToStringToInt(0);
                            if (m_FrmOpt.typeAcNum == FormOption.IdType.add) iOpeAc = iOrg + iOpeAc;
                            else iOpeAc = iOrg - iOpeAc;
                            dcmIn.releaseDcm(dt);
                        }
                        if (overwriteTag(dcmIn, 0x0020, 0x0012, iOpeAc.ToString(), strIPathArg, swArg, isGuiArg))
                            return true;
                    }

                    // Instance Number (0020,0013) follows the same numeric rule as the other
                    // numbers.
                    if (m_FrmOpt.isInNum)
                    {
                        int iOpeIn = m_FrmOpt.iInNum;
                        if (m_FrmOpt.typeInNum != FormOption.IdType.overwrite)
                        {
                            DateTime dt = dcmIn.captureDcm();
                            bString bstr = dcmIn.getBstrDataOfTag(0x0020, 0x0013);
                            int iOrg = bstr.readToStringToInt(0);
                            if (m_FrmOpt.typeInNum == FormOption.IdType.add) iOpeIn = iOrg + iOpeIn;
                            else iOpeIn = iOrg - iOpeIn;
                            dcmIn.releaseDcm(dt);
                        }
                        if (overwriteTag(dcmIn, 0x0020, 0x0013, iOpeIn.ToString(), strIPathArg, swArg, isGuiArg))
                            return true;
                    }

                    // InstanceUID
                    if (m_FrmOpt.isInUid)
                    {
                        // SOP Instance UID (0008,0018) must be handled before the media UID block,
                        // because the same option there copies the value written here.
                        String strOrg = dcmIn.getStrDataOfTag(0x0008, 0x0018);
                        switch (m_FrmOpt.typeInUid)
                        {
                            case FormOption.UidType.add:
                                if (!m_FrmOpt.strInUid.StartsWith(".")) strOrg += ".";
                                if (overwriteTag(dcmIn, 0x0008, 0x0018, strOrg + m_FrmOpt.strInUid, strIPathArg, swArg, isGuiArg))
                                    return true;
                                break;
                            case FormOption.UidType.replace:
                                if (overwriteTag(dcmIn, 0x0008, 0x0018, m_FrmOpt.strInUid, strIPathArg, swArg, isGuiArg))
                                    return true;
                                break;
                            case FormOption.UidType.create:
                            default:
                                {
                                    String strNew = "";
                                    if (m_dicStrNewUidByOldUid.ContainsKey(strOrg))
                                    {
                                        strNew = m_dicStrNewUidByOldUid[strOrg];
                                    }
                                    else
                                    {
                                        strNew = "1.2.826.0.1.3680043.8.582.1.4."
                                            + m_iNumInstall.ToString() + "."
                                            + m_iNumAppIns.ToString() + "."
                                            + (++m_iNumSerial).ToString();
                                        m_dicStrNewUidByOldUid.Add(strOrg, strNew);
                                    }

                                    if (overwriteTag(dcmIn, 0x0008, 0x0018, strNew, strIPathArg, swArg, isGuiArg))
                                        return true;
                                }
                                break;
                        }
                    }

                    // MediaUID
                    if (m_FrmOpt.isInUidS)
                    {
                        // Media Storage SOP Instance UID (0002,0003) is read before any change to
                        // it. same copies the current (0008,0018), which already includes the
                        // instance UID rewrite above. create maps through the shared dictionary,
                        // so a media UID equal to the original instance UID receives the
                        // instance's new UID.
                        String strOrg = dcmIn.getStrDataOfTag(0x0002, 0x0003);
                        switch (m_FrmOpt.typeInUidS)
                        {
                            case FormOption.UidType.same:
                                if (overwriteTag(dcmIn, 0x0002, 0x0003, dcmIn.getStrDataOfTag(0x0008, 0x0018), strIPathArg, swArg, isGuiArg)) return true;
                                break;
                            case FormOption.UidType.add:
                                if (!m_FrmOpt.strInUidS.StartsWith(".")) strOrg += ".";
                                if (overwriteTag(dcmIn, 0x0002, 0x0003, strOrg + m_FrmOpt.strInUidS, strIPathArg, swArg, isGuiArg))
                                    return true;
                                break;
                            case FormOption.UidType.replace:
                                if (overwriteTag(dcmIn, 0x0002, 0x0003, m_FrmOpt.strInUidS, strIPathArg, swArg, isGuiArg))
                                    return true;
                                break;
                            case FormOption.UidType.create:
                            default:
                                {
                                    String strNew = "";
                                    if (m_dicStrNewUidByOldUid.ContainsKey(strOrg))
                                    {
                                        strNew = m_dicStrNewUidByOldUid[strOrg];
                                    }
                                    else
                                    {
                                        strNew = "1.2.826.0.1.3680043.8.582.1.5."
                                            + m_iNumInstall.ToString() + "."
                                            + m_iNumAppIns.ToString() + "."
                                            + (++m_iNumSerial).ToString();
                                        m_dicStrNewUidByOldUid.Add(strOrg, strNew);
                                    }

                                    if (overwriteTag(dcmIn, 0x0002, 0x0003, strNew, strIPathArg, swArg, isGuiArg))
                                        return true;
                                }
                                break;
                        }
                    }

                    // The remaining options overwrite fixed tags with the literal strings from the
                    // option form, in the order shown. The first failing overwrite aborts the run
                    // and leaves the later tags unwritten.
                    if (m_FrmOpt.isSeDesc)
                    {
                        if (overwriteTag(dcmIn, 0x0008, 0x103E, m_FrmOpt.strSeDesc, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isManuName)
                    {
                        if (overwriteTag(dcmIn, 0x0008, 0x0070, m_FrmOpt.strManuName, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isModel)
                    {
                        if (overwriteTag(dcmIn, 0x0008, 0x1090, m_FrmOpt.strModel, strIPathArg, swArg, isGuiArg))
                            return true;
                    }

                    if (m_FrmOpt.isInstiName)
                    {
                        if (overwriteTag(dcmIn, 0x0008, 0x0080, m_FrmOpt.strInstiName, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isInstiAddr)
                    {
                        if (overwriteTag(dcmIn, 0x0008, 0x0081, m_FrmOpt.strInstiAddr, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isInstiCode)
                    {
                        if (overwriteTag(dcmIn, 0x0008, 0x0082, m_FrmOpt.strInstiCode, strIPathArg, swArg, isGuiArg))
                            return true;
                    }

                    if (m_FrmOpt.isDepartment)
                    {
                        if (overwriteTag(dcmIn, 0x0008, 0x1040, m_FrmOpt.strDepartment, strIPathArg, swArg, isGuiArg))
                            return true;
                    }

                    if (m_FrmOpt.isPhysiName)
                    {
                        if (overwriteTag(dcmIn, 0x0008, 0x0090, m_FrmOpt.strPhysiName, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isPhysiAddr)
                    {
                        if (overwriteTag(dcmIn, 0x0008, 0x0092, m_FrmOpt.strPhysiAddr, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isPhysiTel)
                    {
                        if (overwriteTag(dcmIn, 0x0008, 0x0094, m_FrmOpt.strPhysiTel, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isPhysiId)
                    {
                        if (overwriteTag(dcmIn, 0x0008, 0x0096, m_FrmOpt.strPhysiId, strIPathArg, swArg, isGuiArg))
                            return true;
                    }

                    if (m_FrmOpt.isPerformName)
                    {
                        if (overwriteTag(dcmIn, 0x0008, 0x1050, m_FrmOpt.strPerformName, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isPerformId)
                    {
                        if (overwriteTag(dcmIn, 0x0008, 0x1052, m_FrmOpt.strPerformId, strIPathArg, swArg, isGuiArg))
                            return true;
                    }

                    if (m_FrmOpt.isReadName)
                    {
                        if (overwriteTag(dcmIn, 0x0008, 0x1060, m_FrmOpt.strReadName, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isReadId)
                    {
                        if (overwriteTag(dcmIn, 0x0008, 0x1062, m_FrmOpt.strReadId, strIPathArg, swArg, isGuiArg))
                            return true;
                    }

                    if (m_FrmOpt.isOpeName)
                    {
                        if (overwriteTag(dcmIn, 0x0008, 0x1070, m_FrmOpt.strOpeName, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isOpeId)
                    {
                        if (overwriteTag(dcmIn, 0x0008, 0x1072, m_FrmOpt.strOpeId, strIPathArg, swArg, isGuiArg))
                            return true;
                    }

                    // PatientName
                    if (m_FrmOpt.isName)
                    {
                        // Patient tags in group 0010 are overwritten one by one here, before the
                        // whole-group emptying below runs.
                        if (overwriteTag(dcmIn, 0x0010, 0x0010, m_FrmOpt.strName, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isId)
                    {
                        if (overwriteTag(dcmIn, 0x0010, 0x0020, m_FrmOpt.strId, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isBirth)
                    {
                        if (overwriteTag(dcmIn, 0x0010, 0x0030, m_FrmOpt.strBirth, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isSex)
                    {
                        if (overwriteTag(dcmIn, 0x0010, 0x0040, m_FrmOpt.strSex, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isAge)
                    {
                        if (overwriteTag(dcmIn, 0x0010, 0x1010, m_FrmOpt.strAge, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isSize)
                    {
                        if (overwriteTag(dcmIn, 0x0010, 0x1020, m_FrmOpt.strSize, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isWeight)
                    {
                        if (overwriteTag(dcmIn, 0x0010, 0x1030, m_FrmOpt.strWeight, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isAddr)
                    {
                        if (overwriteTag(dcmIn, 0x0010, 0x1040, m_FrmOpt.strAddr, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    // Group 0010 is emptied after the individual patient overwrites and reports
                    // only through the log. Any GUI message is left to emptifyGrp itself.
                    if (m_FrmOpt.is0010)
                    {
                        if (emptifyGrp(dcmIn, 0x0010, strIPathArg, swArg))
                            return true;
                    }

                    // Clinical trial tags in group 0012 are overwritten the same way, ahead of the
                    // group 0012 emptying.
                    if (m_FrmOpt.isTrialSponserName)
                    {
                        if (overwriteTag(dcmIn, 0x0012, 0x0010, m_FrmOpt.strTrialSponserName, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isTrialProtoId)
                    {
                        if (overwriteTag(dcmIn, 0x0012, 0x0020, m_FrmOpt.strTrialProtoId, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isTrialProtoName)
                    {
                        if (overwriteTag(dcmIn, 0x0012, 0x0021, m_FrmOpt.strTrialProtoName, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isTrialSiteId)
                    {
                        if (overwriteTag(dcmIn, 0x0012, 0x0030, m_FrmOpt.strTrialSiteId, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isTrialSiteName)
                    {
                        if (overwriteTag(dcmIn, 0x0012, 0x0031, m_FrmOpt.strTrialSiteName, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isTrialSubjId)
                    {
                        if (overwriteTag(dcmIn, 0x0012, 0x0040, m_FrmOpt.strTrialSubjId, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isTrialReadId)
                    {
                        if (overwriteTag(dcmIn, 0x0012, 0x0042, m_FrmOpt.strTrialReadId, strIPathArg, swArg, isGuiArg))
                            return true;
                    }

                    if (m_FrmOpt.isTrialTimeId)
                    {
                        if (overwriteTag(dcmIn, 0x0012, 0x0050, m_FrmOpt.strTrialTimeId, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isTrialTimeDesc)
                    {
                        if (overwriteTag(dcmIn, 0x0012, 0x0051, m_FrmOpt.strTrialTimeDesc, strIPathArg, swArg, isGuiArg))
                            return true;
                    }

                    if (m_FrmOpt.isTrialCenterName)
                    {
                        if (overwriteTag(dcmIn, 0x0012, 0x0060, m_FrmOpt.strTrialCenterName, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    // Group 0012 is emptied after the trial overwrites, as group 0010 above.
                    if (m_FrmOpt.is0012)
                    {
                        if (emptifyGrp(dcmIn, 0x0012, strIPathArg, swArg))
                            return true;
                    }

                    if (m_FrmOpt.isSeName)
                    {
                        // These group 0018 tags fall outside both emptied groups, so they keep the
                        // value written here.
                        if (overwriteTag(dcmIn, 0x0018, 0x0024, m_FrmOpt.strSeName, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                    if (m_FrmOpt.isProtoName)
                    {
                        if (overwriteTag(dcmIn, 0x0018, 0x1030, m_FrmOpt.strProtoName, strIPathArg, swArg, isGuiArg))
                            return true;
                    }
                }

                // 末尾追加
                // Implementation Class UID
                if (overwriteTag(dcmIn, 0x0002, 0x0012, "1.2.826.0.1.3680043.8.582.1.1", strIPathArg, swArg, isGuiArg)) return true;
                // Implementation Version Name
                if (overwriteTag(dcmIn, 0x0002, 0x0013, m_str_DCMC_VER, strIPathArg, swArg, isGuiArg)) return true;

                // The implementation class UID and version name written just above are added to
                // every DICOM output, whether or not any option changed the file. When
                // chkBUnsuppress is ticked, the 128-byte preamble is replaced with one filled with
                // the byte 0x20, and set128 is given false as its second argument.
                if (chkBUnsuppress.Checked)
                {
                    bString bstr128 = new bString(128);
                    bstr128.fill(0x20);
                    dcmIn.set128(bstr128, false);
                }
            }

            // Folder creation, the overwrite prompt, bitmap export and the DICOM save share one
            // try, so an exception from any of them is logged as a save error and aborts the run.
            try
            {
                // CreateDirectory does nothing when the folder already exists, so no Exists check
                // is needed before it.
                Directory.CreateDirectory(strODirP);

                // When overwrite confirmation is on and the target exists, the first prompt
                // defaults to Cancel. Cancel aborts the run and No skips this file. After Yes, a
                // second Yes/No prompt defaults to No, and any answer other than Yes turns the
                // option off.
                if (chkBOverWrite.Checked && File.Exists(strOPath))
                {
                    DialogResult dr = MessageBox.Show(this,
                        FormMain_str.convCopyDcm_ConfirmOverwrite + "\n" + strOPath,
                        FormMain_str._CONV_NAME,
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button3);

                    if (dr == DialogResult.Cancel) { return true; }
                    else if (dr == DialogResult.No) { return false; }
                    else
                    {
                        // Yes
                        dr = MessageBox.Show(this,
                            FormMain_str.convCopyDcm_ConfirmOverwriteAgain,
                            FormMain_str._CONV_NAME,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2);
                        if (dr != DialogResult.Yes)
                        {
                            chkBOverWrite.Checked = false;
                        }
                    }
                }

                if (chkBToImg.Checked)
                {
                    // Window level and width come from the file's own values unless the custom
                    // setting is on. In that case the two numeric controls are taken as integers.
                    Wlww bwl = (!chkBConvWlww.Checked) ? new Wlww(dcmIn.wlwwOrg) :
                    new Wlww((int)numConvWl.Value, (int)numConvWw.Value);

                    // Only the frame chosen in numImgNo is exported, and a failed read aborts the
                    // run.
                    plane pl = dcmIn.plImgNo((int)numImgNo.Value);
                    if (null == pl)
                    {
                        if (!isGuiArg) { return true; }
                        MessageBox.Show(this,
                            FormMain_str.convCopyDcm_SrcReadFailed +
                            "\n" + String.Format(FormMain_str._FILE, strIPathArg) +
                            "\n" + dcmIn.strError,
                            FormMain_str._CONV_NAME);
                        return true;

                    }

                    // calcBmpFromPlane applies the rotation index, mirroring and windowing.
                    // Inversion is requested when exactly one of the invert option and the file's
                    // MONOCHROME1 flag is true, so both true gives no inversion.
                    Bitmap bmp =
                        plane.calcBmpFromPlane(pl, cmbSpin.SelectedIndex, chkBMirror.Checked, chkBInv.Checked ^ dcmIn.isMono1, bwl, out strError);
                    // A null bitmap means conversion failed. dcmIn's error text is cleared once it
                    // has been copied into the message.
                    if (null == bmp)
                    {
                        String strM = "";
                        if (null != strError)
                        {
                            strM += strError + "\n";
                        }
                        if (null != dcmIn.strError)
                        {
                            strM += dcmIn.strError;
                            dcmIn.clearErrMsg();
                        }
                        if (null != swArg)
                        {
                            swArg.WriteLine("{0}\t{1}\t{2}", strIPathArg, "Image conversion Error 2", strOPath);
                            swArg.WriteLine(strM);
                            swArg.WriteLine("# Aborted");
                            swArg.Flush();
                        }

                        if (isGuiArg)
                        {
                            MessageBox.Show(this,
                                FormMain_str.convCopyDcm_ConvImgFailed +
                                "\n" + String.Format(FormMain_str._FILE1, strIPathArg) +
                                "\n" + String.Format(FormMain_str._FILE2, strOPath) +
                                "\n" + strM,
                                FormMain_str._CONV_NAME);
                        }
                        return true;
                    }

                    // This switch mirrors the extension switch above. Index 0 and any unlisted
                    // index keep Bmp, index 4 uses MemoryBmp while its extension is ".bmp", and
                    // index 6 uses Exif with ".exf".
                    System.Drawing.Imaging.ImageFormat imgf = System.Drawing.Imaging.ImageFormat.Bmp;
                    switch (cmBConvImg.SelectedIndex)
                    {
                        case 1:
                            imgf = System.Drawing.Imaging.ImageFormat.Jpeg;
                            break;
                        case 2:
                            imgf = System.Drawing.Imaging.ImageFormat.Png;
                            break;
                        case 3:
                            imgf = System.Drawing.Imaging.ImageFormat.Tiff;
                            break;
                        case 4:
                            imgf = System.Drawing.Imaging.ImageFormat.MemoryBmp;
                            break;
                        case 5:
                            imgf = System.Drawing.Imaging.ImageFormat.Gif;
                            break;
                        case 6:
                            imgf = System.Drawing.Imaging.ImageFormat.Exif;
                            break;
                        case 7:
                            imgf = System.Drawing.Imaging.ImageFormat.Wmf;
                            break;
                        case 8:
                            imgf = System.Drawing.Imaging.ImageFormat.Emf;
                            break;
                        case 9:
                            imgf = System.Drawing.Imaging.ImageFormat.Icon;
                            break;
                    }

                    // Backslashes built into the path above are turned into the platform's
                    // directory separator before the bitmap is saved.
                    img_prinerix.ConvBmp.saveBmp(bmp, strOPath.Replace('\\', Path.DirectorySeparatorChar), imgf);
                }
                else if (dcmIn.saveFile(strOPath))
                {
                    // saveFile returning true means the DICOM write failed, so the run is aborted
                    // with the library's error text.
                    if (null != swArg)
                    {
                        swArg.WriteLine("{0}\t{1}\t{2}", strIPathArg, "DICOM Save Error", strOPath);
                        swArg.WriteLine("# Aborted");
                        swArg.Flush();
                    }

                    if (!isGuiArg) { return true; }
                    MessageBox.Show(this,
                        FormMain_str.convCopyDcm_SaveDcmFailed +
                        "\n" + String.Format(FormMain_str._FILE1, strIPathArg) +
                        "\n" + String.Format(FormMain_str._FILE2, strOPath) +
                        "\n" + dcmIn.strError,
                        FormMain_str._CONV_NAME);
                    return true;
                }

                // Both DICOM saves and image exports log the same "Converted and saved as" line
                // with the output path.
                if (null != swArg)
                {
                    swArg.WriteLine("{0}\t{1}\t{2}\t{3}", strIPathArg, "DICOM", "Converted and saved as", strOPath);
                    swArg.Flush();
                }


            }
            catch (Exception exc)
            {
                // Any exception from folder creation, dialogs, export or save ends up here. It is
                // logged with the output path and aborts the run.
                if (null != swArg)
                {
                    swArg.WriteLine("{0}\t{1}\t{2}", strIPathArg, "DICOM Save Error", strOPath);
                    swArg.WriteLine("# Aborted");
                    swArg.Flush();
                }

                if (isGuiArg)
                {
                    MessageBox.Show(this,
                        FormMain_str.convCopyDcm_SaveDcmError +
                        "\n" + String.Format(FormMain_str._FILE1, strIPathArg) +
                        "\n" + String.Format(FormMain_str._FILE2, strOPath) +
                        "\n" + String.Format(FormMain_str._EX_MSG, exc.Message) +
                        "\n" + exc.StackTrace,
                        FormMain_str._CONV_NAME);
                }
                return true;
            }

            // Reaching the end means the output was written, and false tells the caller not to
            // abort.
            return false;
        }

    }
}
