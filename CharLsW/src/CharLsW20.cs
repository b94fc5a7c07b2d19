/*
 * Wraps the native CharLS JPEG-LS codec for managed callers; a CharLsW instance keeps one shared
 * JlsParameters value plus compressed and uncompressed sample buffers. To compress, a caller fills
 * the sample array that matches the depth, calls setPara, then JpegLsEncode, which fills abyCmp.
 * To decompress, a caller sets abyCmp, calls JpegLsReadHeader to load the parameters, then
 * JpegLsDecode, which allocates a byte or ushort sample array. Managed memory is pinned only while
 * each native call runs. The structs and enums below mirror native layouts that are passed by
 * pointer or by value.
 */
using System;
using System.Runtime.InteropServices;

namespace CharLsW20
{
    //C#ラッパー ver1.0
    public class CharLsW
    {
        /// <summary>
        /// Resolved as a native library name by the runtime's DllImport lookup.
        /// </summary>
        private const string strCharLs = "charls";
        /// <summary>
        /// Shared parameter block. setPara or JpegLsReadHeader fills it, the native calls read or
        /// update it through a pointer, and the i* properties report it.
        /// </summary>
        private JlsParameters m_para;
        /// <summary>
        /// Compressed stream: the input for JpegLsReadHeader and JpegLsDecode, and the output of
        /// JpegLsEncode.
        /// </summary>
        private byte[] m_abyCmp;
        /// <summary>
        /// One array per sample width. aUnCmpOfDepth picks the one that takes part in a call.
        /// </summary>
        private byte[] m_aui8UnCmp;
        private ushort[] m_aui16UnCmp;
        private uint[] m_aui32UnCmp;

        //使用する関数を定義
        //DLLから関数を使うのでパラメータの設定が必要。
        [DllImport(strCharLs)]
        unsafe private static extern int JpegLsReadHeader(void* compressedData, UIntPtr uiLen, JlsParameters* para, byte* errorMessage);
        /// <summary>
        /// The wrappers treat an int result as success only when it is 0. UIntPtr carries the
        /// native size arguments, and the wrappers pass null for errorMessage.
        /// </summary>
        [DllImport(strCharLs)]
        unsafe private static extern int JpegLsDecode(void* uncompressedData, UIntPtr uiLenUnCmp, void* compressedData, UIntPtr uiLenCmp, JlsParameters* para, byte* errorMessage);
        [DllImport(strCharLs)]
        unsafe private static extern int JpegLsDecodeRect(void* uncompressedData, UIntPtr uiLenUnCmp, void* compressedData, UIntPtr uiLenCmp, JlsRect roi, JlsParameters* para, byte* errorMessage);
        [DllImport(strCharLs)]
        unsafe private static extern int JpegLsEncode(void* compressedData, UIntPtr uiCmpLen, UIntPtr* ptrUiByteWritten, void* uncompressedData, UIntPtr uiUnCmpLen, JlsParameters* para, byte* errorMessage);

        //コンストラクタ
        public CharLsW()
        {

        }

        //デストラクタ
        ~CharLsW()
        {
            Dispose();
        }

        //メモリ開放
        public void Dispose()
        {
            // Only drops references, so the garbage collector can reclaim the arrays. Nothing
            // native is held between calls.
            m_abyCmp = null;
            m_aui8UnCmp = null;
            m_aui16UnCmp = null;
            m_aui32UnCmp = null;
        }
        public byte[] abyCmp { get { return m_abyCmp; } set { m_abyCmp = value; } }
        public byte[] aui8UnCmp { get { return m_aui8UnCmp; } set { m_aui8UnCmp = value; } }
        public ushort[] aui16UnCmp { get { return m_aui16UnCmp; } set { m_aui16UnCmp = value; } }
        public uint[] aui32UnCmp { get { return m_aui32UnCmp; } set { m_aui32UnCmp = value; } }

        /// <summary>
        /// These values are meaningful only after setPara or JpegLsReadHeader has filled m_para.
        /// </summary>
        public int iWidth { get { return m_para.width; } }
        public int iHeight { get { return m_para.height; } }
        public int iBitsPerSample { get { return m_para.bitspersample; } }
        /// <summary>
        /// Rounds bits up to whole bytes: 8 gives 1, 12 gives 2 and 16 gives 2.
        /// </summary>
        public int iBytesPerSample { get { return (m_para.bitspersample + 7) >> 3; } }
        public int iBytesPerLine { get { return m_para.bytesperline; } }
        public int iComponents { get { return m_para.components; } }

