/*
 * Escapes and unescapes strings in two schemes: backslash escapes for values kept on one line, and
 * %HH for text used in file names or settings files. It also splits command lines, and saves and
 * restores WinForms control values as "name=value" lines. saveCtrlToFs writes each value through
 * encStrToBsEsc and loadCtrlFromStr undoes that with decBsEscToStr, so the two work as a pair;
 * bsEscByte is the shared reader for both backslash decoders.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace misc {
	// 文字列のエスケープ、コマンドラインの分解、コントロール値の保存と読込
	public class EncDec
	{
		// ファイル名に使えない文字と'%'を%HHにする
		private const string STR_PER_ESC = "%\\/:*?\"<>|";
		/// <summary>
		/// Saving and the ParseExact call on load both use this fixed invariant format, so a date
		/// written by one always parses in the other.
		/// </summary>
		private const string STR_DATE_FMT = "yyyy/MM/dd HH:mm:ss";

		// \\ \n \r \t \0 \xHH をバイト列に戻す。エスケープ以外の文字は既定のエンコードで変換する
		public static byte[] convBsEscStrToAby( string strArg )
		{
			List<byte> lstRet = new List<byte>();
			StringBuilder sbPlain = new StringBuilder();
			for( int i = 0; i < strArg.Length; i++ ){
				int iByte = -1;
				if( strArg[i] == '\\' && i + 1 < strArg.Length ){
					// bsEscByte leaves i on the escape's last character so that the loop's i++
					// steps past it; when it returns -1, the backslash is kept as a plain
					// character.
					iByte = bsEscByte( strArg, ref i );
				}
				if( iByte < 0 ){
					sbPlain.Append( strArg[i] );
					continue;
				}
				// Plain text is gathered and encoded one run at a time, so whole runs go through
				// the default encoding while each escape adds its exact byte; for example, "a\x41"
				// yields the bytes of "a" and then 0x41.
				lstRet.AddRange( Encoding.Default.GetBytes( sbPlain.ToString() ) );
				sbPlain.Length = 0;
				lstRet.Add( (byte)iByte );
			}
			lstRet.AddRange( Encoding.Default.GetBytes( sbPlain.ToString() ) );
			return lstRet.ToArray();
		}

		// \\ \n \r \t \0 \xHH を文字に戻す
		public static string decBsEscToStr( string strArg )
		{
			StringBuilder sbRet = new StringBuilder();
			for( int i = 0; i < strArg.Length; i++ ){
				int iByte = -1;
				if( strArg[i] == '\\' && i + 1 < strArg.Length ){
					iByte = bsEscByte( strArg, ref i );
				}
				sbRet.Append( iByte < 0 ? strArg[i] : (char)iByte );
			}
			return sbRet.ToString();
		}

		// strArg[iPos]の'\'から始まるエスケープを読む。エスケープでなければ-1で、iPosは動かさない
		private static int bsEscByte( string strArg, ref int iPos )
		{
			int iHex;
			switch( strArg[iPos + 1] ){
				case '\\': iPos += 1; return '\\';
				case 'n': iPos += 1; return '\n';
				case 'r': iPos += 1; return '\r';
				case 't': iPos += 1; return '\t';
				case '0': iPos += 1; return 0;
				case 'x':
					// Both hex digits must exist, at iPos+2 and iPos+3, so "\x4" at the end of the
					// string is not an escape.
					if( iPos + 3 < strArg.Length
					 && int.TryParse( strArg.Substring( iPos + 2, 2 ), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iHex ) ){
						iPos += 3;
						return iHex;
					}
					break;
			}
			return -1;
		}

		// 改行などを\エスケープにする（decBsEscToStrの逆）
		private static string encStrToBsEsc( string strArg )
		{
			// Backslashes are doubled first; done later, this step would also double the
			// backslashes just added for newlines and tabs.
			return strArg.Replace( "\\", "\\\\" ).Replace( "\n", "\\n" ).Replace( "\r", "\\r" ).Replace( "\t", "\\t" );
		}

		// ファイル名に使えない文字を%HHにする
		public static string encStrToPerEsc( string strArg )
		{
			StringBuilder sbRet = new StringBuilder();
			foreach( char c in strArg ){
				// Every escaped character is below U+0080, so X2 always gives two digits. '%' is
				// in the set so that decPerEscToStr can tell escapes from literal percent signs;
				// for example, ':' becomes "%3A".
				if( c < ' ' || 0 <= STR_PER_ESC.IndexOf( c ) ) sbRet.Append( '%' ).Append( ((int)c).ToString( "X2" ) );
				else sbRet.Append( c );
			}
			return sbRet.ToString();
		}

		// %HHを文字に戻す。%HHでない'%'はそのまま
		public static string decPerEscToStr( string strArg )
		{
			StringBuilder sbRet = new StringBuilder();
			int iHex;
			for( int i = 0; i < strArg.Length; i++ ){
				// Two characters must follow the '%', so "%4" at the end of the string stays as it
				// is.
				if( strArg[i] == '%' && i + 2 < strArg.Length
				 && int.TryParse( strArg.Substring( i + 1, 2 ), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iHex ) ){
					sbRet.Append( (char)iHex );
					i += 2;
				}
				else sbRet.Append( strArg[i] );
			}
			return sbRet.ToString();
		}

		// コマンドラインを空白で分ける。""で囲んだ部分は空白を含めて一つの引数で、"は取り除く
		public static string[] decodeCmdLine( string strArg )
		{
			if( strArg == null ) return null;
			List<string> lstRet = new List<string>();
			StringBuilder sbArg = new StringBuilder();
			bool isQuote = false, isArg = false;
			foreach( char c in strArg ){
				if( c == '"' ){
					isQuote = !isQuote;
					// Setting isArg on a quote makes "" yield an empty argument. For example, a "b
					// c" "" gives a, b c and an empty string, and ab"c d" joins into abc d.
					isArg = true;
				}
				else if( !isQuote && char.IsWhiteSpace( c ) ){
					if( isArg ) lstRet.Add( sbArg.ToString() );
					sbArg.Length = 0;
					isArg = false;
				}
				else{
					sbArg.Append( c );
					isArg = true;
				}
			}
			if( isArg ) lstRet.Add( sbArg.ToString() );
			return lstRet.ToArray();
		}

		// コントロールの値を「名前=値」の行で書く。GroupBoxなどは中のコントロールを書く
		public static void saveCtrlToFs( Control ctrlArg, StreamWriter swArg )
		{
			string strVal = null;
			if( ctrlArg is CheckBox ) strVal = ((CheckBox)ctrlArg).Checked.ToString();
			else if( ctrlArg is RadioButton ) strVal = ((RadioButton)ctrlArg).Checked.ToString();
			else if( ctrlArg is NumericUpDown ) strVal = ((NumericUpDown)ctrlArg).Value.ToString( CultureInfo.InvariantCulture );
			else if( ctrlArg is DateTimePicker ) strVal = ((DateTimePicker)ctrlArg).Value.ToString( STR_DATE_FMT, CultureInfo.InvariantCulture );
			else if( ctrlArg is TextBox || ctrlArg is ComboBox ) strVal = ctrlArg.Text;
			else{
				// Any other control is treated as a container; one with no children writes
				// nothing.
				foreach( Control ctrlChild in ctrlArg.Controls ) saveCtrlToFs( ctrlChild, swArg );
				return;
			}
			swArg.WriteLine( ctrlArg.Name + "=" + encStrToBsEsc( strVal ) );
		}

		// saveCtrlToFsで書いた値を、ctrlParentArgの中の名前がstrKeyArgのコントロールに戻す。エラーならその説明を返す
		public static string loadCtrlFromStr( Control ctrlParentArg, string strKeyArg, string strValArg )
		{
			// The search includes nested controls, and the first match is used.
			Control[] actrl = ctrlParentArg.Controls.Find( strKeyArg, true );
			if( actrl.Length < 1 ) return "Control not found: " + strKeyArg + "\n";
			Control ctrl = actrl[0];
			string strVal = decBsEscToStr( strValArg );
			try{
				if( ctrl is CheckBox ) ((CheckBox)ctrl).Checked = bool.Parse( strVal );
				else if( ctrl is RadioButton ) ((RadioButton)ctrl).Checked = bool.Parse( strVal );
				else if( ctrl is NumericUpDown ) ((NumericUpDown)ctrl).Value = decimal.Parse( strVal, CultureInfo.InvariantCulture );
				else if( ctrl is DateTimePicker ) ((DateTimePicker)ctrl).Value = DateTime.ParseExact( strVal, STR_DATE_FMT, CultureInfo.InvariantCulture );
				else ctrl.Text = strVal;
			}
			catch( Exception e ){
				return "Invalid value: " + strKeyArg + "=" + strValArg + " (" + e.Message + ")\n";
			}
			return null;
		}
	}
};//end namespace
