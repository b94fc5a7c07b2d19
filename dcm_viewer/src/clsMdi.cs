namespace dcm_viewer
{
    /// <summary>MDI 窓配置の定数: アイコン化したビューの大きさ (FormMdi.szMin の初期値)。</summary>
    public static class clsMdi
    {
        public const int DW_MIN_WIDTH = 128;
        public const int DW_MIN_HEIGHT = 128;
    }
}
