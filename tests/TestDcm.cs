/*
 * Assembles DICOM byte streams in memory for the tests. Str, US, Image and Encap all store through
 * Raw into a dictionary keyed by group and element. ToBytes or Save then writes the preamble and
 * the file meta group in explicit VR little endian, followed by every stored element in ascending
 * tag order in the requested transfer syntax. Encap sets a flag that writeEle reads when writing
 * pixel data, so it must come before ToBytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace tests
{
    /// <summary>Builds small DICOM files for the tests: a Part 10 header (group 2, explicit VR little
    /// endian) and a data set in the given transfer syntax.</summary>
    public class TestDcm
    {
        public const string EX_LIT = "1.2.840.10008.1.2.1", IM_LIT = "1.2.840.10008.1.2", EX_BIG = "1.2.840.10008.1.2.2";
        /// <summary>
        /// These are the VRs whose explicit header has two reserved bytes and a four-byte length;
        /// every other VR gets a two-byte length.
        /// </summary>
        static readonly string[] LONG_VR = { "OB", "OD", "OF", "OL", "OV", "OW", "SQ", "SV", "UC", "UN", "UR", "UT", "UV" };

        /// <summary>
        /// Keys are group &lt;&lt; 16 | element, so (0x0028, 0x0010) becomes 0x00280010; iteration
        /// follows tag order, and setting a tag again replaces it.
        /// </summary>
        readonly SortedDictionary<uint, Tuple<string, byte[]>> m_dic = new SortedDictionary<uint, Tuple<string, byte[]>>();
        bool m_isEncap;

        public TestDcm Str(int iGrp, int iEle, string strVr, string strVal)
        {
            byte[] aby = Encoding.ASCII.GetBytes(strVal);
            // Values are padded to even length: "RGB" becomes four bytes ending in a space, while
            // an odd-length UI value ends in a zero byte.
            if (aby.Length % 2 == 1) Array.Resize(ref aby, aby.Length + 1);
            if (strVal.Length % 2 == 1) aby[aby.Length - 1] = (byte)(strVr == "UI" ? 0 : ' ');
            return Raw(iGrp, iEle, strVr, aby);
        }

        public TestDcm US(int iGrp, int iEle, params ushort[] aui)
        {
            byte[] aby = new byte[aui.Length * 2];
            // BlockCopy copies the ushorts in the host's byte order.
            Buffer.BlockCopy(aui, 0, aby, 0, aby.Length);
            return Raw(iGrp, iEle, "US", aby);
        }

        /// <summary>Value bytes in little-endian order; swapped by the VR's word size for big endian.</summary>
        public TestDcm Raw(int iGrp, int iEle, string strVr, byte[] abyVal)
        {
            m_dic[(uint)(iGrp << 16 | iEle)] = Tuple.Create(strVr, abyVal);
            return this;
        }

        /// <summary>A monochrome or RGB image of the given bits (8/16), pixels little endian.</summary>
        public TestDcm Image(int iRows, int iCols, int iBits, int iSmp, bool isSigned, byte[] abyPix)
        {
            Str(0x0028, 0x0004, "CS", iSmp == 3 ? "RGB" : "MONOCHROME2");
            US(0x0028, 0x0002, (ushort)iSmp);
            if (iSmp == 3) US(0x0028, 0x0006, 0);
            US(0x0028, 0x0010, (ushort)iRows); US(0x0028, 0x0011, (ushort)iCols);
            // The three bit values are iBits, iBits and iBits − 1, so 16 gives 16, 16, 15; pixel
            // data is OW above 8 bits and OB otherwise.
            US(0x0028, 0x0100, (ushort)iBits); US(0x0028, 0x0101, (ushort)iBits); US(0x0028, 0x0102, (ushort)(iBits - 1));
            US(0x0028, 0x0103, (ushort)(isSigned ? 1 : 0));
            return Raw(0x7FE0, 0x0010, iBits > 8 ? "OW" : "OB", abyPix);
        }

        /// <summary>Encapsulated pixel data: an empty offset table, then one fragment per frame (explicit VR LE only).</summary>
        public TestDcm Encap(params byte[][] aabyFrame)
        {
            MemoryStream ms = new MemoryStream();
            // An empty first item precedes the frames. Each item is a four-byte tag, a four-byte
            // length from BitConverter and the bytes, hence aby.Length + 8; odd-length frames are
            // not padded.
            foreach (byte[] aby in new[] { new byte[0] }.Concat(aabyFrame))
                ms.Write(new byte[] { 0xfe, 0xff, 0x00, 0xe0 }.Concat(BitConverter.GetBytes(aby.Length)).Concat(aby).ToArray(), 0, aby.Length + 8);
            ms.Write(new byte[] { 0xfe, 0xff, 0xdd, 0xe0, 0, 0, 0, 0 }, 0, 8);
            m_isEncap = true;
            return Raw(0x7FE0, 0x0010, "OB", ms.ToArray());
        }

        public byte[] ToBytes(string strTs)
        {
            MemoryStream ms = new MemoryStream();
            ms.Write(new byte[128], 0, 128);
            ms.Write(Encoding.ASCII.GetBytes("DICM"), 0, 4);
            // Meta elements go to a separate stream first, so their total length is known for the
            // group-length element written ahead of them.
            MemoryStream msMeta = new MemoryStream();
            byte[] abyTs = Encoding.ASCII.GetBytes(strTs + (strTs.Length % 2 == 1 ? "\0" : ""));
            writeEle(msMeta, 0x0002, 0x0001, "OB", new byte[] { 0, 1 }, true, false);
            writeEle(msMeta, 0x0002, 0x0010, "UI", abyTs, true, false);
            writeEle(ms, 0x0002, 0x0000, "UL", BitConverter.GetBytes((uint)msMeta.Length), true, false);
            msMeta.WriteTo(ms);
            // Only IM_LIT selects implicit VR and only EX_BIG selects big endian; any other string
            // is written as explicit little endian.
            bool isEx = strTs != IM_LIT, isBig = strTs == EX_BIG;
            foreach (var kv in m_dic)
                writeEle(ms, (int)(kv.Key >> 16), (int)(kv.Key & 0xFFFF), kv.Value.Item1, kv.Value.Item2, isEx, isBig);
            return ms.ToArray();
        }

        public string Save(string strPath, string strTs)
        {
            File.WriteAllBytes(strPath, ToBytes(strTs));
            return strPath;
        }

        void writeEle(Stream s, int iGrp, int iEle, string strVr, byte[] abyVal, bool isEx, bool isBig)
        {
            int iBlock = strVr == "US" || strVr == "SS" || strVr == "OW" || strVr == "AT" ? 2 : strVr == "UL" || strVr == "SL" || strVr == "FL" ? 4 : strVr == "FD" ? 8 : 1;
            // The clone keeps big-endian swapping from altering the stored array, so ToBytes can
            // run again with another syntax.
            byte[] aby = (byte[])abyVal.Clone();
            // For example, a US value 0x0102 stored as 02 01 is written as 01 02; a trailing
            // partial word stays as it is.
            if (isBig && iBlock > 1)
                for (int i = 0; i + iBlock <= aby.Length; i += iBlock) Array.Reverse(aby, i, iBlock);
            Action<long, int> put = (lVal, iLen) => {
                byte[] ab = new byte[iLen];
                // Writes the low iLen bytes of lVal; -1 in four bytes gives FF FF FF FF.
                for (int i = 0; i < iLen; i++) ab[isBig ? iLen - 1 - i : i] = (byte)(lVal >> (8 * i));
                s.Write(ab, 0, iLen);
            };
            put(iGrp, 2); put(iEle, 2);
            // Implicit VR writes no VR and always a four-byte length, so the encapsulated length
            // below is never used there.
            if (isEx) {
                s.Write(Encoding.ASCII.GetBytes(strVr), 0, 2);
                // After Encap, any group 7FE0 element with a long VR gets length -1 instead of its
                // byte count.
                if (Array.IndexOf(LONG_VR, strVr) >= 0) { put(0, 2); put(iGrp == 0x7FE0 && m_isEncap ? -1 : aby.Length, 4); }
                else put(aby.Length, 2);
            } else put(aby.Length, 4);
            s.Write(aby, 0, aby.Length);
        }
    }
}
