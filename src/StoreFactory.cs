/*
 * Byte buffer with a maximum length and a current position. Seek sets the position and GetLength
 * reports it. GetRemain returns the space after the position, for example 100 minus 30 gives 70.
 */
using UnityEngine;

public class StoreFactory
{
    public StoreFactory(byte[] pdata, uint len)
    {
        m_pData = pdata;
        m_nMaxLen = len;
        m_nPosi = 0;
    }

    ~StoreFactory()
    {
    }

    public void Seek(uint len)
    {//调整位置
        m_nPosi = len;
    }

    public byte[] GetData()
    {
        return m_pData;
    }

    public uint GetMaxLen()
    {
        return m_nMaxLen;
    }

    public uint GetLength()
    {
        return m_nPosi;
    }

    public uint GetRemain()
    {
        return m_nMaxLen - m_nPosi;
    }

    /// <summary>
    /// Throws once the current length is above 16777216 bytes. Otherwise it doubles the length, or
    /// uses twice need_size if doubling is not enough. With 64 bytes and need_size 200, doubling
    /// gives 128, so 400 bytes are allocated. The old content is copied to the start.
    /// </summary>
    void ExpandBuffer(uint need_size)
    {
        //限制一下扩大缓存区，比如逻辑上这个消息小于16MB，要根据具体的情况制定这个值
        if (m_nMaxLen > 16777216)
        {
            throw new System.Exception("Out range");
        }

        uint new_size = m_nMaxLen << 1;
        //如果2倍的缓冲区长度还不够,这时用最暴力的办法
        if (need_size > new_size)
        {
            new_size = need_size << 1;
        }

        //申请新的缓冲区
        byte[] new_buffer = new byte[new_size];
        m_pData.CopyTo(new_buffer, 0);
        m_pData = new_buffer;
        m_nMaxLen = new_size;
    }

    private byte[] m_pData;
    private uint m_nMaxLen;    //pBuf的缓冲区长度
    private uint m_nPosi;      //当前偏移
}