        /// <summary>
        /// CLG解凍時に入力されていなければならないパラメータの設定。
        /// </summary>
        /// <param name="iDepArg">解凍したときの深度</param>
        /// <param name="iSmpArg">上に同じ</param>
        /// <param name="iWidArg">上に同じ</param>
        /// <param name="iStrideArg">上に同じ</param>
        /// <param name="iHeiArg">上に同じ</param>
        /// <param name="iErrArg">上に同じ</param>
        /// <returns>失敗したときはtrueを返す。</returns>
        public bool setPara(int iDepArg, int iSmpArg, int iWidArg, int iStrideArg, int iHeiArg, int iErrArg)
        {
            m_para.width = iWidArg;
            m_para.height = iHeiArg;
            // iDepArg is taken in bytes, so a depth of 2 becomes 16 bits per sample.
            m_para.bitspersample = iDepArg * 8;
            // iStrideArg counts pixels per line and samples lie pixel by pixel, so the line length
            // in bytes is depth times stride times samples; for example, 2 × 512 × 1 gives 1024.
            m_para.bytesperline = iDepArg * iStrideArg * iSmpArg;
            // A single sample per pixel uses ILV_NONE. Several samples per pixel are stored pixel
            // by pixel as ILV_SAMPLE.
            m_para.ilv = 1 == iSmpArg ? interleavemode.ILV_NONE : interleavemode.ILV_SAMPLE;
            m_para.components = iSmpArg;
            m_para.allowedlossyerror = iErrArg;
            m_para.colorTransform = 0;
            m_para.outputBgr = 0;
            // No argument is checked, so this method returns false on every path.
            return false;
        }

        /// <summary>
        /// 圧縮データのヘッダーをm_paraに読む。失敗したときはtrueを返す。
        /// </summary>
        public bool JpegLsReadHeader()
        {
            if (m_abyCmp == null)
                return true;
            unsafe
            {
                // Pins both the compressed array and the class field m_para, so the native header
                // reader can write width, height, depth, components and interleave mode straight
                // into m_para.
                fixed (byte* pbyCmp = m_abyCmp)
                fixed (JlsParameters* ppara = &m_para)
                {
                    return 0 != JpegLsReadHeader(pbyCmp, (UIntPtr)m_abyCmp.Length, ppara, null);
                }
            }
        }

        /// <summary>
        /// ヘッダーを読んだ後に解凍し、標本の幅に合わせてm_aui8UnCmpかm_aui16UnCmpに詰めて入れる。
        /// 失敗したときはtrueを返す。
        /// </summary>
        public bool JpegLsDecode()
        {
            // Sizes the output from the header alone, so JpegLsReadHeader must run first. For
            // example, 640 × 480 × 3 gives 921600 samples.
            int iLen = m_para.width * m_para.height * m_para.components;
            if (1 == iBytesPerSample)
                m_aui8UnCmp = new byte[iLen];
            else
                m_aui16UnCmp = new ushort[iLen];
            // A GCHandle is used because fixed cannot pin an untyped Array. The handle is freed in
            // finally, even after the early failure return.
            Array aUnCmp = aUnCmpOfDepth;
            GCHandle hUnCmp = GCHandle.Alloc(aUnCmp, GCHandleType.Pinned);
            try
            {
                unsafe
                {
                    fixed (byte* pbyCmp = m_abyCmp)
                    fixed (JlsParameters* ppara = &m_para)
                    {
                        // The length passed is in bytes, so a ushort array of n samples reports
                        // 2n.
                        if (0 != JpegLsDecode((void*)hUnCmp.AddrOfPinnedObject(), (UIntPtr)Buffer.ByteLength(aUnCmp),
                            pbyCmp, (UIntPtr)m_abyCmp.Length, ppara, null))
                            return true;
                    }
                }
            }
            finally
            {
                hUnCmp.Free();
            }
            // ILV_NONEは色ごとの面で返るので、画素ごとの並びに直す
            if (m_para.ilv == interleavemode.ILV_NONE && 1 < m_para.components)
            {
                // The clone keeps the planes intact while aUnCmp is rewritten in place.
                Array aPlanar = (Array)aUnCmp.Clone();
                int iPix = m_para.width * m_para.height;
                for (int i = 0; i < iLen; i++)
                    Buffer.BlockCopy(aPlanar, i * iBytesPerSample, aUnCmp, (i % iPix * m_para.components + i / iPix) * iBytesPerSample, iBytesPerSample);
            }
            return false;
        }

