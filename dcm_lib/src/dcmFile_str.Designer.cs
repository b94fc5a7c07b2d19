namespace dcm_lib {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class dcmFile_str {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal dcmFile_str() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("dcm_lib.dcmFile-str", typeof(dcmFile_str).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string _EX_MSG {
            get {
                return ResourceManager.GetString("_EX_MSG", resourceCulture);
            }
        }
        
        internal static string _FILE {
            get {
                return ResourceManager.GetString("_FILE", resourceCulture);
            }
        }
        
        internal static string _FILE1 {
            get {
                return ResourceManager.GetString("_FILE1", resourceCulture);
            }
        }
        
        internal static string _FILE2 {
            get {
                return ResourceManager.GetString("_FILE2", resourceCulture);
            }
        }
        
        internal static string cacheImgInFile_CachePathInvalid {
            get {
                return ResourceManager.GetString("cacheImgInFile_CachePathInvalid", resourceCulture);
            }
        }
        
        internal static string cacheImgInFile_Error {
            get {
                return ResourceManager.GetString("cacheImgInFile_Error", resourceCulture);
            }
        }
        
        internal static string calcBstrImgAsJpegToIntArray_JpegError {
            get {
                return ResourceManager.GetString("calcBstrImgAsJpegToIntArray_JpegError", resourceCulture);
            }
        }
        
        internal static string calcBstrImgToIntArray_LenTooShort {
            get {
                return ResourceManager.GetString("calcBstrImgToIntArray_LenTooShort", resourceCulture);
            }
        }
        
        internal static string convEle_DecryptFailed {
            get {
                return ResourceManager.GetString("convEle_DecryptFailed", resourceCulture);
            }
        }
        
        internal static string convEle_DecryptTextFailed {
            get {
                return ResourceManager.GetString("convEle_DecryptTextFailed", resourceCulture);
            }
        }
        
        internal static string convEle_DicomInvalid {
            get {
                return ResourceManager.GetString("convEle_DicomInvalid", resourceCulture);
            }
        }
        
        internal static string convEle_EncryptFailed {
            get {
                return ResourceManager.GetString("convEle_EncryptFailed", resourceCulture);
            }
        }
        
        internal static string convEle_EncryptTextFailed {
            get {
                return ResourceManager.GetString("convEle_EncryptTextFailed", resourceCulture);
            }
        }
        
        internal static string convEle_LeftGrpArgError {
            get {
                return ResourceManager.GetString("convEle_LeftGrpArgError", resourceCulture);
            }
        }
        
        internal static string convEle_LeftGrpArgInvalid {
            get {
                return ResourceManager.GetString("convEle_LeftGrpArgInvalid", resourceCulture);
            }
        }
        
        internal static string convEle_LeftInterpretError {
            get {
                return ResourceManager.GetString("convEle_LeftInterpretError", resourceCulture);
            }
        }
        
        internal static string convEle_LeftInvalid {
            get {
                return ResourceManager.GetString("convEle_LeftInvalid", resourceCulture);
            }
        }
        
        internal static string convEle_LeftNull {
            get {
                return ResourceManager.GetString("convEle_LeftNull", resourceCulture);
            }
        }
        
        internal static string convEle_LeftSetArg1Invalid {
            get {
                return ResourceManager.GetString("convEle_LeftSetArg1Invalid", resourceCulture);
            }
        }
        
        internal static string convEle_LeftSetArgInvalid {
            get {
                return ResourceManager.GetString("convEle_LeftSetArgInvalid", resourceCulture);
            }
        }
        
        internal static string convEle_LeftTagArg1Error {
            get {
                return ResourceManager.GetString("convEle_LeftTagArg1Error", resourceCulture);
            }
        }
        
        internal static string convEle_LeftTagArg2Error {
            get {
                return ResourceManager.GetString("convEle_LeftTagArg2Error", resourceCulture);
            }
        }
        
        internal static string convEle_LeftTagArgInvalid {
            get {
                return ResourceManager.GetString("convEle_LeftTagArgInvalid", resourceCulture);
            }
        }
        
        internal static string convEle_RightArg10Error {
            get {
                return ResourceManager.GetString("convEle_RightArg10Error", resourceCulture);
            }
        }
        
        internal static string convEle_RightArg16Error {
            get {
                return ResourceManager.GetString("convEle_RightArg16Error", resourceCulture);
            }
        }
        
        internal static string convEle_RightArgVrInvalid {
            get {
                return ResourceManager.GetString("convEle_RightArgVrInvalid", resourceCulture);
            }
        }
        
        internal static string convEle_RightArgVrNot2Str {
            get {
                return ResourceManager.GetString("convEle_RightArgVrNot2Str", resourceCulture);
            }
        }
        
        internal static string convEle_RightCmdInvalid {
            get {
                return ResourceManager.GetString("convEle_RightCmdInvalid", resourceCulture);
            }
        }
        
        internal static string convEle_RightInterpretError {
            get {
                return ResourceManager.GetString("convEle_RightInterpretError", resourceCulture);
            }
        }
        
        internal static string convEle_RightInvalid {
            get {
                return ResourceManager.GetString("convEle_RightInvalid", resourceCulture);
            }
        }
        
        internal static string convEle_RightNull {
            get {
                return ResourceManager.GetString("convEle_RightNull", resourceCulture);
            }
        }
        
        internal static string convEle_TagAddError {
            get {
                return ResourceManager.GetString("convEle_TagAddError", resourceCulture);
            }
        }
        
        internal static string convEle_TagCopyError {
            get {
                return ResourceManager.GetString("convEle_TagCopyError", resourceCulture);
            }
        }
        
        internal static string convEndian_DicomInvalid {
            get {
                return ResourceManager.GetString("convEndian_DicomInvalid", resourceCulture);
            }
        }
        
        internal static string convEndian_InvEndianFailed {
            get {
                return ResourceManager.GetString("convEndian_InvEndianFailed", resourceCulture);
            }
        }
        
        internal static string convEndian_strEndianWriteFailed {
            get {
                return ResourceManager.GetString("convEndian_strEndianWriteFailed", resourceCulture);
            }
        }
        
        internal static string getEleOfTag_DicomInvalid {
            get {
                return ResourceManager.GetString("getEleOfTag_DicomInvalid", resourceCulture);
            }
        }
        
        internal static string getEleOfTag_Error {
            get {
                return ResourceManager.GetString("getEleOfTag_Error", resourceCulture);
            }
        }
        
        internal static string KEY {
            get {
                return ResourceManager.GetString("KEY", resourceCulture);
            }
        }
        
        internal static string loadFile_File128Invalid {
            get {
                return ResourceManager.GetString("loadFile_File128Invalid", resourceCulture);
            }
        }
        
        internal static string loadFile_File132Invalid {
            get {
                return ResourceManager.GetString("loadFile_File132Invalid", resourceCulture);
            }
        }
        
        internal static string loadFile_FileLenTooShort {
            get {
                return ResourceManager.GetString("loadFile_FileLenTooShort", resourceCulture);
            }
        }
        
        internal static string loadFile_FileNotFound {
            get {
                return ResourceManager.GetString("loadFile_FileNotFound", resourceCulture);
            }
        }
        
        internal static string loadFile_FileOpenError {
            get {
                return ResourceManager.GetString("loadFile_FileOpenError", resourceCulture);
            }
        }
        
        internal static string loadFile_FileReadError {
            get {
                return ResourceManager.GetString("loadFile_FileReadError", resourceCulture);
            }
        }
        
        internal static string NEW_ELE_FAILED {
            get {
                return ResourceManager.GetString("NEW_ELE_FAILED", resourceCulture);
            }
        }
        
        internal static string overWriteTag_DicomInvalid {
            get {
                return ResourceManager.GetString("overWriteTag_DicomInvalid", resourceCulture);
            }
        }
        
        internal static string overWriteTag_Error {
            get {
                return ResourceManager.GetString("overWriteTag_Error", resourceCulture);
            }
        }
        
        internal static string reloadDcm_LenChanged {
            get {
                return ResourceManager.GetString("reloadDcm_LenChanged", resourceCulture);
            }
        }
        
        internal static string reloadDcm_NotFile {
            get {
                return ResourceManager.GetString("reloadDcm_NotFile", resourceCulture);
            }
        }
        
        internal static string reloadDcm_Updated {
            get {
                return ResourceManager.GetString("reloadDcm_Updated", resourceCulture);
            }
        }
        
        internal static string restoreImgFromFile_CachePathInvalid {
            get {
                return ResourceManager.GetString("restoreImgFromFile_CachePathInvalid", resourceCulture);
            }
        }
        
        internal static string restoreImgFromFile_Error {
            get {
                return ResourceManager.GetString("restoreImgFromFile_Error", resourceCulture);
            }
        }
        
        internal static string saveFile_128Failed {
            get {
                return ResourceManager.GetString("saveFile_128Failed", resourceCulture);
            }
        }
        
        internal static string saveFile_DicomInvalid {
            get {
                return ResourceManager.GetString("saveFile_DicomInvalid", resourceCulture);
            }
        }
        
        internal static string saveFile_FileOpenError {
            get {
                return ResourceManager.GetString("saveFile_FileOpenError", resourceCulture);
            }
        }
        
        internal static string set128_bstrArgInvalid {
            get {
                return ResourceManager.GetString("set128_bstrArgInvalid", resourceCulture);
            }
        }
        
        internal static string swHeader_128Begin {
            get {
                return ResourceManager.GetString("swHeader_128Begin", resourceCulture);
            }
        }
        
        internal static string swHeader_128End {
            get {
                return ResourceManager.GetString("swHeader_128End", resourceCulture);
            }
        }
        
        internal static string swHeader_DicomInvalid {
            get {
                return ResourceManager.GetString("swHeader_DicomInvalid", resourceCulture);
            }
        }
        
        internal static string swHeader_EleBegin {
            get {
                return ResourceManager.GetString("swHeader_EleBegin", resourceCulture);
            }
        }
        
        internal static string swHeader_EleEnd {
            get {
                return ResourceManager.GetString("swHeader_EleEnd", resourceCulture);
            }
        }
        
        internal static string swHeader_EleFailed {
            get {
                return ResourceManager.GetString("swHeader_EleFailed", resourceCulture);
            }
        }
        
        internal static string swHeader_ErrBegin {
            get {
                return ResourceManager.GetString("swHeader_ErrBegin", resourceCulture);
            }
        }
        
        internal static string swHeader_ErrEnd {
            get {
                return ResourceManager.GetString("swHeader_ErrEnd", resourceCulture);
            }
        }
        
        internal static string swHeader_Error {
            get {
                return ResourceManager.GetString("swHeader_Error", resourceCulture);
            }
        }
        
        internal static string swHeader_Supressed {
            get {
                return ResourceManager.GetString("swHeader_Supressed", resourceCulture);
            }
        }
        
        internal static string VAL {
            get {
                return ResourceManager.GetString("VAL", resourceCulture);
            }
        }
    }
}
