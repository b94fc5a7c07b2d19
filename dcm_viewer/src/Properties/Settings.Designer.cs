namespace dcm_viewer.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class Settings : global::misc.SettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Blue")]
        public global::System.Drawing.Color colCrossBack {
            get { return ((global::System.Drawing.Color)(this["colCrossBack"])); }
            set { this["colCrossBack"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
        public global::System.Drawing.Color colCrossFront {
            get { return ((global::System.Drawing.Color)(this["colCrossFront"])); }
            set { this["colCrossFront"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Lime")]
        public global::System.Drawing.Color colCrossPlane {
            get { return ((global::System.Drawing.Color)(this["colCrossPlane"])); }
            set { this["colCrossPlane"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
        public global::System.Drawing.Color colDraw {
            get { return ((global::System.Drawing.Color)(this["colDraw"])); }
            set { this["colDraw"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Cyan")]
        public global::System.Drawing.Color colFuInf {
            get { return ((global::System.Drawing.Color)(this["colFuInf"])); }
            set { this["colFuInf"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color colHeaderBack {
            get { return ((global::System.Drawing.Color)(this["colHeaderBack"])); }
            set { this["colHeaderBack"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public global::System.Drawing.Color colHeaderFore {
            get { return ((global::System.Drawing.Color)(this["colHeaderFore"])); }
            set { this["colHeaderFore"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
        public global::System.Drawing.Color colIniDrawCol {
            get { return ((global::System.Drawing.Color)(this["colIniDrawCol"])); }
            set { this["colIniDrawCol"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Lime")]
        public global::System.Drawing.Color colIniLnkCol {
            get { return ((global::System.Drawing.Color)(this["colIniLnkCol"])); }
            set { this["colIniLnkCol"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Lime")]
        public global::System.Drawing.Color colLnk {
            get { return ((global::System.Drawing.Color)(this["colLnk"])); }
            set { this["colLnk"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
        public global::System.Drawing.Color colOri {
            get { return ((global::System.Drawing.Color)(this["colOri"])); }
            set { this["colOri"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color colOverlay {
            get { return ((global::System.Drawing.Color)(this["colOverlay"])); }
            set { this["colOverlay"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Orange")]
        public global::System.Drawing.Color colProg {
            get { return ((global::System.Drawing.Color)(this["colProg"])); }
            set { this["colProg"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
        public global::System.Drawing.Color colRuler {
            get { return ((global::System.Drawing.Color)(this["colRuler"])); }
            set { this["colRuler"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ActiveCaption")]
        public global::System.Drawing.Color colViewBarActive {
            get { return ((global::System.Drawing.Color)(this["colViewBarActive"])); }
            set { this["colViewBarActive"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("InactiveCaption")]
        public global::System.Drawing.Color colViewBarInactive {
            get { return ((global::System.Drawing.Color)(this["colViewBarInactive"])); }
            set { this["colViewBarInactive"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("AppWorkspace")]
        public global::System.Drawing.Color colWndBg {
            get { return ((global::System.Drawing.Color)(this["colWndBg"])); }
            set { this["colWndBg"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double dMouseXSens {
            get { return ((double)(this["dMouseXSens"])); }
            set { this["dMouseXSens"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double dMouseYSens {
            get { return ((double)(this["dMouseYSens"])); }
            set { this["dMouseYSens"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal decDrawCommentSlideDecPlace {
            get { return ((decimal)(this["decDrawCommentSlideDecPlace"])); }
            set { this["decDrawCommentSlideDecPlace"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public decimal decDrawCommentSlideMax {
            get { return ((decimal)(this["decDrawCommentSlideMax"])); }
            set { this["decDrawCommentSlideMax"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal decDrawCommentSlideMin {
            get { return ((decimal)(this["decDrawCommentSlideMin"])); }
            set { this["decDrawCommentSlideMin"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public decimal decDrawCommentSlideVal {
            get { return ((decimal)(this["decDrawCommentSlideVal"])); }
            set { this["decDrawCommentSlideVal"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime dtInstall {
            get { return ((global::System.DateTime)(this["dtInstall"])); }
            set { this["dtInstall"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DejaVu Sans, 9pt")]
        public global::System.Drawing.Font fontBar {
            get { return ((global::System.Drawing.Font)(this["fontBar"])); }
            set { this["fontBar"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DejaVu Sans, 9pt")]
        public global::System.Drawing.Font fontDraw {
            get { return ((global::System.Drawing.Font)(this["fontDraw"])); }
            set { this["fontDraw"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DejaVu Sans, 9pt")]
        public global::System.Drawing.Font fontFuInf {
            get { return ((global::System.Drawing.Font)(this["fontFuInf"])); }
            set { this["fontFuInf"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DejaVu Sans Mono, 9pt")]
        public global::System.Drawing.Font fontHeader {
            get { return ((global::System.Drawing.Font)(this["fontHeader"])); }
            set { this["fontHeader"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DejaVu Sans, 9pt")]
        public global::System.Drawing.Font fontIniDrawFont {
            get { return ((global::System.Drawing.Font)(this["fontIniDrawFont"])); }
            set { this["fontIniDrawFont"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DejaVu Sans, 8pt")]
        public global::System.Drawing.Font fontLoupe32 {
            get { return ((global::System.Drawing.Font)(this["fontLoupe32"])); }
            set { this["fontLoupe32"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DejaVu Sans, 12pt")]
        public global::System.Drawing.Font fontLoupe64 {
            get { return ((global::System.Drawing.Font)(this["fontLoupe64"])); }
            set { this["fontLoupe64"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DejaVu Sans, 9pt")]
        public global::System.Drawing.Font fontOri {
            get { return ((global::System.Drawing.Font)(this["fontOri"])); }
            set { this["fontOri"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DejaVu Sans, 9pt")]
        public global::System.Drawing.Font fontOverlay {
            get { return ((global::System.Drawing.Font)(this["fontOverlay"])); }
            set { this["fontOverlay"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DejaVu Sans, 9pt")]
        public global::System.Drawing.Font fontProg {
            get { return ((global::System.Drawing.Font)(this["fontProg"])); }
            set { this["fontProg"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int iDrawCommentCapCancel {
            get { return ((int)(this["iDrawCommentCapCancel"])); }
            set { this["iDrawCommentCapCancel"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int iFpsNum0 {
            get { return ((int)(this["iFpsNum0"])); }
            set { this["iFpsNum0"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int iFpsNum1 {
            get { return ((int)(this["iFpsNum1"])); }
            set { this["iFpsNum1"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int iFpsNum2 {
            get { return ((int)(this["iFpsNum2"])); }
            set { this["iFpsNum2"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int iFpsNum3 {
            get { return ((int)(this["iFpsNum3"])); }
            set { this["iFpsNum3"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int iFpsNum4 {
            get { return ((int)(this["iFpsNum4"])); }
            set { this["iFpsNum4"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int iFpsNum5 {
            get { return ((int)(this["iFpsNum5"])); }
            set { this["iFpsNum5"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int iFpsNum6 {
            get { return ((int)(this["iFpsNum6"])); }
            set { this["iFpsNum6"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int iFpsNum7 {
            get { return ((int)(this["iFpsNum7"])); }
            set { this["iFpsNum7"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int iFpsNum8 {
            get { return ((int)(this["iFpsNum8"])); }
            set { this["iFpsNum8"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int iFpsNum9 {
            get { return ((int)(this["iFpsNum9"])); }
            set { this["iFpsNum9"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int iIniHist {
            get { return ((int)(this["iIniHist"])); }
            set { this["iIniHist"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int iIniViewCapImgFmt {
            get { return ((int)(this["iIniViewCapImgFmt"])); }
            set { this["iIniViewCapImgFmt"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int iLayIcon {
            get { return ((int)(this["iLayIcon"])); }
            set { this["iLayIcon"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iMagIniLoupeMag {
            get { return ((int)(this["iMagIniLoupeMag"])); }
            set { this["iMagIniLoupeMag"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iMagLoupe {
            get { return ((int)(this["iMagLoupe"])); }
            set { this["iMagLoupe"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iMemMax {
            get { return ((int)(this["iMemMax"])); }
            set { this["iMemMax"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iNumAppIns {
            get { return ((int)(this["iNumAppIns"])); }
            set { this["iNumAppIns"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iNumInstall {
            get { return ((int)(this["iNumInstall"])); }
            set { this["iNumInstall"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iOptNum0 {
            get { return ((int)(this["iOptNum0"])); }
            set { this["iOptNum0"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iOptNum1 {
            get { return ((int)(this["iOptNum1"])); }
            set { this["iOptNum1"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iOptNum2 {
            get { return ((int)(this["iOptNum2"])); }
            set { this["iOptNum2"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iOptNum3 {
            get { return ((int)(this["iOptNum3"])); }
            set { this["iOptNum3"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iOptNum4 {
            get { return ((int)(this["iOptNum4"])); }
            set { this["iOptNum4"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iOptNum5 {
            get { return ((int)(this["iOptNum5"])); }
            set { this["iOptNum5"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iOptNum6 {
            get { return ((int)(this["iOptNum6"])); }
            set { this["iOptNum6"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iOptNum7 {
            get { return ((int)(this["iOptNum7"])); }
            set { this["iOptNum7"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iOptNum8 {
            get { return ((int)(this["iOptNum8"])); }
            set { this["iOptNum8"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iOptNum9 {
            get { return ((int)(this["iOptNum9"])); }
            set { this["iOptNum9"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int iPfmcIntervalMsec {
            get { return ((int)(this["iPfmcIntervalMsec"])); }
            set { this["iPfmcIntervalMsec"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int iPfmcLatMsec {
            get { return ((int)(this["iPfmcLatMsec"])); }
            set { this["iPfmcLatMsec"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iPfmcWait {
            get { return ((int)(this["iPfmcWait"])); }
            set { this["iPfmcWait"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int iWidOverlay {
            get { return ((int)(this["iWidOverlay"])); }
            set { this["iWidOverlay"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int iXLayout {
            get { return ((int)(this["iXLayout"])); }
            set { this["iXLayout"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int iYLayout {
            get { return ((int)(this["iYLayout"])); }
            set { this["iYLayout"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("HighQualityBicubic")]
        public global::System.Drawing.Drawing2D.InterpolationMode ipMode {
            get { return ((global::System.Drawing.Drawing2D.InterpolationMode)(this["ipMode"])); }
            set { this["ipMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NearestNeighbor")]
        public global::System.Drawing.Drawing2D.InterpolationMode ipModeDrag {
            get { return ((global::System.Drawing.Drawing2D.InterpolationMode)(this["ipModeDrag"])); }
            set { this["ipModeDrag"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isAutoLayout {
            get { return ((bool)(this["isAutoLayout"])); }
            set { this["isAutoLayout"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isCacheFileImg {
            get { return ((bool)(this["isCacheFileImg"])); }
            set { this["isCacheFileImg"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isCacheMemBmp {
            get { return ((bool)(this["isCacheMemBmp"])); }
            set { this["isCacheMemBmp"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isCacheMemDcm {
            get { return ((bool)(this["isCacheMemDcm"])); }
            set { this["isCacheMemDcm"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isCacheMemImg {
            get { return ((bool)(this["isCacheMemImg"])); }
            set { this["isCacheMemImg"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isCrossBackBold {
            get { return ((bool)(this["isCrossBackBold"])); }
            set { this["isCrossBackBold"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isCrossBackDash {
            get { return ((bool)(this["isCrossBackDash"])); }
            set { this["isCrossBackDash"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isCrossFrontBold {
            get { return ((bool)(this["isCrossFrontBold"])); }
            set { this["isCrossFrontBold"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isCrossFrontDash {
            get { return ((bool)(this["isCrossFrontDash"])); }
            set { this["isCrossFrontDash"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isCrossPlaneBold {
            get { return ((bool)(this["isCrossPlaneBold"])); }
            set { this["isCrossPlaneBold"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isCrossPlaneDash {
            get { return ((bool)(this["isCrossPlaneDash"])); }
            set { this["isCrossPlaneDash"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isDrawBold {
            get { return ((bool)(this["isDrawBold"])); }
            set { this["isDrawBold"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isDrawCommentCap {
            get { return ((bool)(this["isDrawCommentCap"])); }
            set { this["isDrawCommentCap"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isDrawCommentCircle {
            get { return ((bool)(this["isDrawCommentCircle"])); }
            set { this["isDrawCommentCircle"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isDrawCommentLine {
            get { return ((bool)(this["isDrawCommentLine"])); }
            set { this["isDrawCommentLine"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isDrawCommentPoint {
            get { return ((bool)(this["isDrawCommentPoint"])); }
            set { this["isDrawCommentPoint"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isDrawCommentPolygon {
            get { return ((bool)(this["isDrawCommentPolygon"])); }
            set { this["isDrawCommentPolygon"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isDrawCommentSlide {
            get { return ((bool)(this["isDrawCommentSlide"])); }
            set { this["isDrawCommentSlide"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isDrawCommentText {
            get { return ((bool)(this["isDrawCommentText"])); }
            set { this["isDrawCommentText"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isDrawCommentTxtB {
            get { return ((bool)(this["isDrawCommentTxtB"])); }
            set { this["isDrawCommentTxtB"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isDrawDash {
            get { return ((bool)(this["isDrawDash"])); }
            set { this["isDrawDash"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isDrawShow {
            get { return ((bool)(this["isDrawShow"])); }
            set { this["isDrawShow"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isDx {
            get { return ((bool)(this["isDx"])); }
            set { this["isDx"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isFuInfShow {
            get { return ((bool)(this["isFuInfShow"])); }
            set { this["isFuInfShow"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isHiddenEx {
            get { return ((bool)(this["isHiddenEx"])); }
            set { this["isHiddenEx"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniDrawBoldDesig {
            get { return ((bool)(this["isIniDrawBoldDesig"])); }
            set { this["isIniDrawBoldDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniDrawBoldMode {
            get { return ((bool)(this["isIniDrawBoldMode"])); }
            set { this["isIniDrawBoldMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniDrawColDesig {
            get { return ((bool)(this["isIniDrawColDesig"])); }
            set { this["isIniDrawColDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniDrawDashDesig {
            get { return ((bool)(this["isIniDrawDashDesig"])); }
            set { this["isIniDrawDashDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniDrawDashMode {
            get { return ((bool)(this["isIniDrawDashMode"])); }
            set { this["isIniDrawDashMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniDrawFontDesig {
            get { return ((bool)(this["isIniDrawFontDesig"])); }
            set { this["isIniDrawFontDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLnkBoldDesig {
            get { return ((bool)(this["isIniLnkBoldDesig"])); }
            set { this["isIniLnkBoldDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLnkBoldMode {
            get { return ((bool)(this["isIniLnkBoldMode"])); }
            set { this["isIniLnkBoldMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLnkColDesig {
            get { return ((bool)(this["isIniLnkColDesig"])); }
            set { this["isIniLnkColDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLnkDashDesig {
            get { return ((bool)(this["isIniLnkDashDesig"])); }
            set { this["isIniLnkDashDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLnkDashMode {
            get { return ((bool)(this["isIniLnkDashMode"])); }
            set { this["isIniLnkDashMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLnkScaleDesig {
            get { return ((bool)(this["isIniLnkScaleDesig"])); }
            set { this["isIniLnkScaleDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLnkScaleMode {
            get { return ((bool)(this["isIniLnkScaleMode"])); }
            set { this["isIniLnkScaleMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLnkShiftDesig {
            get { return ((bool)(this["isIniLnkShiftDesig"])); }
            set { this["isIniLnkShiftDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLnkShiftMode {
            get { return ((bool)(this["isIniLnkShiftMode"])); }
            set { this["isIniLnkShiftMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLnkWlwwDesig {
            get { return ((bool)(this["isIniLnkWlwwDesig"])); }
            set { this["isIniLnkWlwwDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLnkWlwwMode {
            get { return ((bool)(this["isIniLnkWlwwMode"])); }
            set { this["isIniLnkWlwwMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLogPlayDirDesig {
            get { return ((bool)(this["isIniLogPlayDirDesig"])); }
            set { this["isIniLogPlayDirDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLogPlayLosslessDesig {
            get { return ((bool)(this["isIniLogPlayLosslessDesig"])); }
            set { this["isIniLogPlayLosslessDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLogPlayLosslessOnOff {
            get { return ((bool)(this["isIniLogPlayLosslessOnOff"])); }
            set { this["isIniLogPlayLosslessOnOff"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLogPlayWndSzPosDesig {
            get { return ((bool)(this["isIniLogPlayWndSzPosDesig"])); }
            set { this["isIniLogPlayWndSzPosDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLogPlayWndSzPosOnOff {
            get { return ((bool)(this["isIniLogPlayWndSzPosOnOff"])); }
            set { this["isIniLogPlayWndSzPosOnOff"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLogRecDirDesig {
            get { return ((bool)(this["isIniLogRecDirDesig"])); }
            set { this["isIniLogRecDirDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLoupeMagDesig {
            get { return ((bool)(this["isIniLoupeMagDesig"])); }
            set { this["isIniLoupeMagDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniLoupeSizeDesig {
            get { return ((bool)(this["isIniLoupeSizeDesig"])); }
            set { this["isIniLoupeSizeDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniMagCenterDesig {
            get { return ((bool)(this["isIniMagCenterDesig"])); }
            set { this["isIniMagCenterDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniMagCenterMode {
            get { return ((bool)(this["isIniMagCenterMode"])); }
            set { this["isIniMagCenterMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniMagDirecDesig {
            get { return ((bool)(this["isIniMagDirecDesig"])); }
            set { this["isIniMagDirecDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniMagDirecMode {
            get { return ((bool)(this["isIniMagDirecMode"])); }
            set { this["isIniMagDirecMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniMagLinkDesig {
            get { return ((bool)(this["isIniMagLinkDesig"])); }
            set { this["isIniMagLinkDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniMagLinkMode {
            get { return ((bool)(this["isIniMagLinkMode"])); }
            set { this["isIniMagLinkMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniPosLinkDesig {
            get { return ((bool)(this["isIniPosLinkDesig"])); }
            set { this["isIniPosLinkDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniPosLinkMode {
            get { return ((bool)(this["isIniPosLinkMode"])); }
            set { this["isIniPosLinkMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniReadDcmFileDesig {
            get { return ((bool)(this["isIniReadDcmFileDesig"])); }
            set { this["isIniReadDcmFileDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniReadStudyDirDesig {
            get { return ((bool)(this["isIniReadStudyDirDesig"])); }
            set { this["isIniReadStudyDirDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniSliceDrawDragDesig {
            get { return ((bool)(this["isIniSliceDrawDragDesig"])); }
            set { this["isIniSliceDrawDragDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniSliceDrawDragMode {
            get { return ((bool)(this["isIniSliceDrawDragMode"])); }
            set { this["isIniSliceDrawDragMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniSliceFuInfDragDesig {
            get { return ((bool)(this["isIniSliceFuInfDragDesig"])); }
            set { this["isIniSliceFuInfDragDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniSliceFuInfDragMode {
            get { return ((bool)(this["isIniSliceFuInfDragMode"])); }
            set { this["isIniSliceFuInfDragMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniSliceInfDragDesig {
            get { return ((bool)(this["isIniSliceInfDragDesig"])); }
            set { this["isIniSliceInfDragDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniSliceInfDragMode {
            get { return ((bool)(this["isIniSliceInfDragMode"])); }
            set { this["isIniSliceInfDragMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniSliceLinkDesig {
            get { return ((bool)(this["isIniSliceLinkDesig"])); }
            set { this["isIniSliceLinkDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniSliceLinkDragDesig {
            get { return ((bool)(this["isIniSliceLinkDragDesig"])); }
            set { this["isIniSliceLinkDragDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniSliceLinkDragMode {
            get { return ((bool)(this["isIniSliceLinkDragMode"])); }
            set { this["isIniSliceLinkDragMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniSliceLinkMiniDesig {
            get { return ((bool)(this["isIniSliceLinkMiniDesig"])); }
            set { this["isIniSliceLinkMiniDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniSliceLinkMiniMode {
            get { return ((bool)(this["isIniSliceLinkMiniMode"])); }
            set { this["isIniSliceLinkMiniMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniSliceLinkMode {
            get { return ((bool)(this["isIniSliceLinkMode"])); }
            set { this["isIniSliceLinkMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniSliceProgDragDesig {
            get { return ((bool)(this["isIniSliceProgDragDesig"])); }
            set { this["isIniSliceProgDragDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniSliceProgDragMode {
            get { return ((bool)(this["isIniSliceProgDragMode"])); }
            set { this["isIniSliceProgDragMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniViewCapCall {
            get { return ((bool)(this["isIniViewCapCall"])); }
            set { this["isIniViewCapCall"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniViewCapClip {
            get { return ((bool)(this["isIniViewCapClip"])); }
            set { this["isIniViewCapClip"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniViewCapDcmvc {
            get { return ((bool)(this["isIniViewCapDcmvc"])); }
            set { this["isIniViewCapDcmvc"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniViewCapHeader {
            get { return ((bool)(this["isIniViewCapHeader"])); }
            set { this["isIniViewCapHeader"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isIniViewCapImg {
            get { return ((bool)(this["isIniViewCapImg"])); }
            set { this["isIniViewCapImg"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isIniViewCapSuffix {
            get { return ((bool)(this["isIniViewCapSuffix"])); }
            set { this["isIniViewCapSuffix"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniViewCross {
            get { return ((bool)(this["isIniViewCross"])); }
            set { this["isIniViewCross"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniViewSaveDesig {
            get { return ((bool)(this["isIniViewSaveDesig"])); }
            set { this["isIniViewSaveDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniWlwwKernelDesig {
            get { return ((bool)(this["isIniWlwwKernelDesig"])); }
            set { this["isIniWlwwKernelDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniWlwwKernelMode {
            get { return ((bool)(this["isIniWlwwKernelMode"])); }
            set { this["isIniWlwwKernelMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniWlwwLinkDesig {
            get { return ((bool)(this["isIniWlwwLinkDesig"])); }
            set { this["isIniWlwwLinkDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniWlwwLinkMode {
            get { return ((bool)(this["isIniWlwwLinkMode"])); }
            set { this["isIniWlwwLinkMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniWlwwStudy {
            get { return ((bool)(this["isIniWlwwStudy"])); }
            set { this["isIniWlwwStudy"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniWlwwStudyMode {
            get { return ((bool)(this["isIniWlwwStudyMode"])); }
            set { this["isIniWlwwStudyMode"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniWndClockDesig {
            get { return ((bool)(this["isIniWndClockDesig"])); }
            set { this["isIniWndClockDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniWndClockOnOff {
            get { return ((bool)(this["isIniWndClockOnOff"])); }
            set { this["isIniWndClockOnOff"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniWndMemoryDesig {
            get { return ((bool)(this["isIniWndMemoryDesig"])); }
            set { this["isIniWndMemoryDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniWndMemoryOnOff {
            get { return ((bool)(this["isIniWndMemoryOnOff"])); }
            set { this["isIniWndMemoryOnOff"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniWndPlayDesig {
            get { return ((bool)(this["isIniWndPlayDesig"])); }
            set { this["isIniWndPlayDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniWndPlayOnOff {
            get { return ((bool)(this["isIniWndPlayOnOff"])); }
            set { this["isIniWndPlayOnOff"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniWndTopDesig {
            get { return ((bool)(this["isIniWndTopDesig"])); }
            set { this["isIniWndTopDesig"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isIniWndTopOnOff {
            get { return ((bool)(this["isIniWndTopOnOff"])); }
            set { this["isIniWndTopOnOff"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isLnkBold {
            get { return ((bool)(this["isLnkBold"])); }
            set { this["isLnkBold"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isLnkDash {
            get { return ((bool)(this["isLnkDash"])); }
            set { this["isLnkDash"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isLnkNum0 {
            get { return ((bool)(this["isLnkNum0"])); }
            set { this["isLnkNum0"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isLnkNum1 {
            get { return ((bool)(this["isLnkNum1"])); }
            set { this["isLnkNum1"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isLnkNum2 {
            get { return ((bool)(this["isLnkNum2"])); }
            set { this["isLnkNum2"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isLnkNum3 {
            get { return ((bool)(this["isLnkNum3"])); }
            set { this["isLnkNum3"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isLnkNum4 {
            get { return ((bool)(this["isLnkNum4"])); }
            set { this["isLnkNum4"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isLnkNum5 {
            get { return ((bool)(this["isLnkNum5"])); }
            set { this["isLnkNum5"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isLnkNum6 {
            get { return ((bool)(this["isLnkNum6"])); }
            set { this["isLnkNum6"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isLnkNum7 {
            get { return ((bool)(this["isLnkNum7"])); }
            set { this["isLnkNum7"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isLnkNum8 {
            get { return ((bool)(this["isLnkNum8"])); }
            set { this["isLnkNum8"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isLnkNum9 {
            get { return ((bool)(this["isLnkNum9"])); }
            set { this["isLnkNum9"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isLnkScale {
            get { return ((bool)(this["isLnkScale"])); }
            set { this["isLnkScale"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isLnkShift {
            get { return ((bool)(this["isLnkShift"])); }
            set { this["isLnkShift"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isLnkWlww {
            get { return ((bool)(this["isLnkWlww"])); }
            set { this["isLnkWlww"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isLogPlayLossless {
            get { return ((bool)(this["isLogPlayLossless"])); }
            set { this["isLogPlayLossless"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isLogPlayWndSzPos {
            get { return ((bool)(this["isLogPlayWndSzPos"])); }
            set { this["isLogPlayWndSzPos"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isMagCenter {
            get { return ((bool)(this["isMagCenter"])); }
            set { this["isMagCenter"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isMagDirec {
            get { return ((bool)(this["isMagDirec"])); }
            set { this["isMagDirec"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isMagLink {
            get { return ((bool)(this["isMagLink"])); }
            set { this["isMagLink"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isMdiBarHideOnMax {
            get { return ((bool)(this["isMdiBarHideOnMax"])); }
            set { this["isMdiBarHideOnMax"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isMenuIniViewFusionGammaBase {
            get { return ((bool)(this["isMenuIniViewFusionGammaBase"])); }
            set { this["isMenuIniViewFusionGammaBase"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isMenuIniViewFusionGammaMdi {
            get { return ((bool)(this["isMenuIniViewFusionGammaMdi"])); }
            set { this["isMenuIniViewFusionGammaMdi"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isMenuIniViewGammaMdi {
            get { return ((bool)(this["isMenuIniViewGammaMdi"])); }
            set { this["isMenuIniViewGammaMdi"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isNoDrop {
            get { return ((bool)(this["isNoDrop"])); }
            set { this["isNoDrop"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isNumCine {
            get { return ((bool)(this["isNumCine"])); }
            set { this["isNumCine"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isOriShow {
            get { return ((bool)(this["isOriShow"])); }
            set { this["isOriShow"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isOverlayShow {
            get { return ((bool)(this["isOverlayShow"])); }
            set { this["isOverlayShow"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isPfmcLat {
            get { return ((bool)(this["isPfmcLat"])); }
            set { this["isPfmcLat"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isPixOverlay {
            get { return ((bool)(this["isPixOverlay"])); }
            set { this["isPixOverlay"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isPosLink {
            get { return ((bool)(this["isPosLink"])); }
            set { this["isPosLink"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isProgShow {
            get { return ((bool)(this["isProgShow"])); }
            set { this["isProgShow"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isResident {
            get { return ((bool)(this["isResident"])); }
            set { this["isResident"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isRulerShow {
            get { return ((bool)(this["isRulerShow"])); }
            set { this["isRulerShow"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isSliceDrawDrag {
            get { return ((bool)(this["isSliceDrawDrag"])); }
            set { this["isSliceDrawDrag"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isSliceFuInfDrag {
            get { return ((bool)(this["isSliceFuInfDrag"])); }
            set { this["isSliceFuInfDrag"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isSliceInfDrag {
            get { return ((bool)(this["isSliceInfDrag"])); }
            set { this["isSliceInfDrag"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isSliceLink {
            get { return ((bool)(this["isSliceLink"])); }
            set { this["isSliceLink"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isSliceLinkDrag {
            get { return ((bool)(this["isSliceLinkDrag"])); }
            set { this["isSliceLinkDrag"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isSliceProgDrag {
            get { return ((bool)(this["isSliceProgDrag"])); }
            set { this["isSliceProgDrag"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isTitleShort {
            get { return ((bool)(this["isTitleShort"])); }
            set { this["isTitleShort"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool isTitleShow {
            get { return ((bool)(this["isTitleShow"])); }
            set { this["isTitleShow"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isViewBarCustom {
            get { return ((bool)(this["isViewBarCustom"])); }
            set { this["isViewBarCustom"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isWlwwKernel {
            get { return ((bool)(this["isWlwwKernel"])); }
            set { this["isWlwwKernel"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isWlwwLink {
            get { return ((bool)(this["isWlwwLink"])); }
            set { this["isWlwwLink"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isWlwwStudy {
            get { return ((bool)(this["isWlwwStudy"])); }
            set { this["isWlwwStudy"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isWndBgPict {
            get { return ((bool)(this["isWndBgPict"])); }
            set { this["isWndBgPict"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isWndClock {
            get { return ((bool)(this["isWndClock"])); }
            set { this["isWndClock"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isWndMemory {
            get { return ((bool)(this["isWndMemory"])); }
            set { this["isWndMemory"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isWndPlay {
            get { return ((bool)(this["isWndPlay"])); }
            set { this["isWndPlay"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool isWndTop {
            get { return ((bool)(this["isWndTop"])); }
            set { this["isWndTop"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point ptFormMdi {
            get { return ((global::System.Drawing.Point)(this["ptFormMdi"])); }
            set { this["ptFormMdi"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int sizeIniLoupeSize {
            get { return ((int)(this["sizeIniLoupeSize"])); }
            set { this["sizeIniLoupeSize"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int sizeLoupe {
            get { return ((int)(this["sizeLoupe"])); }
            set { this["sizeLoupe"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strDirEx {
            get { return ((string)(this["strDirEx"])); }
            set { this["strDirEx"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strDrawCommentText {
            get { return ((string)(this["strDrawCommentText"])); }
            set { this["strDrawCommentText"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strImgWndBg {
            get { return ((string)(this["strImgWndBg"])); }
            set { this["strImgWndBg"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("{PTNAME} {STMODAL} {SEID}")]
        public string strInfMini {
            get { return ((string)(this["strInfMini"])); }
            set { this["strInfMini"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strIniLang {
            get { return ((string)(this["strIniLang"])); }
            set { this["strIniLang"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strIniLogPlayDir {
            get { return ((string)(this["strIniLogPlayDir"])); }
            set { this["strIniLogPlayDir"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strIniLogRecDir {
            get { return ((string)(this["strIniLogRecDir"])); }
            set { this["strIniLogRecDir"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strIniReadDcmFileDir {
            get { return ((string)(this["strIniReadDcmFileDir"])); }
            set { this["strIniReadDcmFileDir"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strIniReadStudyDir {
            get { return ((string)(this["strIniReadStudyDir"])); }
            set { this["strIniReadStudyDir"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strIniViewCacheFolder {
            get { return ((string)(this["strIniViewCacheFolder"])); }
            set { this["strIniViewCacheFolder"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("cap")]
        public string strIniViewCapBaseName {
            get { return ((string)(this["strIniViewCapBaseName"])); }
            set { this["strIniViewCapBaseName"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("{PTID},{PTNAME},{STDATE},{STMODAL},{SEID},{INID}")]
        public string strIniViewCapContents {
            get { return ((string)(this["strIniViewCapContents"])); }
            set { this["strIniViewCapContents"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strIniViewCapDir {
            get { return ((string)(this["strIniViewCapDir"])); }
            set { this["strIniViewCapDir"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strIniViewCapProgArg {
            get { return ((string)(this["strIniViewCapProgArg"])); }
            set { this["strIniViewCapProgArg"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strIniViewCapProgPath {
            get { return ((string)(this["strIniViewCapProgPath"])); }
            set { this["strIniViewCapProgPath"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4,2,7,1,1,3,7,1,0,0,0,0")]
        public string strIniViewDragList {
            get { return ((string)(this["strIniViewDragList"])); }
            set { this["strIniViewDragList"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strIniViewSaveDir {
            get { return ((string)(this["strIniViewSaveDir"])); }
            set { this["strIniViewSaveDir"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0,1,3,4")]
        public string strIniViewWheelList {
            get { return ((string)(this["strIniViewWheelList"])); }
            set { this["strIniViewWheelList"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("default:Soft tissue=40,400|Lung=-600,1500|Bone=300,1500|Brain=40,80")]
        public string strIniViewWlwwList {
            get { return ((string)(this["strIniViewWlwwList"])); }
            set { this["strIniViewWlwwList"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("default:0010,0010|0010,0020|0008,0020|0008,0060|0008,103e|before_database|zoom|fov")]
        public string strOverlaySetting {
            get { return ((string)(this["strOverlaySetting"])); }
            set { this["strOverlaySetting"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strPrevLogPlayFile {
            get { return ((string)(this["strPrevLogPlayFile"])); }
            set { this["strPrevLogPlayFile"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strPrevLogRecFile {
            get { return ((string)(this["strPrevLogRecFile"])); }
            set { this["strPrevLogRecFile"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strPrevReadDcmFile {
            get { return ((string)(this["strPrevReadDcmFile"])); }
            set { this["strPrevReadDcmFile"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strPrevReadStudyDir {
            get { return ((string)(this["strPrevReadStudyDir"])); }
            set { this["strPrevReadStudyDir"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string strSaveDir {
            get { return ((string)(this["strSaveDir"])); }
            set { this["strSaveDir"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.5,256")]
        public string strWlwwDefault {
            get { return ((string)(this["strWlwwDefault"])); }
            set { this["strWlwwDefault"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("420, 440")]
        public global::System.Drawing.Size szDrawCommentCfg {
            get { return ((global::System.Drawing.Size)(this["szDrawCommentCfg"])); }
            set { this["szDrawCommentCfg"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1024, 768")]
        public global::System.Drawing.Size szFormMdi {
            get { return ((global::System.Drawing.Size)(this["szFormMdi"])); }
            set { this["szFormMdi"] = value; }
        }
    }
}
