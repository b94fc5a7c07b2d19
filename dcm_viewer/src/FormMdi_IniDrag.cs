/*
 * Handlers for a settings menu that stores default drag, drawing, loupe and link options. Each
 * click copies a menu item's Checked state, a picked font or colour, or a chosen list step into
 * appSetting and calls Save at once, so every change is persisted on its own. Most options come in
 * pairs: a Desig item only records a flag, while the matching Mode, value or list item also tries
 * to apply the new value to the running session. That second step runs only when checkApplyAtOnce
 * returns false; when it returns true the handler stops right after saving. Most handlers catch
 * exceptions and report them through misc.Share.errMsgBox.
 */
using System;
using System.Windows.Forms;

namespace dcm_viewer {
    public partial class FormMdi : Form {
        #region wlww_drag_link
        /// <summary>
        /// Saves the link-mode flag and then, unless checkApplyAtOnce returns true, copies the same
        /// Checked state onto menuLDragImgWlwwOptLink so the live drag option matches the stored
        /// default.
        /// </summary>
        private void menuIniLDragWlwwLinkMode_Click(object sender, EventArgs e) {
            this.appSetting.isIniWlwwLinkMode = this.menuIniLDragWlwwLinkMode.Checked;
            this.appSetting.Save();
            // Returning here leaves the live menu item as it was; only the saved setting has
            // changed.
            if( this.checkApplyAtOnce() ) { return; }
            this.menuLDragImgWlwwOptLink.Checked = this.menuIniLDragWlwwLinkMode.Checked;
        }

        /// <summary>
        /// A Desig handler: it records only whether this option is designated and saves, and
        /// changes nothing in the current session.
        /// </summary>
        private void menuIniLDragWlwwKernelDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniWlwwKernelDesig = this.menuIniLDragWlwwKernelDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores the kernel mode flag and, when checkApplyAtOnce returns false, mirrors it onto
        /// menuLDragImgWlwwOptKernel.
        /// </summary>
        private void menuIniLDragWlwwKernelMode_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniWlwwKernelMode = this.menuIniLDragWlwwKernelMode.Checked;
                this.appSetting.Save();
                // Save has already run, so the stored value is the same whichever branch is taken
                // here.
                if( this.checkApplyAtOnce() ) { return; }
                this.menuLDragImgWlwwOptKernel.Checked = this.menuIniLDragWlwwKernelMode.Checked;
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        /// <summary>
        /// Records whether the study option is designated; note the setting field is
        /// isIniWlwwStudy, without the Desig suffix its neighbours use.
        /// </summary>
        private void menuIniLDragWlwwStudyDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniWlwwStudy = this.menuIniLDragWlwwStudyDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores the study mode flag, then mirrors it onto menuLDragImgWlwwOptStudy unless
        /// checkApplyAtOnce returns true.
        /// </summary>
        private void menuIniLDragWlwwStudyMode_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniWlwwStudyMode = this.menuIniLDragWlwwStudyMode.Checked;
                this.appSetting.Save();
                if( this.checkApplyAtOnce() ) { return; }
                this.menuLDragImgWlwwOptStudy.Checked = this.menuIniLDragWlwwStudyMode.Checked;
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        #endregion wlww_drag_link

        #region mag_drag_link
        /// <summary>
        /// Records only the designation flag for magnification linking and saves it.
        /// </summary>
        private void menuIniLDragMagLinkDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniMagLinkDesig = this.menuIniLDragMagLinkDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores the magnification link mode and, when not stopped by checkApplyAtOnce, copies it
        /// onto menuLDragImgMagOptLink.
        /// </summary>
        private void menuIniLDragMagLinkMode_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniMagLinkMode = this.menuIniLDragMagLinkMode.Checked;
                this.appSetting.Save();
                if( this.checkApplyAtOnce() ) { return; }
                this.menuLDragImgMagOptLink.Checked = this.menuIniLDragMagLinkMode.Checked;
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        /// <summary>
        /// Records only the designation flag for the magnification direction option.
        /// </summary>
        private void menuIniLDragMagDirecDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniMagDirecDesig = this.menuIniLDragMagDirecDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores the magnification direction mode and mirrors it onto menuLDragImgMagOptDirec
        /// unless checkApplyAtOnce returns true.
        /// </summary>
        private void menuIniLDragMagDirecMode_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniMagDirecMode = this.menuIniLDragMagDirecMode.Checked;
                this.appSetting.Save();
                if( this.checkApplyAtOnce() ) { return; }
                this.menuLDragImgMagOptDirec.Checked = this.menuIniLDragMagDirecMode.Checked;
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        /// <summary>
        /// Records only the designation flag for the magnification center option.
        /// </summary>
        private void menuIniLDragMagCenterDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniMagCenterDesig = this.menuIniLDragMagCenterDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores the magnification center mode and mirrors it onto menuLDragImgMagOptCenter unless
        /// checkApplyAtOnce returns true.
        /// </summary>
        private void menuIniLDragMagCenterMode_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniMagCenterMode = this.menuIniLDragMagCenterMode.Checked;
                this.appSetting.Save();
                if( this.checkApplyAtOnce() ) { return; }
                this.menuLDragImgMagOptCenter.Checked = this.menuIniLDragMagCenterMode.Checked;
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        #endregion mag_drag_link

