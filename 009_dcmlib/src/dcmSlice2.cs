using System;

namespace dcm_lib
{
    /// <summary>
    /// シリーズの1スライス(フレーム)
    /// </summary>
    public class dcmSlice2
    {
        /// <summary>
        /// 直線のガンマ表: 16ビット値0..65535をパレット番号0..iLenPalArg-1に割り当てる
        /// </summary>
        public static int[] aiGamma(int iLenPalArg)
        {
            int[] aiRet = new int[65536];
            for (int i = 0; i < aiRet.Length; i++) aiRet[i] = (int)((long)i * iLenPalArg >> 16);
            return aiRet;
        }
    }
}
