/*
 * Collects static helpers shared by the program's forms: error dialogs, joining error texts,
 * clamping values, starting external programs with optional elevation, keeping a form on a visible
 * screen, splitting paths, a Win32 message import and listing installed video codecs. RemObjViewer
 * exposes one string-to-string call over IPC. The host assigns the static delegate
 * sm_deleStrByStrCmd, and each remote call is passed on to it. The MyPath functions accept both
 * '\' and the platform separator. strPathDirExistUp builds on strPathDirFromFile and
 * existDirOrUncComputer. For each video driver, listCodecs calls ICInfo, ICOpen, ICGetInfo and
 * ICClose in that order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;

namespace misc {
	// Form間の共用関数とScope内に於ける共用static変数をもつクラス
	public class Share
	{
		//複数のForm共用のstatic関数使用例｜　static void fn(){引数、型}
		public static void errMsgBox( Form frmArg ,Exception exArg )
		{
			// The dialog is owned by frmArg and its title uses frmArg.Text, so frmArg must not be
			// null; the body shows the exception message followed by its stack trace.
			MessageBox.Show(
					frmArg
				, Share_str._PROG_ERR + "\n" +
					// 投げられた例外を表示する
					String.Format( Share_str._EX_MSG, exArg.Message ) + "\n" +
					exArg.StackTrace
				, Share_str._ERROR + " | " + frmArg.Text
				);
		}
		//--------------

		// 文字列の連結
		public static void sumStrErr(ref string strErrSumArg, String strErrNewArg)
		{
			// A null addition leaves the sum unchanged, and a null sum simply takes the new text;
			// otherwise a newline is inserted only when missing, so "a" + "b" and "a\n" + "b" both
			// give "a\nb".
			if (strErrNewArg == null) return;
			if (strErrSumArg == null) { strErrSumArg = strErrNewArg; return; }
			if (!strErrSumArg.EndsWith("\n")) strErrSumArg += "\n";
			strErrSumArg += strErrNewArg;
		}
		//--------------

		// 値をmin以上max以下に収めて返す
		public static T withinMaxMin<T>( T valArg, T maxArg, T minArg ) where T : IComparable<T>
		{
			// Note the argument order is value, max, min: withinMaxMin(15, 10, 0) returns 10 and
			// withinMaxMin(-3, 10, 0) returns 0; max is tested first, so if max is below min a
			// value above max yields max.
			if( valArg.CompareTo( maxArg ) > 0 ) return maxArg;
			if( valArg.CompareTo( minArg ) < 0 ) return minArg;
			return valArg;
		}
		//--------------




		//Vistaの権限昇を行ない実行する
		public static bool RunElevated( string strPathExeArg ,string strArgsArg 
									,Form frmParentArg ,bool isWaitExitArg ,bool isDlgArg ,bool isElevatedArg)
		{
			// A missing executable returns false before anything is started; a Win32Exception from
			// Process.Start, such as when the elevation prompt is cancelled, also returns false.
			if( !File.Exists(strPathExeArg) ){
				return false;
			}
			ProcessStartInfo psInfo = new ProcessStartInfo();
			// The "runas" verb only takes effect through the shell, so UseShellExecute must stay
			// true.
			psInfo.UseShellExecute = true;
			psInfo.FileName = strPathExeArg;
			psInfo.Arguments = strArgsArg;
			if( isElevatedArg ){
				psInfo.Verb = "runas"; // 権限昇格の指定	
			}
			// Only with a parent form does the shell show its own start-error dialog, owned by
			// that form.
			if( frmParentArg != null ){
				psInfo.ErrorDialog = true;
				psInfo.ErrorDialogParentHandle = frmParentArg.Handle;	// ダイアログの親Formのハンドル
			}
			Process pProc;
			try {
				pProc = Process.Start(psInfo);
				// The exit code is checked only when waiting; without waiting the method returns
				// true as soon as the process has started. A non-zero exit code returns false, and
				// shows a dialog only if isDlgArg is set.
				if (isWaitExitArg) pProc.WaitForExit();
				if( isWaitExitArg && pProc.ExitCode != 0 ){
					if (isDlgArg){
						MessageBox.Show(
							frmParentArg
							, "Error: exitcode=" + pProc.ExitCode + "\nPath=" + strPathExeArg + "\nArguments=" + strArgsArg
							, "Error"
						);
					}
					return false;
				}
			}
			catch( System.ComponentModel.Win32Exception ){
				return false;
			}
			return true;
		}
	}







//-----------------------------------
// インタフェース単純なリモートオブジェクトクラス
	public class RemObjViewer : System.MarshalByRefObject
	{
		public const string strIpcPort = "TELSAVEX_DCM_VIEWER";
    	public const string strIpcObj = "RemoteObject";
		public static string strIpcUrl {
			get{ return "ipc://" + strIpcPort + "/" + strIpcObj; }
		}

		public delegate string DeleStrByStr( string strArg );

		/// <summary>
		/// Static, so every instance of this remote object forwards to one handler; it stays null
		/// until the host assigns it.
		/// </summary>
		public static DeleStrByStr sm_deleStrByStrCmd;

		public string strByStr(string strArg) {
			// Without a handler, an error text is returned instead of an exception, so the caller
			// always receives a string.
			if( sm_deleStrByStrCmd == null ) return "ERROR:strByStr():Delegate not set.";
			return sm_deleStrByStrCmd(strArg);
		}
	}




	//---------------------------
	// Windows、GUI関係ライブラリ
	public class Wnd
	{


		// frmArgが画面に収まるように、ptSetArgを訂正する。訂正したならtrueを返す
		public static bool setWithinScreen( Form frmArg ,Point ptSetArg )
		{
			// Passing Size.Empty for both sizes keeps the form's current size and only moves it.
			return setWithinScreen( frmArg ,ptSetArg ,System.Drawing.Size.Empty ,System.Drawing.Size.Empty );
		}
	 
		// szSetArgのサイズをfrmArgに設定して、フォームが画面内にすべて収まるように座標をptSetArgから訂正する。訂正したならtrueを返す
		public static bool setWithinScreen( Form frmArg ,Point ptSetArg , Size szSetArg ,Size szMinArg )
		{
			bool isChgPoint = false;

			int nWidth ,nHeight;
			Size szFrmSet;
			// A given size is raised per dimension to szMinArg when szMinArg is not empty; for
			// example, 300x100 with a minimum of 400x80 becomes 400x100.
			if( szSetArg.IsEmpty ){ // キャプションのサイズが空の場合は、現在の大きさを使う。
				szFrmSet = Size.Empty;
				nWidth = frmArg.Width;
				nHeight = frmArg.Height;
			}
			else{
				nWidth = szSetArg.Width;
				if( !szMinArg.IsEmpty && nWidth < szMinArg.Width ) nWidth = szMinArg.Width;
				nHeight = szSetArg.Height;
				if( !szMinArg.IsEmpty && nHeight < szMinArg.Height ) nHeight = szMinArg.Height;
				szFrmSet = new Size(nWidth,nHeight);
			}

			// The four test points outline the caption strip: the top-left and top-right corners,
			// plus the two points one caption height below them. A borderless form uses height 0,
			// so the lower points coincide with the upper ones.
			int nCapHeight = ( frmArg.FormBorderStyle == FormBorderStyle.None ) ? 0 : SystemInformation.CaptionHeight;
			Point ptLU = ptSetArg;						// 左上の座標
			Point ptRU = new Point(ptSetArg.X+nWidth,ptSetArg.Y);
			Point ptLB = new Point(ptSetArg.X,ptSetArg.Y+nCapHeight);
			Point ptRB = new Point(ptSetArg.X+nWidth,ptSetArg.Y+nCapHeight);
			bool isInLU,isInRU,isInLB,isInRB;
			isInLU = isInRU = isInLB = isInRB = false;
			foreach( Screen screenLoop in Screen.AllScreens ){
				if( screenLoop.WorkingArea.Contains(ptLU) ) isInLU = true;
				if( screenLoop.WorkingArea.Contains(ptRU) ) isInRU = true;
				if( screenLoop.WorkingArea.Contains(ptLB) ) isInLB = true;
				if( screenLoop.WorkingArea.Contains(ptRB) ) isInRB = true;
			}
			Point ptSetTmp = ptSetArg;
			// If any of the four points lies in any screen's working area, the requested point is
			// kept unchanged; only when none does is the form moved to the top-left of the primary
			// screen's working area.
			if( !isInLU && !isInRU && !isInLB && !isInRB ){	// 4点がふくまれていない場合は、左上をプライマリーに使う。
				ptSetTmp = Screen.PrimaryScreen.WorkingArea.Location;
			}
			// set
			if( szFrmSet.IsEmpty ){
				frmArg.Location = ptSetTmp;
			}
			else{
				frmArg.SetBounds( ptSetTmp.X ,ptSetTmp.Y ,szFrmSet.Width ,szFrmSet.Height );
			}
			return isChgPoint;
		}
	}
	//---------------------------
	// PATH文字列操作どの非OSライブラリ
	public class MyPath
	{
		// パスの区切り文字。'\'とこのOSの区切り文字
		private static readonly char[] sm_acSep = { '\\', Path.DirectorySeparatorChar };

		// 末尾に\があったら取って返す
		public static string formatPath(string strArg)
		{
			// Trims whitespace, then strips every trailing backslash, so " C:\dir\\ " becomes
			// "C:\dir" and "C:\" becomes "C:"; only '\' is stripped, not the platform separator.
			string strRet = strArg.Trim();
			while (strRet.EndsWith("\\")) {
				strRet = strRet.Substring(0, strRet.Length - 1);
			}
			return strRet;
		}



		// ディレクトリ存在判定。UNCコンピュータ名も可
		public static bool existDirOrUncComputer(string strArg)
		{
			// Null or empty input returns false; an existing directory returns true.
			if( strArg==null || strArg.Length<1 ) return false;
			if( Directory.Exists(strArg) ) return true;
			// UNCのコンピュータ名だけか調べる
			if( !strArg.StartsWith("\\\\") ) return false;
			// A bare UNC host such as "\\host" or "\\host\" is accepted from its form alone,
			// without checking that the host exists; "\\host\share" that is not an existing
			// directory returns false.
			string strTmp = strArg.Substring(2);
			if( strTmp.EndsWith("\\") ) strTmp = strTmp.Substring(0,strTmp.Length-1);
			// 2区切り以上なら、ディレクトリ名とみなす
			if( strTmp.IndexOf('\\') < 0 ) return true;	
			return false;
		}




		// ファイルのパスファイル名から、パスの部分を返す。最後の\は含まない
		public static string strPathDirFromFile(string strPathFileArg)
		{
			// Cuts at the last separator of either kind: "C:\a\b.txt" gives "C:\a", and a name
			// with no separator gives "".
			int nPos = strPathFileArg.LastIndexOfAny(sm_acSep);
			if (nPos < 0) return "";
			return strPathFileArg.Substring(0, nPos);
		}
		// ファイルのパスファイル名から、ファイル名だけ返す
		public static string strNameFileFromPath(string strPathFileArg)
		{
			int nPos = strPathFileArg.LastIndexOfAny(sm_acSep);
			// With no separator this returns "", whereas splitPathToDirFile returns the whole
			// input as the file name.
			if (nPos < 0) return "";
			return strPathFileArg.Substring(nPos + 1);
		}
		// ファイルのパスファイル名を、パスとファイルに分ける
		public static void splitPathToDirFile(string strPathFileArg ,out string strPathDirOut ,out string strNameFileOut )
		{
			strPathDirOut = "";
			strNameFileOut = strPathFileArg;
			int nPos = strPathFileArg.LastIndexOfAny(sm_acSep);
			if (nPos < 0) return ;
			strPathDirOut = strPathFileArg.Substring(0, nPos);
			// A trailing separator yields an empty file name, for example "C:\a\" gives "C:\a" and
			// "".
			if( strPathFileArg.Length <= nPos + 1 ){
				strNameFileOut = "";
			}
			else{
				strNameFileOut = strPathFileArg.Substring(nPos + 1);
			}
		}


		// 最初のディレクトリまで遡る
		public static string strPathDirExistUp(string strDirArg ,bool isMachineOkArg)
		{
			// Drops the last component until an existing directory remains, or a bare UNC host
			// when isMachineOkArg is set; for example, "C:\a\b\c" with only "C:\a" existing yields
			// "C:\a". The loop ends with "" once no separator is left.
			string strRet = strDirArg;
			while (0 < strRet.Length) {
				if (isMachineOkArg) {
					if (!existDirOrUncComputer(strRet))
						strRet = strPathDirFromFile(strRet);
					else break;
				}
				else {
					if (!Directory.Exists(strRet))
						strRet = strPathDirFromFile(strRet);
					else break;
				}
			}
			return strRet;
		}



		// ファイルのパスファイル名から、パスを付けたファイル名(拡張子除く)を返す
		public static string strPathStemFromFile(string strPathFileArg)
		{
			string strRet, strTmp;
			splitPathToStemExt(strPathFileArg, out strRet, out strTmp);
			return strRet;
		}
		// ファイルのパスファイル名から、拡張子を返す（'.'付き)
		public static string strExtFromFile(string strPathFileArg)
		{
			string strRet, strTmp;
			splitPathToStemExt(strPathFileArg, out strTmp, out strRet);
			return strRet;
		}
		// ファイルのパスファイル名を、パスを付けたファイル名(拡張子除く)と拡張子(.付)に分ける
		public static void splitPathToStemExt(string strPathFileArg, out string strPathStemOut, out string strExtOut)
		{
			strPathStemOut = strPathFileArg;
			strExtOut = "";
			int nDirSepPos = strPathFileArg.LastIndexOfAny(sm_acSep);
			int nExtSepPos = strPathFileArg.LastIndexOf('.');
			// No extension is split off when there is no dot, or when the last dot belongs to a
			// directory name before the last separator.
			if (nExtSepPos <= nDirSepPos) return;	// 拡張子がない場合
			// 拡張子が全部数字なら無視
			string strExt = strPathFileArg.Substring(nExtSepPos + 1);
			bool isNum = true;
			// An all-digit extension such as "log.001" is left in the stem. The loop also leaves
			// isNum true for a trailing dot, so "name." returns the whole input and an empty
			// extension.
			for (int nLoop = 0; nLoop < strExt.Length; nLoop++) {
				if ('0' > strExt[nLoop] || strExt[nLoop] > '9') {
					isNum = false;
					break;
				}
			}
			if (isNum) return;

			// The extension keeps its dot: "C:\a\b.txt" gives "C:\a\b" and ".txt".
			strPathStemOut = strPathFileArg.Substring(0, nExtSepPos);
			strExtOut = strPathFileArg.Substring(nExtSepPos);
		}
		//--------------

	}
	//---------------------------
	//---------------------------
	// GUI系ではないWindows関係ライブラリ（win32 API関係)
	public class Win
	{
		public const uint WM_SYSCOMMAND = 0x0112;

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern IntPtr SendMessage(	//SendMessage()関数
							IntPtr hWnd
						, uint Msg
						, IntPtr wParam
						, IntPtr lParam
						);

		//---------------------
	}//end class Win
	//---------------------------
	// codec列挙
	public class VideoCodecs 
	{
		public enum ICMODE
		{
			ICMODE_COMPRESS	         =1,
			ICMODE_DECOMPRESS        =2,
			ICMODE_FASTDECOMPRESS    =3,
			ICMODE_QUERY             =4,
			ICMODE_FASTCOMPRESS      =5,
			ICMODE_DRAW              =8
		}
		public class Fcc
		{
			public static uint uiFccBy(char c0 ,char c1,char c2,char c3)
			{
				// Packs the four characters as a FOURCC with the first character in the lowest
				// byte, so 'v','i','d','c' gives 0x63646976.
				return  ((uint)c3 << 24) |((uint)c2 << 16) |((uint)c1 <<  8) |(uint)(c0) ;
			}
			public static string strFccBy( uint uiArg )
			{
				// Unpacks starting from the lowest byte, so strFccBy(uiFccBy('v','i','d','c'))
				// returns "vidc".
				char[] cArg = new char[4];
				for( int n=3 ;  0<=n  ; n-- ){
					cArg[3-n] = (char)( uiArg & 0xff );
					uiArg = uiArg>>8;
				}
				return new string( cArg );
			}
			public static readonly uint ICTYPE_VIDEO = uiFccBy('v','i','d','c');
			public static readonly uint ICTYPE_AUDIO = uiFccBy('a','u','d','c');
		}


		// C#用 icinfo構造体C++⇔C#差異の原因で構築できない対策で内部クラスを用意した。
		[System.Runtime.InteropServices.StructLayout(
					System.Runtime.InteropServices.LayoutKind.Sequential
					,CharSet=System.Runtime.InteropServices.CharSet.Unicode
					)]
		public struct ICINFO
		{
			/// <summary>
			/// The fields must match the native ICINFO in order and size. The strings are fixed
			/// inline Unicode buffers; strName holds sizeof(Int16)*8 = 16 characters.
			/// </summary>
			public uint	uiSize;  /* sizeof(ICINFO) */
			public uint	uiType;  /* compressor type            'vidc' 'audc' */
			public uint	uiFcc;   /* fourcc eg:'rle ' 'jpeg'.   list: mmreg.h */
			public uint	uiFlags; /* flags used by compressor */
			public uint	uiVer;   /* version of the driver */
			public uint	uiVerICM; /* version of the ICM used  4.0が来たらたぶん 0x00000400 */
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr ,SizeConst=(sizeof(Int16)*8) )] 
			public string	strName;   /* short name        文字数は仕様はあいまい */
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr ,SizeConst=128)]
			public string	strDesc;   /* long name */
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr ,SizeConst=128)]
			public string	strDriver; /* driver that contains compressor */
		}
		/// <summary>
		/// Managed copy of the ICINFO fields that listCodecs returns, without the size, flags and
		/// ICM version fields.
		/// </summary>
		public struct ExVCodecInf
		{
			public uint uiType;
			public uint uiFcc;
			public uint uiVer;
			public string strName;
			public string strDesc;
			public string strDriver;

		}
		// MSVFW32を使用するライブラリ
		public static class ICBase
		{
			/// <summary>
			/// listCodecs passes a running index as fccHandler to ICInfo and treats false as the
			/// end of the driver list.
			/// </summary>
			[System.Runtime.InteropServices.DllImport("MSVFW32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
			public static extern bool ICInfo(uint fccType,uint fccHandler,ref ICINFO lpicinfo);

			[System.Runtime.InteropServices.DllImport("MSVFW32.dll")]
			public static extern IntPtr ICOpen(uint fccType, uint fccHandler, ICMODE wMode);

			[System.Runtime.InteropServices.DllImport("MSVFW32.dll")]
			public static extern int ICClose(IntPtr hic);

			[System.Runtime.InteropServices.DllImport("MSVFW32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
			public static extern int ICGetInfo(IntPtr hic,ref ICINFO lpicinfo, int cb);

		}
		//--------------


		public List<ExVCodecInf> listCodecs(ICMODE icModeArg)
		{
			int nIdx = 0;
			// evInf is a struct reused on every pass, so each Add stores a separate copy of its
			// current fields.
			ExVCodecInf  evInf = new ExVCodecInf();
			List<ExVCodecInf> listRet = new List<ExVCodecInf>();
			for ( uint fccLoop=0 ; true ; fccLoop ++ ) {
				ICINFO icInf = new ICINFO();
				if( !ICBase.ICInfo(Fcc.ICTYPE_VIDEO,fccLoop,ref icInf) )break;
				IntPtr hic = ICBase.ICOpen( icInf.uiType ,icInf.uiFcc ,icModeArg);
				// A driver that cannot be opened in the requested mode is skipped, and enumeration
				// continues with the next index.
				if( hic != IntPtr.Zero ){
					//「// sizeof(ICINFO)」でエラーが出る対策
					ICINFO temp = new ICINFO();
					// Only the filled temp is copied out; the size passed is the marshalled size
					// of ICINFO, since icInf and temp share that type.
					ICBase.ICGetInfo(hic, ref temp, System.Runtime.InteropServices.Marshal.SizeOf(icInf));
					evInf.uiType = temp.uiType;
					evInf.uiFcc = temp.uiFcc;
					evInf.uiVer = temp.uiVer;
					evInf.strName = temp.strName;
					evInf.strDesc = temp.strDesc;
					evInf.strDriver = temp.strDriver;
					listRet.Add( evInf );
					// Each handle is closed right after its information has been copied.
					ICBase.ICClose(hic);
				}
				nIdx++;
			}
			return listRet;
		}

		//--------------
	};

};//end namespace