        #region drawing_drag_link
        /// <summary>
        /// Records only the designation flag for the drawing font.
        /// </summary>
        private void menuIniLDragDrawingFontDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniDrawFontDesig = this.menuIniLDragDrawingFontDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Opens a FontDialog preset to the stored fontIniDrawFont; on OK the picked font is
        /// stored, saved and, unless checkApplyAtOnce returns true, handed to setDrawFont.
        /// </summary>
        private void menuIniLDragDrawingFontFont_Click(object sender, EventArgs e) {
            try {
                FontDialog fd = new FontDialog();
                fd.Font = this.appSetting.fontIniDrawFont;
                // Any result other than OK, such as Cancel, disposes the dialog and returns before
                // appSetting is touched.
                if( System.Windows.Forms.DialogResult.OK != fd.ShowDialog() ) { fd.Dispose(); return; }

                this.appSetting.fontIniDrawFont = fd.Font;
                this.appSetting.Save();
                if( this.checkApplyAtOnce() ) { return; }
                // Applies the picked font to the current drawing settings, not only to the stored
                // default.
                this.setDrawFont( fd.Font );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        /// <summary>
        /// Records only the designation flag for the drawing colour.
        /// </summary>
        private void menuIniLDragDrawingColorDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniDrawColDesig = this.menuIniLDragDrawingColorDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Opens a ColorDialog preset to colIniDrawCol; on OK the colour is stored, saved and,
        /// unless checkApplyAtOnce returns true, passed to setDrawColCol.
        /// </summary>
        private void menuIniLDragDrawingColorColor_Click(object sender, EventArgs e) {
            try {
                ColorDialog cd = new ColorDialog();
                cd.Color = this.appSetting.colIniDrawCol;
                // A non-OK result disposes the dialog and returns with the stored colour
                // unchanged.
                if( System.Windows.Forms.DialogResult.OK != cd.ShowDialog() ) { cd.Dispose(); return; }

                this.appSetting.colIniDrawCol = cd.Color;
                this.appSetting.Save();
                if( this.checkApplyAtOnce() ) { return; }
                this.setDrawColCol( cd.Color );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        /// <summary>
        /// Records only the designation flag for bold drawing.
        /// </summary>
        private void menuIniLDragDrawingBoldDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniDrawBoldDesig = this.menuIniLDragDrawingBoldDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores the bold mode and, instead of mirroring another menu item, passes the Checked
        /// state straight to setDrawBold when applying at once is not requested.
        /// </summary>
        private void menuIniLDragDrawingBoldMode_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniDrawBoldMode = this.menuIniLDragDrawingBoldMode.Checked;
                this.appSetting.Save();
                if( this.checkApplyAtOnce() ) { return; }
                this.setDrawBold( this.menuIniLDragDrawingBoldMode.Checked );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        /// <summary>
        /// Records only the designation flag for dashed drawing.
        /// </summary>
        private void menuIniLDragDrawingDashDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniDrawDashDesig = this.menuIniLDragDrawingDashDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores the dash mode and passes it to setDrawDash unless checkApplyAtOnce returns true.
        /// </summary>
        private void menuIniLDragDrawingDashMode_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniDrawDashMode = this.menuIniLDragDrawingDashMode.Checked;
                this.appSetting.Save();
                if( this.checkApplyAtOnce() ) { return; }
                this.setDrawDash( this.menuIniLDragDrawingDashMode.Checked );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        #endregion drawing_drag_link

        #region loupe_zoom
        /// <summary>
        /// Records only the designation flag for the loupe magnification.
        /// </summary>
        private void menuIniLDragLoupeMagDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLoupeMagDesig = this.menuIniLDragLoupeMagDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Makes the five magnification list items act as one choice: each is checked only when its
        /// LoupeMag equals louMagArg, so LoupeMag.x200 leaves only List200 checked, and a value
        /// matching none leaves all five unchecked.
        /// </summary>
        private void setIniLoupeMag(bool isGuiArg, LoupeMag louMagArg) {
            this.menuIniLDragLoupeMagList100.Checked = LoupeMag.x100 == louMagArg;
            this.menuIniLDragLoupeMagList150.Checked = LoupeMag.x150 == louMagArg;
            this.menuIniLDragLoupeMagList200.Checked = LoupeMag.x200 == louMagArg;
            this.menuIniLDragLoupeMagList300.Checked = LoupeMag.x300 == louMagArg;
            this.menuIniLDragLoupeMagList400.Checked = LoupeMag.x400 == louMagArg;
            // With isGuiArg false only the check marks move; nothing is saved or applied.
            if( isGuiArg ) {
                // Stores the enum's underlying integer, so the saved setting follows LoupeMag's
                // numbering.
                this.appSetting.iMagIniLoupeMag = (int) louMagArg;
                this.appSetting.Save();
                // The check marks are already updated before this point, so returning early still
                // leaves the menu showing the new choice.
                if( this.checkApplyAtOnce() ) { return; }
                this.setLoupeMag( louMagArg );
            }
        }
        /// <summary>
        /// Each list item passes its own LoupeMag with isGuiArg true, so a click both moves the
        /// check mark and saves the value.
        /// </summary>
        private void menuIniLDragLoupeMagList100_Click(object sender, EventArgs e) {
            try {
                this.setIniLoupeMag( true, LoupeMag.x100 );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        private void menuIniLDragLoupeMagList150_Click(object sender, EventArgs e) {
            try {
                this.setIniLoupeMag( true, LoupeMag.x150 );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        private void menuIniLDragLoupeMagList200_Click(object sender, EventArgs e) {
            try {
                this.setIniLoupeMag( true, LoupeMag.x200 );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        private void menuIniLDragLoupeMagList300_Click(object sender, EventArgs e) {
            try {
                this.setIniLoupeMag( true, LoupeMag.x300 );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        private void menuIniLDragLoupeMagList400_Click(object sender, EventArgs e) {
            try {
                this.setIniLoupeMag( true, LoupeMag.x400 );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        /// <summary>
        /// Records only the designation flag for the loupe size.
        /// </summary>
        private void menuIniLDragLoupeSizeDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLoupeSizeDesig = this.menuIniLDragLoupeSizeDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Same single-choice pattern as setIniLoupeMag for the four LoupeSize items:
        /// LoupeSize.x128 checks only List128, and the value is saved and applied only when
        /// isGuiArg is true.
        /// </summary>
        private void setIniLoupeSize(bool isGuiArg, LoupeSize louSzArg) {
            this.menuIniLDragLoupeSizeList64 .Checked = LoupeSize.x64  == louSzArg;
            this.menuIniLDragLoupeSizeList128.Checked = LoupeSize.x128 == louSzArg;
            this.menuIniLDragLoupeSizeList256.Checked = LoupeSize.x256 == louSzArg;
            this.menuIniLDragLoupeSizeList512.Checked = LoupeSize.x512 == louSzArg;
            if( isGuiArg ) {
                // The enum's underlying integer is what gets saved as sizeIniLoupeSize.
                this.appSetting.sizeIniLoupeSize = (int) louSzArg;
                this.appSetting.Save();
                if( this.checkApplyAtOnce() ) { return; }
                this.setLoupeSize( louSzArg );
            }
        }
        /// <summary>
        /// Each size item calls setIniLoupeSize with its own value and isGuiArg true.
        /// </summary>
        private void menuIniLDragLoupeSizeList64_Click(object sender, EventArgs e) {
            try {
                this.setIniLoupeSize( true, LoupeSize.x64 );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        private void menuIniLDragLoupeSizeList128_Click(object sender, EventArgs e) {
            try {
                this.setIniLoupeSize( true, LoupeSize.x128 );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        private void menuIniLDragLoupeSizeList256_Click(object sender, EventArgs e) {
            try {
                this.setIniLoupeSize( true, LoupeSize.x256 );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        private void menuIniLDragLoupeSizeList512_Click(object sender, EventArgs e) {
            try {
                this.setIniLoupeSize( true, LoupeSize.x512 );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        #endregion loupe_zoom

        #region LINK
        /// <summary>
        /// Records only the designation flag for link shifting.
        /// </summary>
        private void menuIniLDragLnkShiftDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLnkShiftDesig = this.menuIniLDragLnkShiftDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores the link shift mode and passes it to setLnkShift unless checkApplyAtOnce returns
        /// true.
        /// </summary>
        private void menuIniLDragLnkShiftMode_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLnkShiftMode = this.menuIniLDragLnkShiftMode.Checked;
                this.appSetting.Save();
                if( this.checkApplyAtOnce() ) { return; }
                this.setLnkShift( this.menuIniLDragLnkShiftMode.Checked );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        /// <summary>
        /// Records only the designation flag for link window settings.
        /// </summary>
        private void menuIniLDragLnkWlwwDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLnkWlwwDesig = this.menuIniLDragLnkWlwwDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores the link window mode and passes it to setLnkWlww unless checkApplyAtOnce returns
        /// true.
        /// </summary>
        private void menuIniLDragLnkWlwwMode_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLnkWlwwMode = this.menuIniLDragLnkWlwwMode.Checked;
                this.appSetting.Save();
                if( this.checkApplyAtOnce() ) { return; }
                this.setLnkWlww( this.menuIniLDragLnkWlwwMode.Checked );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        /// <summary>
        /// Records only the designation flag for link scaling.
        /// </summary>
        private void menuIniLDragLnkScaleDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLnkScaleDesig = this.menuIniLDragLnkScaleDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores the link scale mode and passes it to setLnkScale unless checkApplyAtOnce returns
        /// true.
        /// </summary>
        private void menuIniLDragLnkScaleMode_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLnkScaleMode = this.menuIniLDragLnkScaleMode.Checked;
                this.appSetting.Save();
                if( this.checkApplyAtOnce() ) { return; }
                this.setLnkScale( this.menuIniLDragLnkScaleMode.Checked );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        /// <summary>
        /// Records only the designation flag for the link colour.
        /// </summary>
        private void menuIniLDragLnkColorDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLnkColDesig = this.menuIniLDragLnkColorDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Opens a ColorDialog preset to colIniLnkCol; on OK the colour is stored, saved and,
        /// unless checkApplyAtOnce returns true, passed to setLnkCol.
        /// </summary>
        private void menuIniLDragLnkColorColor_Click(object sender, EventArgs e) {
            try {
                ColorDialog cd = new ColorDialog();
                cd.Color = this.appSetting.colIniLnkCol;
                // Any result other than OK disposes the dialog and returns with the stored link
                // colour unchanged.
                if( System.Windows.Forms.DialogResult.OK != cd.ShowDialog() ) { cd.Dispose(); return; }

                this.appSetting.colIniLnkCol = cd.Color;
                this.appSetting.Save();
                if( this.checkApplyAtOnce() ) { return; }
                this.setLnkCol( cd.Color );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        /// <summary>
        /// Records only the designation flag for bold link lines.
        /// </summary>
        private void menuIniLDragLnkBoldDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLnkBoldDesig = this.menuIniLDragLnkBoldDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores the link bold mode and passes it to setLnkBold unless checkApplyAtOnce returns
        /// true.
        /// </summary>
        private void menuIniLDragLnkBoldMode_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLnkBoldMode = this.menuIniLDragLnkBoldMode.Checked;
                this.appSetting.Save();
                if( this.checkApplyAtOnce() ) { return; }
                this.setLnkBold( this.menuIniLDragLnkBoldMode.Checked );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        /// <summary>
        /// Records only the designation flag for dashed link lines.
        /// </summary>
        private void menuIniLDragLnkDashDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLnkDashDesig = this.menuIniLDragLnkDashDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores the link dash mode and passes it to setLnkDash unless checkApplyAtOnce returns
        /// true.
        /// </summary>
        private void menuIniLDragLnkDashMode_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLnkDashMode = this.menuIniLDragLnkDashMode.Checked;
                this.appSetting.Save();
                if( this.checkApplyAtOnce() ) { return; }
                this.setLnkDash( this.menuIniLDragLnkDashMode.Checked );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        #endregion LINK
    }
}
