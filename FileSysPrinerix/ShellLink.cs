/*
 * Reads a Windows shortcut file and works out its local target path from the header flags and the
 * LinkInfo block. On a file that fails the header check, or that has no LinkInfo with a local base
 * path, TargetPath stays the empty string.
 */
using System;
using System.IO;
using System.Text;

namespace FileSysPrinerix
{
    /// <summary>
    /// Windows のショートカット (.lnk, MS-SHLLINK) のリンク先. ファイルの LinkInfo にあるローカルのパスを読む.
    /// ショートカットでないか, ローカルのパスを持たなければリンク先は空
    /// </summary>
    public class ShellLink
    {
        /// <summary>
        /// Stays "" unless the constructor reaches its last step.
        /// </summary>
        private string m_strTarget = "";

        public ShellLink(string strPathArg)
        {
            // The whole file is read into memory, and every later offset is taken from this array.
            byte[] aby = File.ReadAllBytes(strPathArg);
            // In the MS-SHLLINK format the header is 0x4C bytes long and begins with its own size,
            // so any file that is shorter or has a different first value is not taken as a
            // shortcut.
            if (aby.Length < 0x4C || BitConverter.ToInt32(aby, 0) != 0x4C) return;
            // LinkFlags from the header; bit 1 and bit 2 are tested below.
            int iFlags = BitConverter.ToInt32(aby, 0x14);
            // The optional blocks follow the header, so iPos moves past each block that is
            // present.
            int iPos = 0x4C;
            // HasLinkTargetIDList: IDList を飛ばす
            if ((iFlags & 1) != 0) iPos += 2 + BitConverter.ToUInt16(aby, iPos);
            // HasLinkInfo で VolumeIDAndLocalBasePath: LocalBasePath + CommonPathSuffix
            if ((iFlags & 2) == 0 || (BitConverter.ToInt32(aby, iPos + 8) & 1) == 0) return;
            // LinkInfo offsets 16 and 24 hold the offsets of LocalBasePath and CommonPathSuffix,
            // counted from the start of LinkInfo. The target is the two strings joined, e.g.
            // "C:\Data\" + "a.txt".
            m_strTarget = getStrZ(aby, iPos + BitConverter.ToInt32(aby, iPos + 16)) + getStrZ(aby, iPos + BitConverter.ToInt32(aby, iPos + 24));
        }

        public string TargetPath { get { return m_strTarget; } }

        /// <summary>
        /// Reads a zero-terminated string that starts at iPosArg, stopping before the first zero
        /// byte, and decodes it with the system default encoding.
        /// </summary>
        private static string getStrZ(byte[] abyArg, int iPosArg)
        {
            int iEnd = Array.IndexOf(abyArg, (byte)0, iPosArg);
            return Encoding.Default.GetString(abyArg, iPosArg, iEnd - iPosArg);
        }
    }
}
