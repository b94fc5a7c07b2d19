namespace dcm_setting
{
    /// <summary>テンキーの割り当て</summary>
    public static class Prinerix_keypad
    {
        /// <summary>
        /// キーの動作 (ビューアの iOptNum* の値): なし, 先へのシネ, 前へのシネ, 停止, 一時停止/反転, 向きの反転.
        /// load1..load4 は連動と間隔 (iFpsNum*) を使うもの
        /// </summary>
        public enum ope { none, load1, load2, stop, load3, load4 }
    }
}