        /// <summary>
        /// setParaの後、標本の幅に合った非圧縮配列を圧縮してm_abyCmpに入れる(偶数長)。失敗したときはtrueを返す。
        /// </summary>
        public bool JpegLsEncode()
        {
            Array aUnCmp = aUnCmpOfDepth;
            if (aUnCmp == null)
                return true;
            int iLenUnCmp = Buffer.ByteLength(aUnCmp);
            // Worst-case room of the input plus half of it plus 1024 bytes. For example, 1000
            // input bytes give a 2524-byte scratch buffer.
            byte[] abyCmp = new byte[iLenUnCmp + iLenUnCmp / 2 + 1024];
            GCHandle hUnCmp = GCHandle.Alloc(aUnCmp, GCHandleType.Pinned);
            try
            {
                unsafe
                {
                    UIntPtr uiWritten;
                    fixed (byte* pbyCmp = abyCmp)
                    fixed (JlsParameters* ppara = &m_para)
                    {
                        if (0 != JpegLsEncode(pbyCmp, (UIntPtr)abyCmp.Length, &uiWritten,
                            (void*)hUnCmp.AddrOfPinnedObject(), (UIntPtr)iLenUnCmp, ppara, null))
                            return true;
                    }
                    // uiWritten is set by the native call and is read only after it reports
                    // success.
                    int iLen = (int)uiWritten;
                    // Rounds the length up to even. For example, 1001 written bytes give a
                    // 1002-byte array whose last byte stays 0 from allocation.
                    m_abyCmp = new byte[iLen + iLen % 2];
                    Array.Copy(abyCmp, m_abyCmp, iLen);
                    return false;
                }
            }
            finally
            {
                hUnCmp.Free();
            }
        }

        //標本の幅(1, 2, 4バイト)に合った非圧縮配列
        private Array aUnCmpOfDepth
        {
            // Any depth other than 1 or 2 bytes falls through to the uint array.
            get { return 1 == iBytesPerSample ? m_aui8UnCmp : 2 == iBytesPerSample ? (Array)m_aui16UnCmp : m_aui32UnCmp; }
        }
    }

    /// <summary>
    /// ERRORコード
    /// https://github.com/team-charls/charls/blob/master/test/CIOTest.cpp#L12-L26
    /// を参考に作成
    /// </summary>
    public enum JLS_ERROR
    {
        /// <summary>
        /// Numbered from 0 in declaration order, so OK is 0, the only result that the wrappers
        /// accept.
        /// </summary>
        OK,
        InvalidJlsParameters,
        ParameterValueNotSupported,
        UncompressedBufferTooSmall,
        CompressedBufferTooSmall,
        InvalidCompressedData,
        TooMuchCompressedData,
        ImageTypeNotSupported,
        UnsupportedBitDepthForTransform,
        UnsupportedColorTransform
    }
    /// <summary>
    /// https://github.com/team-charls/charls/blob/master/src/jpegls.h#L22-L30
    /// 参考
    /// </summary>
    public struct JfifParameters
    {
        public int Ver;
        public int units;
        public int XDensity;
        public int YDensity;
        public int Xthumb;
        public int Ythumb;
        /// <summary>
        /// Raw pointer field, so the struct can only be used in unsafe code.
        /// </summary>
        public unsafe void* pdataThumbnail;
    }


    /// <summary>
    /// https://github.com/team-charls/charls/blob/master/src/jpegls.h#L32-L42
    /// 参考
    /// </summary>
    public struct JlsCustomParameters
    {
        /// <summary>
        /// Struct fields are laid out in declaration order by default, so order and types must
        /// match what the native side reads.
        /// </summary>
        public int MAXVAL;
        public int T1;
        public int T2;
        public int T3;
        public int RESET;
    }

    /// <summary>
    /// https://github.com/team-charls/charls/blob/master/src/jpegls.h#L44-L73
    /// 参考
    /// </summary>
    public struct JlsParameters
    {
        /// <summary>
        /// Passed by pointer to every native call. Reordering or retyping any field, including the
        /// one-byte outputBgr, shifts every field after it.
        /// </summary>
        public int width;
        public int height;
        public int bitspersample;
        public int bytesperline;
        public int components;
        public int allowedlossyerror;
        public interleavemode ilv;
        public int colorTransform;
        public sbyte outputBgr;
        public JlsCustomParameters custom;
        public JfifParameters jfif;
    }
    
    /// <summary>
    /// https://github.com/team-charls/charls/blob/master/src/jpegls.h#L22-L31
    /// </summary>
    public struct JlsRect
    {
        /// <summary>
        /// Passed by value to JpegLsDecodeRect.
        /// </summary>
        public int X;
        public int Y;
        public int Width;
        public int Height;
    }

    /// <summary>
    /// Values are 0, 1 and 2 in declaration order. setPara chooses only ILV_NONE or ILV_SAMPLE, and
    /// JpegLsDecode reorders ILV_NONE data.
    /// </summary>
    public enum interleavemode
    {
        ILV_NONE,
        ILV_LINE,
        ILV_SAMPLE
    }
}
