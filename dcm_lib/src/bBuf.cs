using System;
using System.Collections.Generic;

namespace dcm_lib
{
    /// <summary>
    /// バイト バッファ クラス
    /// </summary>
    /// <history>
    /// 20210517 Ver1.3.13.0 基底クラスなし
    /// </history>
    public class bBuf
    {
        /// <summary>
        /// エラー メッセージ
        /// </summary>
        public string strError { get { return m_strError; } }
        private string m_strError;

        /// <summary>
        /// バイト データ<br />
        /// データを保存しないときはnullになる
        /// </summary>
        public byte[] abyData { get { return m_abyData; } }
        private byte[] m_abyData;

        /// <summary>
        /// バイト長さ<br />
        /// 常に==0かabyData.Length
        /// </summary>
        public long lLen { get { return m_lLen; } }
        private long m_lLen;

        /// <summary>
        /// abyData参照を解除する
        /// </summary>
        public void saveMem() { m_abyData = null; }

        /// <summary>
        /// 空バッファ作成子
        /// </summary>
        public bBuf()
        {
            m_abyData = null;
            m_lLen = 0;
        }

        /// <summary>
        /// 長さ指定バッファ作成子
        /// </summary>
        /// <param name="lLenArg">バイト長さ</param>
        public bBuf(long lLenArg)
        {
            m_abyData = new byte[lLenArg];
            m_lLen = lLenArg;
        }

        /// <summary>
        /// 配列指定作成子
        /// </summary>
        /// <param name="abyArg">バイト配列参照。</param>
        public bBuf(byte[] abyArg)
        {
            m_abyData = abyArg;
            // The array is stored by reference, not copied; a null argument throws here because
            // Length is read.
            m_lLen = abyArg.Length;
        }

        /// <summary>
        /// データ参照を複製する
        /// </summary>
        /// <returns>データ配列参照のみ複製したインスタンス</returns>
        public bBuf duplicateRef()
        {
            bBuf buf = new bBuf();
            // Both instances share one array, so a write through either is seen by the other; the
            // error text is not carried over.
            buf.m_abyData = m_abyData;
            buf.m_lLen = m_lLen;
            return buf;
        }
        /// <summary>
        /// データを複製する
        /// </summary>
        /// <returns>データ配列を複製したインスタンス</returns>
        public bBuf duplicateData()
        {
            bBuf buf = new bBuf(m_lLen);
            // Throws when m_abyData is null, which happens after saveMem or on an empty buffer;
            // the default constructor leaves the data null with a length of 0.
            m_abyData.CopyTo(buf.m_abyData, 0);
            return buf;
        }

        /// <summary>
        /// 同じ長さの新規データを読込む。<br />
        /// abyDataは与えられた配列になる
        /// </summary>
        /// <param name="abyArg">新データ</param>
        /// <returns>読込み成功したときはfalse</returns>
        public bool reload(byte[] abyArg) {
            if (abyArg == null) {
                throw new ArgumentNullException("abyArg");
            }
            // Only the length is checked and the array is kept by reference, so later changes by
            // the caller show through abyData. The return value is inverted: true means failure.
            if (abyArg.Length != m_lLen) {
                addError(bBuf_str.reload_abyArg_Len_Invalid);
                return true;
            }
            m_abyData = abyArg;
            return false;
        }

        /// <summary>
        /// エラー メッセージを追加
        /// </summary>
        /// <param name="strErrorArg">新エラー メッセージ</param>
        private void addError(string strErrorArg)
        {
            if (strErrorArg == null)
            {
                throw new ArgumentNullException("strErrorArg");
            }
            if (m_strError == null)
            {
                m_strError = strErrorArg;
            }
            else
            {
                // Messages are concatenated with no separator, so several errors run together in
                // strError.
                m_strError += strErrorArg;
            }
        }
    }
}
