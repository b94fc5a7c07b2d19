/*
 * Builds 256-entry colour tables once, as static read-only arrays, from evenly spaced colour
 * stops, per-channel key points or flat steps, and converts tables to and from files. Loading runs
 * getAbyFromFile and then getAcolFromAby, which tries text first and then the binary layouts, told
 * apart by length and header. Each save method builds its byte layout and writes it through
 * saveAby; getAbyClutSiemens and getStrHexTxt expose two of those layouts without writing. The bar
 * and icon bitmaps sample a table evenly across their width.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using misc;

namespace clut
{
    // 色テーブル (CLUT): 定番の 8bit パレット、CLUT ファイルの読み書き、カラーバーとアイコン
    public static class Clut
    {
        // 単色: 黒から各色へ
        public static readonly Color[] acol8Gray    = getAcolStops (0x000000, 0xFFFFFF);
        public static readonly Color[] acol8Red     = getAcolStops (0x000000, 0xFF0000);
        public static readonly Color[] acol8Green   = getAcolStops (0x000000, 0x00FF00);
        public static readonly Color[] acol8Blue    = getAcolStops (0x000000, 0x0000FF);
        public static readonly Color[] acol8Yellow  = getAcolStops (0x000000, 0xFFFF00);
        public static readonly Color[] acol8Cyan    = getAcolStops (0x000000, 0x00FFFF);
        public static readonly Color[] acol8Magenta = getAcolStops (0x000000, 0xFF00FF);

        // DICOM PS3.6 Annex B の Well-known Color Palettes. 各チャンネルを (index, value) の折れ線で持つ
        public static readonly Color[] acol8HotIron = getAcolKeys (
            new int[] {0,0, 127,254, 128,255, 255,255},
            new int[] {0,0, 128,0, 255,255},
            new int[] {0,0, 191,0, 254,252, 255,255});
        public static readonly Color[] acol8Pet = getAcolKeys (
            new int[] {0,0, 64,1, 106,85, 192,255, 255,255},
            new int[] {0,0, 63,128, 128,0, 255,255},
            new int[] {0,0, 128,255, 129,252, 192,0, 255,255});
        public static readonly Color[] acol8HotMetalBlue = getAcolKeys (
            new int[] {0,0, 85,0, 93,24, 102,50, 104,55, 120,93, 127,114, 144,164, 153,190, 155,198, 167,244, 170,255, 255,255},
            new int[] {0,0, 119,0, 123,8, 225,200, 233,215, 240,228, 252,250, 255,255},
            new int[] {0,0, 8,16, 42,83, 77,151, 93,183, 102,200, 111,174, 119,150, 124,121, 132,74, 136,50, 145,24, 153,0,
                       170,0, 178,24, 229,174, 240,206, 241,210, 253,249, 255,255});
        /// <summary>
        /// Twenty colours spread over 256 entries: step k starts at the first i where i*20 ≥ 255k,
        /// so the steps are 12 or 13 entries long, and white covers 243..255.
        /// </summary>
        public static readonly Color[] acol8Pet20Step = getAcolSteps (
            0x000000, 0x600050, 0x303050, 0x303070, 0x505080, 0x6060B0, 0x7070C0, 0x8080E0, 0x306030, 0x309030,
            0x50C050, 0x40E040, 0xE0E050, 0xD0D060, 0xD0B040, 0xD09000, 0xC06000, 0xB03000, 0xFF0000, 0xFFFFFF);

        // 名前の色 (K:黒 R:赤 Y:黄 G:緑 C:シアン B:青 M:マゼンタ W:白) を等間隔に結ぶ. Inv はその逆順
        public static readonly Color[] aCol8B2W2R = getAcolStops (0x0000FF, 0xFFFFFF, 0xFF0000);
        /// <summary>
        /// Static initializers run in textual order, so each Inv table has to be declared after the
        /// table it reverses, or it would read null.
        /// </summary>
        public static readonly Color[] aCol8B2W2RInv = getAcolInv (aCol8B2W2R);
        public static readonly Color[] aCol8K2R2G2C2W = getAcolStops (0x000000, 0xFF0000, 0x00FF00, 0x00FFFF, 0xFFFFFF);
        public static readonly Color[] aCol8K2R2G2C2WInv = getAcolInv (aCol8K2R2G2C2W);
        public static readonly Color[] aCol8K2B2C2G2Y2R2M2W = getAcolStops (0x000000, 0x0000FF, 0x00FFFF, 0x00FF00, 0xFFFF00, 0xFF0000, 0xFF00FF, 0xFFFFFF);
        public static readonly Color[] aCol8K2B2C2G2Y2R2M2WInv = getAcolInv (aCol8K2B2C2G2Y2R2M2W);
        public static readonly Color[] aCol8R2Y2G2B2M = getAcolStops (0xFF0000, 0xFFFF00, 0x00FF00, 0x0000FF, 0xFF00FF);
        public static readonly Color[] aCol8R2Y2G2B2MInv = getAcolInv (aCol8R2Y2G2B2M);
        public static readonly Color[] aCol8R2Y2G2B = getAcolStops (0xFF0000, 0xFFFF00, 0x00FF00, 0x0000FF);
        public static readonly Color[] aCol8R2Y2G2BInv = getAcolInv (aCol8R2Y2G2B);
        public static readonly Color[] aCol8R2Y2G = getAcolStops (0xFF0000, 0xFFFF00, 0x00FF00);
        public static readonly Color[] aCol8R2Y2GInv = getAcolInv (aCol8R2Y2G);
        // 黒 青 シアン 緑 黄 赤 マゼンタ 白 の 8 色を 32 段ずつ、ぼかさずに分ける
        public static readonly Color[] aCol8Separate = getAcolSteps (0x000000, 0x0000FF, 0x00FFFF, 0x00FF00, 0xFFFF00, 0xFF0000, 0xFF00FF, 0xFFFFFF);

        // 0xRRGGBB の色を 256 段に等間隔で線形補間する
        private static Color[] getAcolStops (params int[] aiRgbArg)
        {
            Color[] acol = new Color [256];
            // n stops make n-1 segments. The position i*iSeg is measured in units of 1/255 of a
            // segment, giving segment k and the remainder iRem.
            int iSeg = aiRgbArg.Length - 1;
            for (int i=0; i<256; i++)
            {
                int iPos = i*iSeg;
                // The Min puts i=255 on the last segment with iRem=255, so the table ends exactly
                // on the last stop. With three stops, i=127 gives k=0, iRem=254, and i=128 gives
                // k=1, iRem=1.
                int k = Math.Min (iPos/255, iSeg-1);
                int iRem = iPos - k*255;
                int[] ai = new int [3];
                for (int c=0; c<3; c++)
                {
                    // A shift of 16, 8 and 0 picks red, green and blue for c = 0, 1, 2.
                    int v0 = (aiRgbArg [k]>>(16-8*c)) & 0xFF;
                    int v1 = (aiRgbArg [k+1]>>(16-8*c)) & 0xFF;
                    // Integer division rounds toward v0 whether the channel rises or falls.
                    ai [c] = v0 + (v1-v0)*iRem/255;
                }
                acol [i] = Color.FromArgb (ai [0], ai [1], ai [2]);
            }
            return acol;
        } // func getAcolStops

        // 0xRRGGBB の色を同じ幅の段に塗り分ける (i*n/255 段目, 末尾は最後の段)
        private static Color[] getAcolSteps (params int[] aiRgbArg)
        {
            Color[] acol = new Color [256];
            for (int i=0; i<256; i++)
                acol [i] = Color.FromArgb (255, Color.FromArgb (aiRgbArg [Math.Min (i*aiRgbArg.Length/255, aiRgbArg.Length-1)]));
            return acol;
        } // func getAcolSteps

        // チャンネル毎の折れ線 {index0,value0, index1,value1, ...} から 256 段を作る
        private static Color[] getAcolKeys (int[] aiRArg, int[] aiGArg, int[] aiBArg)
        {
            int[][] aai = { aiRArg, aiGArg, aiBArg };
            int[,] aiVal = new int [3, 256];
            for (int c=0; c<3; c++)
                for (int k=0; k+3<aai [c].Length; k+=2)
                {
                    int x0 = aai [c][k], v0 = aai [c][k+1], x1 = aai [c][k+2], v1 = aai [c][k+3];
                    // Both ends are inclusive, so a key shared by two segments is written twice
                    // with the same value.
                    for (int i=x0; i<=x1; i++)
                        aiVal [c, i] = (v0*(x1-x0) + (v1-v0)*(i-x0))/(x1-x0);
                }
            Color[] acol = new Color [256];
            for (int i=0; i<256; i++)
                acol [i] = Color.FromArgb (aiVal [0, i], aiVal [1, i], aiVal [2, i]);
            return acol;
        } // func getAcolKeys

        private static Color[] getAcolInv (Color[] acolArg)
        {
            // Reverses a copy, so the source table keeps its order.
            Color[] acol = (Color[])acolArg.Clone ();
            Array.Reverse (acol);
            return acol;
        } // func getAcolInv

        // 長さが 2 の冪ならその bit 数、そうでなければ -1
        public static int getIBit (int iLenArg)
        {
            // Tries the exponents 0..30: 1 gives 0 and 256 gives 8, while 0, negative numbers and
            // non-powers give -1.
            for (int i=0; i<31; i++)
                if (iLenArg == 1<<i)
                    return i;
            return -1;
        } // func getIBit

        private static Boolean isLenClut (int iLenArg)
        {
            int iBit = getIBit (iLenArg);
            // Only tables of 256 to 65536 entries are accepted.
            return 8 <= iBit && iBit <= 16;
        } // func isLenClut

        // 読めなければ理由を表示して null
        public static byte[] getAbyFromFile (String strPathArg, Form frmArg)
        {
            try
            {
                return File.ReadAllBytes (strPathArg);
            }
            catch (Exception ex)
            {
                // Any failure to read, such as a missing file or a denied access, is passed to
                // Share.errMsgBox with the form.
                Share.errMsgBox (frmArg, ex);
            }
            return null;
        } // func getAbyFromFile

        // 保存した形式のどれかとして読む. 読めなければ isErArg を true にして null
        // テキスト (タブ/空白/カンマ区切りの R G B, または 16 進 RRGGBB の行) は文字だけのバイト列で見分け、
        // バイナリは長さで見分ける: Siemens 6+6n (記述子つき), BGRA 4n, simple 3n (n は 2^8 から 2^16)
        public static Color[] getAcolFromAby (byte[] abyArg, ref Boolean isErArg)
        {
            Color[] acol = null;
            int iLen = abyArg.Length;
            Boolean isText = true;
            // Only tab, LF, CR and bytes 32..126 count as text; a single other byte sends the data
            // straight to the binary checks. An empty array passes as text, but all its checks
            // then fail, so it ends in an error.
            foreach (byte by in abyArg)
                if ((by < 32 && by != 9 && by != 10 && by != 13) || 126 < by)
                {
                    isText = false;
                    break;
                }

            if (isText)
                acol = getAcolFromTxt (Encoding.ASCII.GetString (abyArg));
            // テキストとして表にならなければ (全バイトが文字の simple 表など) バイナリとして見分ける
            if (acol == null && iLen % 6 == 0 && isLenClut (iLen/6-1) && BitConverter.ToUInt16 (abyArg, 0) == ((iLen/6-1) & 0xFFFF)
                     && BitConverter.ToUInt16 (abyArg, 2) == 0 && BitConverter.ToUInt16 (abyArg, 4) == 16)
            {
                int n = iLen/6-1;
                acol = new Color [n];
                // 16bit の上位バイト
                for (int i=0; i<n; i++)
                    acol [i] = Color.FromArgb (abyArg [6+2*i+1], abyArg [6+2*(n+i)+1], abyArg [6+2*(2*n+i)+1]);
            }
            else if (acol == null && iLen % 4 == 0 && isLenClut (iLen/4))
            {
                acol = new Color [iLen/4];
                for (int i=0; i<acol.Length; i++)
                    acol [i] = Color.FromArgb (abyArg [4*i+3], abyArg [4*i+2], abyArg [4*i+1], abyArg [4*i]);
            }
            else if (acol == null && iLen % 3 == 0 && isLenClut (iLen/3))
            {
                int n = iLen/3;
                acol = new Color [n];
                for (int i=0; i<n; i++)
                    acol [i] = Color.FromArgb (abyArg [i], abyArg [n+i], abyArg [2*n+i]);
            }

            // Set on both outcomes, so the caller's flag always reflects this call.
            isErArg = (acol == null);
            return acol;
        } // func getAcolFromAby

        private static Color[] getAcolFromTxt (String strArg)
        {
            List<Color> lsCol = new List<Color> ();
            // Lines split on LF; a trailing CR is removed as a separator below, so CRLF files read
            // the same way.
            foreach (String strLine in strArg.Split ('\n'))
            {
                String[] astr = strLine.Split (new char[] {'\t', ' ', ',', '\r'}, StringSplitOptions.RemoveEmptyEntries);
                byte r, g, b;
                if (astr.Length == 0)
                    continue;
                // Three decimal values, each of which must fit in 0..255; a value such as 256
                // fails here and, having three tokens, falls to the final else, so the whole text
                // is rejected.
                if (astr.Length == 3 && byte.TryParse (astr [0], out r) && byte.TryParse (astr [1], out g) && byte.TryParse (astr [2], out b))
                    lsCol.Add (Color.FromArgb (r, g, b));
                else if (astr.Length == 1)
                {
                    int v;
                    // Convert.ToInt32 in base 16 accepts an optional 0x prefix, so the output of
                    // getStrHexTxt reads back, and the masks below drop any bits above the low 24.
                    try { v = Convert.ToInt32 (astr [0], 16); }
                    catch { return null; }
                    lsCol.Add (Color.FromArgb ((v>>16) & 0xFF, (v>>8) & 0xFF, v & 0xFF));
                }
                else
                    return null;
            }
            // Text with no colour lines gives null, which lets the binary checks run.
            return (0 < lsCol.Count) ? lsCol.ToArray () : null;
        } // func getAcolFromTxt

        // 保存はどれも、失敗したら理由を表示して true を返す

        // n 個の R, n 個の G, n 個の B (各 1 バイト)
        public static Boolean saveAcol2ClutSimple (Color[] acolArg, String strPathArg, Form frmArg)
        {
            // Writes the planar layout that the simple branch of getAcolFromAby reads back.
            int n = acolArg.Length;
            byte[] aby = new byte [3*n];
            for (int i=0; i<n; i++)
            {
                aby [i] = acolArg [i].R;
                aby [n+i] = acolArg [i].G;
                aby [2*n+i] = acolArg [i].B;
            }
            return saveAby (aby, strPathArg, frmArg);
        } // func saveAcol2ClutSimple

        // 記述子 (エントリ数 (65536 は 0), 先頭値 0, 16bit) の 16bit LE 3 語, 続いて R, G, B の表 (各 16bit LE, v*257)
        public static Boolean saveAcol2ClutSiemens (Color[] acolArg, String strPathArg, Form frmArg)
        {
            return saveAby (getAbyClutSiemens (acolArg), strPathArg, frmArg);
        } // func saveAcol2ClutSiemens

        public static byte[] getAbyClutSiemens (Color[] acolArg)
        {
            int n = acolArg.Length;
            byte[] aby = new byte [6+6*n];
            // The entry count goes in as 16-bit little-endian, so 256 gives 0x00, 0x01 and 65536
            // gives 0, 0. Bytes 2, 3 and 5 stay zero, which matches the checks when loading.
            aby [0] = (byte)n;
            aby [1] = (byte)(n>>8);
            aby [4] = 16;
            for (int i=0; i<n; i++)
            {
                // Writing each 8-bit value into both bytes gives v*257, e.g. 0x80 becomes 0x8080,
                // and loading takes the high byte back.
                aby [6+2*i] = aby [6+2*i+1] = acolArg [i].R;
                aby [6+2*(n+i)] = aby [6+2*(n+i)+1] = acolArg [i].G;
                aby [6+2*(2*n+i)] = aby [6+2*(2*n+i)+1] = acolArg [i].B;
            }
            return aby;
        } // func getAbyClutSiemens

        // 1 エントリ 4 バイト: B, G, R, A (256 エントリで 1024 バイト)
        public static Boolean saveAcol2ClutBGRAn (Color[] acolArg, String strPathArg, Form frmArg)
        {
            // Of the binary layouts, only this one keeps the alpha.
            byte[] aby = new byte [4*acolArg.Length];
            for (int i=0; i<acolArg.Length; i++)
            {
                aby [4*i] = acolArg [i].B;
                aby [4*i+1] = acolArg [i].G;
                aby [4*i+2] = acolArg [i].R;
                aby [4*i+3] = acolArg [i].A;
            }
            return saveAby (aby, strPathArg, frmArg);
        } // func saveAcol2ClutBGRAn

        // 1 行 1 エントリ: R, G, B を 10 進で cSepArg 区切り
        public static Boolean saveAcolToTxt (Color[] acolArg, char cSepArg, String strPathArg, Form frmArg)
        {
            StringBuilder sb = new StringBuilder ();
            foreach (Color c in acolArg)
                sb.Append (c.R).Append (cSepArg).Append (c.G).Append (cSepArg).Append (c.B).Append ("\r\n");
            return saveAby (Encoding.ASCII.GetBytes (sb.ToString ()), strPathArg, frmArg);
        } // func saveAcolToTxt

        // 1 行 1 エントリ: 0xRRGGBB
        public static Boolean saveAcolToHexTxt (Color[] acolArg, String strPathArg, Form frmArg)
        {
            return saveAby (Encoding.ASCII.GetBytes (getStrHexTxt (acolArg)), strPathArg, frmArg);
        } // func saveAcolToHexTxt

        public static String getStrHexTxt (Color[] acolArg)
        {
            StringBuilder sb = new StringBuilder ();
            foreach (Color c in acolArg)
                sb.AppendFormat ("0x{0:X02}{1:X02}{2:X02}\r\n", c.R, c.G, c.B);
            return sb.ToString ();
        } // func getStrHexTxt

        private static Boolean saveAby (byte[] abyArg, String strPathArg, Form frmArg)
        {
            try
            {
                // Replaces any existing file at the path.
                File.WriteAllBytes (strPathArg, abyArg);
            }
            catch (Exception ex)
            {
                Share.errMsgBox (frmArg, ex);
                // true here means failure, and false means the file was written.
                return true;
            }
            return false;
        } // func saveAby

        // 横 256 x 縦 16 のカラーバー (左がエントリ 0)
        public static Bitmap getBmpBarFromAcol (Color[] acolArg)
        {
            return getBmpFromAcol (acolArg, 256, 16);
        } // func getBmpBarFromAcol

        // 16 x 16 のアイコン画像 (左がエントリ 0)
        public static Bitmap getBmpIconFromAcol (Color[] acolArg)
        {
            return getBmpFromAcol (acolArg, 16, 16);
        } // func getBmpIconFromAcol

        private static Bitmap getBmpFromAcol (Color[] acolArg, int iWArg, int iHArg)
        {
            Bitmap bmp = new Bitmap (iWArg, iHArg);
            for (int x=0; x<iWArg; x++)
            {
                // Maps x evenly from 0..width-1 onto 0..Length-1; for the 16-wide icon and 256
                // entries, x=1 samples entry 17 and x=15 samples entry 255.
                Color c = acolArg [x*(acolArg.Length-1)/(iWArg-1)];
                for (int y=0; y<iHArg; y++)
                    bmp.SetPixel (x, y, c);
            }
            return bmp;
        } // func getBmpFromAcol
    } // class Clut
} // namespace clut
