/*
 * Checks that TxtConv.iniWriter and iniReader round-trip an ApplicationSettingsBase subclass
 * through a temporary file: a string holding a newline and an equals sign, and an integer.
 */
using System.Configuration;
using System.IO;
using Xunit;

namespace tests
{
    public class TxtConvTests
    {
        public class TxtSettings : ApplicationSettingsBase
        {
            [UserScopedSetting, DefaultSettingValue("a,b")]
            public string strList { get { return (string)this["strList"]; } set { this["strList"] = value; } }
            [UserScopedSetting, DefaultSettingValue("3")]
            public int iNum { get { return (int)this["iNum"]; } set { this["iNum"] = value; } }
        }

        [Fact]
        public void TxtConvWritesAndReadsBackSettings()
        {
            string strFile = Path.GetTempFileName();
            TxtSettings ts = new TxtSettings();
            ts.strList = "x\ny=z";
            ts.iNum = 42;
            misc.TxtConv.iniWriter(strFile, ts);
            // The values are cleared between write and read, so the assertions pass only if the
            // reader restores them.
            ts.strList = "";
            ts.iNum = 0;
            // Lines with unknown names are skipped.
            File.AppendAllText(strFile, "isUnknown=True\n");
            misc.TxtConv.iniReader(strFile, ts);
            Assert.Equal("x\ny=z", ts.strList);
            Assert.Equal(42, ts.iNum);
            File.Delete(strFile);
        }
    }
}
