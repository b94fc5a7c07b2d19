/*
 * Writes application settings to a text file as a section header followed by "name=value" lines,
 * and reads such a file back into the settings, saving them afterwards. Values go through the
 * provider's string serialization and %HH escaping, so a value with line breaks stays on one line.
 */
using System.Configuration;
using System.IO;

namespace misc {
	// アプリ設定とテキスト (INI 風 "名前=値" の行) の変換。値は設定の文字列化 (改行等は %HH)
	public class TxtConv
	{
		public static void iniWriter( string strFileArg, ApplicationSettingsBase settingsArg )
		{
			using( StreamWriter sw = new StreamWriter( strFileArg ) ){
				sw.WriteLine( "[" + settingsArg.GetType().FullName + "]" );
				foreach( SettingsProperty prop in settingsArg.Properties ){
					SettingsPropertyValue spv = new SettingsPropertyValue( prop );
					spv.PropertyValue = settingsArg[prop.Name];
					string strVal = spv.SerializedValue as string;
					if( strVal != null ) sw.WriteLine( prop.Name + "=" + EncDec.encStrToPerEsc( strVal ) );
				}
			}
		}

		// 知らない名前と "名前=" でない行は読み飛ばす
		public static void iniReader( string strFileArg, ApplicationSettingsBase settingsArg )
		{
			foreach( string strLine in File.ReadAllLines( strFileArg ) ){
				int iEq = strLine.IndexOf( '=' );
				// A line with no '=' or with '=' first, such as the section header, gives no name;
				// unknown names get null from Properties and are skipped.
				SettingsProperty prop = iEq < 1 ? null : settingsArg.Properties[strLine.Substring( 0, iEq )];
				if( prop == null ) continue;
				SettingsPropertyValue spv = new SettingsPropertyValue( prop );
				spv.SerializedValue = EncDec.decPerEscToStr( strLine.Substring( iEq + 1 ) );
				settingsArg[prop.Name] = spv.PropertyValue;
			}
			settingsArg.Save();
		}
	}
}
