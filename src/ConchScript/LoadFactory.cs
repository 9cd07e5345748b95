/*
 * Tracks a read cursor over a byte buffer of a given length; it only moves and reports the
 * position and never reads m_pData itself.
 */
namespace ConchScript
{
    public class LoadFactory
    {
        private byte[] m_pData;     ///读取数据缓冲区
        private uint m_nMaxLen;    ///读取缓冲数据长度
        private uint m_nPosi;      ///当前读取位置

        public LoadFactory(byte[] pdata, uint len)
        {
            m_pData = pdata;
            m_nMaxLen = len;
            m_nPosi = 0;
        }

        ~LoadFactory()
        {
        }

        /// <summary>
        /// Sets an absolute position rather than advancing by len.
        /// </summary>
        public void Seek(uint len)    //用于跳过一些数据段
        {
            m_nPosi = len;
        }

        public uint GetMaxLen()        //返回读取段总长度
        {
            return m_nMaxLen;
        }

        public uint GetLength()
        {
            return m_nPosi;
        }

        /// <summary>
        /// Unsigned subtraction, so a position past m_nMaxLen wraps to a very large value.
        /// </summary>
        public uint GetRemain()        //返回剩余段长度.
        {
            return m_nMaxLen - m_nPosi;
        }
    }
}
