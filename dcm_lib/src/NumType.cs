namespace dcm_lib
{
    /// <summary>
    /// 数値の型
    /// </summary>
    public enum NumType : int
    {
        /// <summary>
        /// 符号付き8ビット
        /// </summary>
        s8 = 0,
        /// <summary>
        /// 符号なし8ビット
        /// </summary>
        u8 = 1,
        /// <summary>
        /// 符号付き16ビット
        /// </summary>
        s16 = 2,
        /// <summary>
        /// 符号なし16ビット
        /// </summary>
        u16 = 3,
        /// <summary>
        /// 符号付き32ビット
        /// </summary>
        s32 = 4,
        /// <summary>
        /// 符号なし32ビット
        /// </summary>
        u32 = 5,
        /// <summary>
        /// 符号付き64ビット
        /// </summary>
        s64 = 6,
        /// <summary>
        /// 符号なし64ビット
        /// </summary>
        u64 = 7,
    }
}
