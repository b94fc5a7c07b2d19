/*
 * Renders the fusion bitmap for this view window and builds the text shown in the four corners of
 * the view and in its orientation labels. The fusion bitmap is taken from the fusion slice's
 * plane. It is rendered at the requested reduction and then cached on that plane by view number
 * and version. The public updateInfo(string) picks or cycles the overlay preset. The private
 * updateInfo() joins status text and overlay text, and rebuilds them only when a tracked flag
 * differs from the value updateStrStatus last recorded. The progress, drawing, fusion and
 * orientation helpers each write their own field of m_dx, and updateStrProgress also changes the
 * window icon and title as columns finish loading.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using dcm_lib;
using img_prinerix;

namespace dcm_viewer
{
    /// <summary>
    /// 画像表示ウィンドウに属するデータ
    /// </summary>
    public partial class FormView : Form
    {
        /// 融合画像を再描画する
        /// <param name="typeSizeArg">原寸、1/4倍など</param>
        /// <param name="isNewFileArg">新ファイルならtrue</param>
        private void redrawBmpFu(bool isNewFileArg, TypeSize typeSizeArg)
        {
            string strRes = null;
            // With no fusion slice, the fusion bitmap is cleared and captureImg/releaseImg are
            // never called.
            if (this.m_sliceFu == null)
            {
                this.m_dx.bmpFusion = null;
                return;
            }
            // The timestamp from captureImg is handed back to releaseImg at the end, so there is
            // no early return between these two calls and plImg is read only while the image is
            // captured.
            DateTime dt = this.m_sliceFu.captureImg();
            Plane plane = this.m_sliceFu.plImg;
            // A missing plane clears both the cached flag and the fusion bitmap, but still reaches
            // releaseImg.
            if (plane == null)
            {
                this.m_dx.isCached = false;
                this.m_dx.bmpFusion = null;
            }
            else
            {
                Bitmap bmpCache = null;
                // The plane-level cache is read only when isCacheMemoryBmp is set, and it is keyed
                // by view number and m_iVerBmpFu, so a bitmap stored under another view or version
                // is not returned here.
                if (this.isCacheMemoryBmp)
                    bmpCache = plane.getBmpCache(this.iViewNo, this.m_iVerBmpFu);
                if (bmpCache != null)
                {
                    this.m_dx.bmpFusion = bmpCache;
                }
                else
                {
                    // Each reduction has its own bitmap field on this window. An existing one is
                    // reused as is, and otherwise it is rendered once. The inversion flag is true
                    // only when exactly one of isInvFu and isMono1 is true: isInvFu true with
                    // isMono1 true gives false.
                    if (typeSizeArg == TypeSize.OneSixtyFourth)
                    {
                        if (this.m_bmpFu64 == null)
                        {
                            if (plane == null) this.m_bmpFu64 = null;
                            else this.m_bmpFu64 = Plane.calcBmpFromPlane64(plane, this.m_dv.iSpin, this.m_dv.isMirror, (this.m_dv.isInvFu != this.m_sliceFu.isMono1), this.m_dv.wlwwFu, this.m_clutFu, this.m_gamFu, out strRes);
                            this.m_dx.bmpFusion = this.m_bmpFu64;
                        }
                        else
                            this.m_dx.bmpFusion = this.m_bmpFu64;
                    }
                    else if (typeSizeArg == TypeSize.OneSixteenth)
                    {
                        if (this.m_bmpFu16 == null)
                        {
                            if (plane == null) this.m_bmpFu16 = null;
                            else this.m_bmpFu16 = Plane.calcBmpFromPlane16(plane, this.m_dv.iSpin, this.m_dv.isMirror, (this.m_dv.isInvFu != this.m_sliceFu.isMono1), this.m_dv.wlwwFu, this.m_clutFu, this.m_gamFu, out strRes);
                            this.m_dx.bmpFusion = this.m_bmpFu16;
                        }
                        else
                            this.m_dx.bmpFusion = this.m_bmpFu16;
                    }
                    else if (typeSizeArg == TypeSize.OneFourth)
                    {
                        if (this.m_bmpFu4 == null)
                        {
                            if (plane == null) this.m_bmpFu4 = null;
                            else this.m_bmpFu4 = Plane.calcBmpFromPlane4(plane, this.m_dv.iSpin, this.m_dv.isMirror, (this.m_dv.isInvFu != this.m_sliceFu.isMono1), this.m_dv.wlwwFu, this.m_clutFu, this.m_gamFu, out strRes);
                            this.m_dx.bmpFusion = this.m_bmpFu4;
                        }
                        else
                            this.m_dx.bmpFusion = this.m_bmpFu4;
                    }
                    else
                    {
                        // Any TypeSize value other than the three reductions above falls through
                        // to full-size rendering.
                        if (this.m_bmpFuOrg == null)
                        {
                            if (plane == null) this.m_bmpFuOrg = null;
                            else this.m_bmpFuOrg = Plane.calcBmpFromPlane(plane, this.m_dv.iSpin, this.m_dv.isMirror, (this.m_dv.isInvFu != this.m_sliceFu.isMono1), this.m_dv.wlwwFu, this.m_clutFu, this.m_gamFu, out strRes);
                            this.m_dx.bmpFusion = this.m_bmpFuOrg;
                        }
                        else
                            this.m_dx.bmpFusion = this.m_bmpFuOrg;
                    }
                    // The chosen bitmap, whether just rendered or reused from a size field, is
                    // stored in the plane cache under the same view and version key that the
                    // lookup above reads.
                    plane.setBmpCache(this.iViewNo, this.m_iVerBmpFu, this.m_dx.bmpFusion);
                }
            }
            // Pairs with captureImg above and uses its returned timestamp.
            this.m_sliceFu.releaseImg(dt);
        }

        /// bmpImg
        public Bitmap bmpImg { get { return this.m_dx.bmpImg; } }
        /// rectfImg
        public RectangleF rectfImg { get { return this.m_dx.rectfImg; } }

        /// <summary>
        /// オーバーレイ情報を更新する。
        /// </summary>
        /// <param name="strArg">
        /// 優先して、指定したpresetを表示する場合、presetを設定、さもなければ、null。
        /// </param>
        public void updateInfo(string strArg)
        {
            // Set before any early return, so the next private updateInfo() rebuilds m_strInf
            // whatever happens below.
            this.m_isNewStrInf = true;
            if (this.m_dv == null || this.m_dv.frmMdi == null)
            {
                this.m_lstInfoItem = null;
                return;
            }

            // infoSetting.dic maps preset keys to lists of overlay items.
            dcm_setting.OverlaySetting setting = this.m_dv.frmMdi.infoSetting;
            if (setting == null || setting.dic == null)
            {
                this.m_lstInfoItem = null;
                return;
            }

            //オーバーレイ情報プリセットを表示する場合
            if (strArg != null && 0 < strArg.Length && setting.dic.ContainsKey(strArg))
            {
                // 表示しているプリセットと一致する時だけ更新する
                if (strArg == this.m_strInfoPreset)
                    this.m_lstInfoItem = setting.dic[this.m_strInfoPreset];
                // A named preset only refreshes the list when it is the preset already shown; in
                // every case the cycling logic below is skipped.
                return;
            }

            //オーバーレイ情報プリセットを表示しない場合
            string strModality = (this.m_strModality == null) ? "" : this.m_strModality.Trim();
            // The trimmed modality is the base key. If it is empty or not a key, it falls back to
            // "default", and without that key the overlay list is cleared.
            if (strModality.Length < 1 || !setting.dic.ContainsKey(strModality))
            {
                if (setting.dic.ContainsKey("default"))
                {
                    strModality = "default";
                }
                else
                {
                    this.m_lstInfoItem = null;
                    return;
                }
            }

            // プリセット候補を抽出する
            List<string> listPreset = new List<string>();
            //"CT"、"MR"、"MRMR"
            if (setting.dic.ContainsKey(strModality))
                listPreset.Add(strModality);
            //"CT-BONE"、"CT-BRAIN"、"CT-CHEST"、"CT-KUB"、"CT-MED"、"CT-SPINE"、"MR-80", "MR-100ms", "MR-0-CH"
            foreach (string strPresetKey in setting.dic.Keys)
            {
                // Candidates are the base key followed by keys that begin with the base plus a
                // hyphen, in dictionary enumeration order. Base "CT" matches "CT-BONE" but not
                // "CTX", and the base itself is skipped here so it is not added twice.
                if (strPresetKey != strModality && strPresetKey.StartsWith(strModality + "-"))
                    listPreset.Add(strPresetKey);
            }
            // Dictionaryの設定を選択する
            if (this.m_strInfoPreset == null || !listPreset.Contains(this.m_strInfoPreset))
            {
                // When the shown preset is null or not among the candidates, for example after the
                // modality changed, the base key is selected.
                this.m_lstInfoItem = setting.dic[strModality];
                this.m_strInfoPreset = strModality;
                return;
            }
            //一つ後を選択する
            int j = listPreset.FindIndex(this.m_strInfoPreset.Equals);
            // Each call steps one place forward. With candidates [CT, CT-BONE, CT-CHEST], CT gives
            // j=0 and moves to CT-BONE. CT-CHEST gives j=2, which equals Count-1, so the preset is
            // cleared, and the next call restarts at CT because null is not a candidate.
            if (j < 0 || listPreset.Count - 1 <= j)
            {
                //一番後なら標準
                this.m_strInfoPreset = null;
                this.m_lstInfoItem = null;
                return;
            }
            this.m_strInfoPreset = listPreset[j + 1];
            this.m_lstInfoItem = setting.dic[this.m_strInfoPreset];
        }

        /// this.m_strInfを更新する
        private void updateM_strInf()
        {
            // Header line with the preset name; a null preset leaves only the label.
            this.m_strInf = FormView_str._OVER_PRESET + this.m_strInfoPreset + "\n";

            if (this.m_slice != null)
            {
                dcmFile df = this.m_slice.df;
                // A null or empty item list replaces the whole text with the not-overlaid message,
                // dropping the header and any error block.
                if (this.m_lstInfoItem == null || this.m_lstInfoItem.Count < 1)
                {
                    this.m_strInf = FormView_str.FormView_RedrawReal_NotOverlaid + "\n";
                    return;
                }
                // A file error is wrapped between begin and end markers. No newline is added after
                // strError itself, so the end marker follows its text directly.
                if (df != null && df.strError != null)
                {
                    this.m_strInf = this.m_strInf + FormView_str._ERR_BEGIN + "\n";
                    this.m_strInf = this.m_strInf + df.strError;
                    this.m_strInf = this.m_strInf + FormView_str._ERR_END + "\n";
                }
                //オーバーレイ情報を決定当する
                foreach (dcm_setting.OverlayItem item in this.m_lstInfoItem)
                {
                    switch (item.type)
                    {
                        //列名称
                        case dcm_setting.OverlayItem.TypeItem.column:
                            this.m_strInf = this.m_strInf + FormView_str.FormView_RedrawReal_ColExp;
                            // While loading, a fixed placeholder is written instead of indexing
                            // lstStrColDesc with iIdxCol.
                            if (this.m_dd.isLoading)
                                this.m_strInf = this.m_strInf + FormView_str._OVER_ALL + "...\n";
                            else
                                this.m_strInf = this.m_strInf + this.m_dd.lstStrColDesc[this.m_dv.iIdxCol] + "\n";
                            break;
                        //ファイル名
                        case dcm_setting.OverlayItem.TypeItem.file:
                            this.m_strInf = this.m_strInf + FormView_str.FormView_RedrawReal_FileName + this.m_slice.strFile;
                            // A negative iNo means no number is appended after the file name.
                            if (0 <= this.m_slice.iNo)
                                this.m_strInf = this.m_strInf + ", " + this.m_slice.iNo.ToString();
                            this.m_strInf = this.m_strInf + "\n";
                            break;
                        //前後
                        case dcm_setting.OverlayItem.TypeItem.before_database:
                            this.m_strInf =
                                this.m_strInf + FormView_str._OVER_ST + this.m_slice.iStId.ToString() + " " +
                                                FormView_str._OVER_SE + this.m_slice.iSeId.ToString() + " " +
                                                FormView_str._OVER_AC + this.m_slice.iAcId.ToString() + " " +
                                                FormView_str._OVER_IN + this.m_slice.iInId.ToString() + " ";
                            // The column position is shown one-based against the total column
                            // count: iIdxCol 0 with 3 columns reads "1/3".
                            this.m_strInf =
                                this.m_strInf + FormView_str._OVER_LOC + this.m_slice.dSliceLoc.ToString("F") + " " +
                                                FormView_str._OVER_COL + (this.m_dv.iIdxCol + 1).ToString() + "/" + this.m_dd.lstlstSliceAll.Count.ToString() + "\n";
                            break;
                        //画像操作
                        case dcm_setting.OverlayItem.TypeItem.zoom:
                            // Magnification is shown as a percentage with one decimal, so dMagX
                            // 1.5 prints 150.0%.
                            this.m_strInf =
                                this.m_strInf + "WL:" + this.m_dv.wlww.dWl.ToString() +
                                                " WW:" + this.m_dv.wlww.dWw.ToString() +
                                                " " + FormView_str.FormView_RedrawReal_Mag + (this.m_dv.dMagX * 100.0).ToString("0.0") +
                                                "%/" + (this.m_dv.dMagY * 100.0).ToString("0.0") + "%\n";
                            break;
                        //FOV
                        case dcm_setting.OverlayItem.TypeItem.fov:
                            // The "###" format rounds to whole numbers and prints nothing for
                            // zero: 250.4 prints 250 and 0 prints an empty string.
                            coor.Sz2d szFov = this.m_slice.sz2dFov;
                            this.m_strInf =
                                this.m_strInf + "FOV:" + szFov.Width.ToString("###") +
                                                "*" + szFov.Height.ToString("###") +
                                                "mm " + FormView_str.FormView_RedrawReal_ImgSz + this.m_slice.iImgWidth.ToString("###") +
                                                "*" + this.m_slice.iImgHeight.ToString("###") + "px\n";
                            break;
                        //ファイルヘッダ情報
                        default:
                            // Every other item type names a header element by group and tag. The
                            // label comes from the standard element table or falls back to hex, so
                            // group 0x10, tag 0x20 prints "(0010,0020)". The item is skipped
                            // entirely when df is null.
                            if (df != null)
                            {
                                dcmEleStd ele = dcmEleStd.getEleStdByIGrpITag(item.iGrp, item.iTag);
                                if (ele != null)
                                    this.m_strInf = this.m_strInf + ele.strExp;
                                else
                                    this.m_strInf = this.m_strInf + String.Format("({0:x4},{1:x4})", item.iGrp, item.iTag);
                                this.m_strInf = this.m_strInf + ":" + df.getStringFitOfTag(item.iGrp, item.iTag) + "\n";
                            }
                            break;
                    }
                }
            }
            else
            {
                // With no slice yet, the not-yet text replaces the preset header.
                this.m_strInf = FormView_str.ini_NotYet + "\n";
            }
        }

        /// this.m_strStatusを更新する
        private void updateStrStatus()
        {
            // Each flag is copied to its Prev field so the private updateInfo() can detect
            // changes. This includes a flag turning off, which needs one more rebuild to remove
            // its line.
            StringBuilder strStatus = new StringBuilder();
            if (this.m_strError != null)
                strStatus.Append(FormView_str.FormView_RedrawReal_ViewerError).Append(this.m_strError).Append("\n");
            this.m_isErrorPrev = !(null == this.m_strError);
            if (this.m_dd.isLoading)
                strStatus.Append(FormView_str.FormView_RedrawReal_Loading).Append(" ").Append(this.m_dd.lstlstSliceAll[0].Count).Append("/").Append(this.m_dd.iCountFileTotal).Append("\n");
            this.m_isLoadingPrev = this.m_dd.isLoading;
            if (this.m_dd.isBkLoading)
                strStatus.Append(FormView_str.FormView_RedrawReal_BkLoading).Append("\n");
            this.m_isBkLoadingPrev = this.m_dd.isBkLoading;
            // Overload3 takes precedence, so at most one overload line is shown.
            if (this.m_isEvRedrawing3)
                strStatus.Append(FormView_str.FormView_RedrawReal_Overload3).Append("\n");
            else if (this.m_isEvRedrawing2)
                strStatus.Append(FormView_str.FormView_RedrawReal_Overload2).Append("\n");
            this.m_isEvRedrawing2Prev = this.m_isEvRedrawing2;
            this.m_isEvRedrawing3Prev = this.m_isEvRedrawing3;
            if (this.m_isSkipped)
                strStatus.Append(FormView_str.FormView_RedrawReal_Skipped).Append("\n");
            this.m_isSkippedPrev = this.m_isSkipped;
            if (this.m_isGapped)
            {
                if (this.m_isGappedLarge)
                    strStatus.Append(FormView_str.FormView_RedrawReal_GappedLarge).Append("\n");
                else
                    strStatus.Append(FormView_str.FormView_RedrawReal_Gapped).Append("\n");
            }
            this.m_isGappedPrev = this.m_isGapped;
            this.m_isGappedLargePrev = this.m_isGappedLarge;
            this.m_strStatus = strStatus.ToString();
        }

        /// オーバーレイ情報を更新する。
        private void updateInfo()
        {
            // Text is kept up to date when info display is on, and also in the minimized state,
            // where it holds a command-built string instead of the overlay items.
            if (this.isInfoShow || this.state == State.min)
            {
                bool isUpdated = false;
                //ステータスを更新する
                if (this.m_strError != null || this.m_isErrorPrev ||
                        this.m_dd.isLoading || this.m_isLoadingPrev || this.m_dd.isBkLoading || this.m_isBkLoadingPrev ||
                        this.m_isEvRedrawing2 != this.m_isEvRedrawing2Prev || this.m_isEvRedrawing3 != this.m_isEvRedrawing3Prev ||
                        this.m_isSkipped != this.m_isSkippedPrev || this.m_isGapped != this.m_isGappedPrev || this.m_isGappedLarge != this.m_isGappedLargePrev)
                {
                    this.updateStrStatus();
                    isUpdated = true;
                }
                //オーバーレイ情報を更新する
                if (this.m_isDragSlice && !this.m_dv.frmMdi.isShowInfDuringSliceDrag)
                {
                    if (this.m_strInf != null && 0 < this.m_strInf.Length)
                        isUpdated = true;
                    this.m_strInf = "";
                    this.m_isNewStrInf = true;
                }
                else if (this.m_isNewStrInf || this.m_strInf == null)
                {
                    this.m_isNewStrInf = false;
                    // When minimized, the text is the result of calcPath over lstCmdMini with the
                    // slice file and header, or empty if any of these is missing.
                    if (this.state == State.min)
                    {
                        if (this.m_dv.frmMdi.lstCmdMini != null && this.m_slice != null && this.m_slice.df != null)
                            this.m_strInf = path_scr.PathCmd.calcPath(this.m_dv.frmMdi.lstCmdMini, "", "", this.m_slice.strFile, this.m_slice.df, true, false);
                        else
                            this.m_strInf = "";
                    }
                    else
                    {
                        this.updateM_strInf();
                    }
                    isUpdated = true;
                }

                // strTextTopLeft is assigned only when something changed, and an empty combined
                // string becomes null.
                if (isUpdated)
                {
                    string str = this.m_strStatus + this.m_strInf;
                    if (0 < str.Length)
                        this.m_dx.strTextTopLeft = str;
                    else
                        this.m_dx.strTextTopLeft = null;
                }
            }
            else
            {
                // When hidden, the corner text is cleared, but the Prev flags and m_strInf are
                // left as they were.
                this.m_dx.strTextTopLeft = null;
            }
        }

        /// 図形情報の表示文字列を更新する。
        private void updateStrDrawings()
        {
            if (this.m_isClosing || this.m_dx == null)
                return;

            // The shape list is hidden when drawings are off, during a slice drag unless the frame
            // setting allows it, or in the minimized state.
            if (!this.isDrawShow || (this.m_isDragSlice && !this.m_dv.frmMdi.isShowDrawDuringSliceDrag) || this.state == State.min)
            {
                this.m_dx.strTextTopRight = null;
                return;
            }
            List<coor.Shape2d> shOrg = this.m_lstShOrg;
            string str = "";
            if (shOrg != null && this.state != State.min)
            {
                // Shapes are numbered one-based by list position. Null entries are skipped but
                // keep their number, so [a, null, b] gives lines "1:" and "3:".
                for (int i = 0; i < shOrg.Count; i++)
                {
                    if (shOrg[i] != null)
                        str = str + (i + 1).ToString() + ": " + shOrg[i].strExp + "\n";
                }
            }
            //図形がなければ
            if (str.Length < 1)
                this.m_dx.strTextTopRight = FormView_str.updateStrDrawings_NoDrawings;
            else
                this.m_dx.strTextTopRight = str;
        }

        /// 読込進度情報を更新する。
        public void updateStrProgress()
        {
            if (this.m_isClosing || this.m_dx == null)
                return;
            if (this.m_slice == null)
                return;
            // While loading, only the times line and "Loading ..." are shown; no icon stage or
            // title marker is computed.
            if (this.m_dd.isLoading)
            {
                //表示するかどうか
                if (this.m_isProgShow && this.state != State.min)
                    this.m_dx.strTextBottomLeft = string.Format(FormView_str.updateText3_times, this.m_slice.iTimes) + "\nLoading ...";
                else
                    this.m_dx.strTextBottomLeft = null;
                return;
            }

            int iShown = 0;
            int iCount = 0;
            // The icon stage is recomputed only until it reaches all, and after that this block is
            // skipped.
            if (this.m_readProg != ReadProg.all)
            {
                ReadProg readProgN = ReadProg.little;
                int n = this.m_dd.lstlstSliceAll.Count;
                // If either per-column list is shorter than the column count, the stage stays at
                // little.
                if (this.m_dd.lstICount == null || this.m_dd.lstICount.Count < n || this.m_dd.lstIShown == null || this.m_dd.lstIShown.Count < n)
                {
                    readProgN = ReadProg.little;
                }
                else
                {
                    for (int i = 0; i < this.m_dd.lstlstSliceAll.Count; i++)
                    {
                        iCount += this.m_dd.lstICount[i];
                        iShown += this.m_dd.lstIShown[i];
                    }
                    // The thresholds work on shown over count summed across columns: 45/100 gives
                    // little, 60/100 half, 90/100 almost and 100/100 all. If both sums are 0, p is
                    // NaN, every comparison is false, and the stage becomes all.
                    double p = (double)iShown / (double)iCount;
                    if (p < 0.5)
                        readProgN = ReadProg.little;
                    else if (p < 0.8)
                        readProgN = ReadProg.half;
                    else if (iShown < iCount)
                        readProgN = ReadProg.almost;
                    else
                        readProgN = ReadProg.all;
                }
                // Icons change only when the stage changes, and little has no case, so it leaves
                // the icons as they are. An exception while setting icons is swallowed, and
                // m_readProg is still updated.
                if (this.m_readProg != readProgN)
                {
                    try
                    {
                        switch (readProgN)
                        {
                            case ReadProg.half:
                                this.Icon = dcm_viewer.Properties.Resources.orange_ball;
                                this.pboxIcon.Image = (Image)dcm_viewer.Properties.Resources.red16;
                                break;
                            case ReadProg.almost:
                                this.Icon = dcm_viewer.Properties.Resources.yellow_ball;
                                this.pboxIcon.Image = (Image)dcm_viewer.Properties.Resources.yellow16;
                                break;
                            case ReadProg.all:
                                this.Icon = dcm_viewer.Properties.Resources.green_ball;
                                this.pboxIcon.Image = (Image)dcm_viewer.Properties.Resources.green16;
                                break;
                        }
                    }
                    catch
                    {
                    }
                }
                this.m_readProg = readProgN;
            }

            //進捗度数表示
            string strProg = "[";
            string strTime = string.Format(FormView_str.updateText3_times, this.m_slice.iTimes) + "\n";
            iShown = 0;
            iCount = 0;
            string strColDesc = "";
            string strSpeed = "";
            // Builds one marker per column. The current column shows '*' while incomplete and '+'
            // when done; other columns show '\' with nothing shown, '/' when partial and '-' when
            // complete. Three columns (done, current partial, none) give "[-*\] ".
            for (int i = 0; i < this.m_dd.lstlstSliceAll.Count; i++)
            {
                if (this.m_dd.lstIShown != null && i < this.m_dd.lstIShown.Count)
                    iShown = this.m_dd.lstIShown[i];
                else
                    iShown = 0;
                if (this.m_dd.lstICount != null && i < this.m_dd.lstICount.Count)
                    iCount = this.m_dd.lstICount[i];
                else
                    iCount = 0;

                //プログレスバー と スピード
                if (this.m_dv.iIdxCol == i)
                {
                    if (iShown < iCount)
                        strProg += "*";
                    else
                        strProg += "+";
                }
                else if (iShown == 0)
                    strProg += "\\";
                else if (iShown < iCount)
                    strProg += "/";
                else
                    strProg += "-";

                //詳しい進捗度数表示
                if (this.m_isProgShow && this.m_dv.iIdxCol == i)
                {
                    // 名称
                    if (this.m_dd.lstStrColDesc != null && i < this.m_dd.lstStrColDesc.Count && this.m_dd.lstStrColDesc[i] != null)
                        strColDesc = this.m_dd.lstStrColDesc[i];
                    else
                        strColDesc = "*****";
                    // スピード
                    if (iShown == 0)
                        strSpeed = "\\";
                    else if (iShown < iCount)
                        strSpeed = "/";
                    else
                        strSpeed = "-";
                    // The detailed line is added only for the current column, so strTime holds at
                    // most one column line after the times line.
                    strTime = strTime + strColDesc + ": " + iShown.ToString() + " / " + iCount.ToString() + " " + strSpeed + "\n";
                }
            }
            strProg += "] ";
            // The title marker is updated even when the corner text is hidden below.
            this.m_strProgTitle = strProg;
            this.updateTitle();

            //表示するかどうか
            if (this.m_isDragSlice && !this.m_dv.frmMdi.isShowProgDuringSliceDrag)
            {
                this.m_dx.strTextBottomLeft = null;
                // Flags the progress text for a rebuild after the drag ends.
                this.m_isNewStrProg = true;
                return;
            }
            if (this.m_isProgShow && this.state != State.min)
                this.m_dx.strTextBottomLeft = strTime;
            else
                this.m_dx.strTextBottomLeft = null;
        }

        /// 融合情報の表示文字列を更新する。
        public void updateStrFusion()
        {
            if (this.m_isClosing || this.m_dx == null)
                return;
            if (this.m_slice == null)
                return;

            // A local copy is used so hiding during a drag or when minimized leaves m_isFuInfShow
            // unchanged.
            bool isFuInfShow = this.m_isFuInfShow;
            if (this.m_isDragSlice && !this.m_dv.frmMdi.isShowFuInfDuringSliceDrag)
                isFuInfShow = false;
            if (this.state == State.min)
                isFuInfShow = false;
            if (isFuInfShow)
            {
                if (this.m_fvFu == null)
                {
                    this.m_dx.strTextBottomRight = FormView_str.updateStrFusion_NoFusion;
                    return;
                }
                string str = String.Format(FormView_str.updateStrFusion_Guest,
                    this.m_fvFu.iViewNo.ToString(),
                    this.m_fvFu.strDirPath);
                str = str + "\n";
                // For the adj type, the stored m_iColFu is printed as is. The guest's column
                // description is added only when the index is within its list, followed by this
                // view's fusion WL/WW.
                if (this.m_typFu == typFusion.adj)
                {
                    str = str + (this.m_iColFu).ToString() + ". ";
                    if (this.m_fvFu.m_dd != null && 0 <= this.m_iColFu && this.m_iColFu < this.m_fvFu.m_dd.lstStrColDesc.Count)
                        str = str + this.m_fvFu.m_dd.lstStrColDesc[this.m_iColFu];
                    str = str + "WL:" + this.m_dv.wlwwFu.dWl.ToString() +
                            " WW:" + this.m_dv.wlwwFu.dWw.ToString() + "\n";
                }
                // The first argument is 1 minus alpha and the second is alpha, both as
                // percentages: fAlphaFusion 0.3 gives 70 and 30.
                str = str + String.Format(FormView_str.updateStrFusion_Per,
                        (1.0f - this.m_dx.fAlphaFusion) * 100.0f,
                        this.m_dx.fAlphaFusion * 100.0f);
                this.m_dx.strTextBottomRight = str;
            }
            else
            {
                this.m_dx.strTextBottomRight = null;
            }
        }

        /// this.m_dx.astrTextOriを設定する
        private bool updateOriFinish(string[] astrArg)
        {
            // Returns whether astrTextOri changed. A null argument clears it and reports a change
            // only if labels were set.
            if (astrArg == null)
            {
                if (this.m_dx.astrTextOri == null)
                    return false;
                this.m_dx.astrTextOri = null;
                return true;
            }
            //原画像のテキスト
            bool isChanged = false;
            // Any non-null astrArg must have at least four entries. The first four are compared by
            // string value, and a missing or short current array always counts as changed.
            if (this.m_dx.astrTextOri == null || this.m_dx.astrTextOri.Length < 4)
            {
                isChanged = true;
            }
            else
            {
                for (int i = 0; i <= 3; i++)
                {
                    if (this.m_dx.astrTextOri[i] != astrArg[i])
                    {
                        isChanged = true;
                        break;
                    }
                }
            }

            if (isChanged)
                this.m_dx.astrTextOri = astrArg;
            return isChanged;
        }

        /// this.m_dx.astrTextOriを設定する
        private bool updateOri()
        {
            if (this.m_slice == null || this.m_slice.df == null || !this.isOriShow)
                return this.updateOriFinish(null);

            //「先頭列・先頭行が画面のどこに来るか」という書き方をしているので、画想と逆の書き方になっている
            string strOrientationX = this.m_slice.df.strOrientationX;
            // A missing or empty orientation label is shown as "*".
            if (strOrientationX == null || strOrientationX.Length < 1)
                strOrientationX = "*";
            //「先頭列・先頭行が画面のどこに来るか」という書き方をしているので、画想と逆の書き方になっている
            string strOrientationY = this.m_slice.df.strOrientationY;
            if (strOrientationY == null || strOrientationY.Length < 1)
                strOrientationY = "*";
            string[] astrTextOri = new string[4];
            // The four label slots are indexed 0 to 3. The X label starts at slot 2 and the Y
            // label at slot 1, both shifted by iSpin, and mirroring moves the X label two more.
            // With iSpin 1 and mirror, X lands at (2+1+2)%4=1 and Y at 2. iSpin must be
            // non-negative, or the C# remainder is negative and the index is out of range.
            int i = 2 + this.m_dv.iSpin;
            if (this.m_dv.isMirror)
                i = i + 2;
            astrTextOri[i % 4] = strOrientationX;
            int j = 1 + this.m_dv.iSpin;
            astrTextOri[j % 4] = strOrientationY;

            // The shared finish step decides whether the labels differ and need a redraw.
            return this.updateOriFinish(astrTextOri);
        }
    }
}
