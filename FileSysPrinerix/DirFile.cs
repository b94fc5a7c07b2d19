/*
 * Copies a folder tree recursively: it creates the destination, copies each file at this level,
 * then calls itself for each subfolder with the matching path under the destination.
 */
using System.IO;

namespace FileSysPrinerix
{
    /// <summary>
    /// フォルダ単位のファイル操作
    /// </summary>
    public class DirFile
    {
        /// <summary>strSrcArg の中身を下位フォルダごと strDstArg へ写す (無ければ作る)</summary>
        public static void copyDir(string strSrcArg, string strDstArg, bool isOverwriteArg)
        {
            // CreateDirectory does nothing if the folder already exists, so copying into an
            // existing tree is allowed.
            Directory.CreateDirectory(strDstArg);
            // With isOverwriteArg false, File.Copy throws when a file of that name is already in
            // the destination, which stops the whole copy at that point.
            foreach (string strFile in Directory.GetFiles(strSrcArg))
                File.Copy(strFile, Path.Combine(strDstArg, Path.GetFileName(strFile)), isOverwriteArg);
            foreach (string strDir in Directory.GetDirectories(strSrcArg))
                copyDir(strDir, Path.Combine(strDstArg, Path.GetFileName(strDir)), isOverwriteArg);
        }
    }
}
