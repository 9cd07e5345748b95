/*
 * Variant list that stores booleans, ints, longs, floats, doubles, byte arrays and char arrays in
 * one growable array of tagged var_data_t slots. Each Inc method appends one value at index
 * m_nSize, doubling the array first when it is full. The getters convert between the numeric
 * kinds, or return a default for a bad index or kind. Byte and char values are stored as copies
 * with one extra zero element at the end. InnerAppend trims that element when it copies from
 * another list, so Concat, Append and the copy constructor do not add a second zero each time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ConchScript;

public class MarsList : IMarsList
{
    /// <summary>
    /// Starting capacity. The m_pData initializer allocates the same 8 slots, and m_nCapacity must
    /// match the array length.
    /// </summary>
    const int STACK_SIZE = 8;
    const int BUFFER_SIZE = 64;

    public MarsList()
    {
        m_nSize = 0;
        m_nCapacity = STACK_SIZE;
    }

    /// <summary>
    /// Values are copied one by one through the Inc methods, so the new list gets its own byte and
    /// char arrays rather than the source's.
    /// </summary>
    public MarsList(MarsList src)
    {
        m_nSize = 0;
        m_nCapacity = STACK_SIZE;

        this.InnerAppend(src, 0, src.GetCount());
    }
    /// <summary>
    /// Always returns true; an empty source appends nothing.
    /// </summary>
    public override bool Concat(IMarsList src)
    {
        InnerAppend(src, 0, src.GetCount());
        return true;
    }
    /// <summary>
    /// Copies count entries starting at start. For a source of 5 entries, start 3 with count 2
    /// gives end 5 and succeeds. Count 3 gives end 6 and returns false with nothing appended. A
    /// valid start with count 0 returns true and appends nothing.
    /// </summary>
    public override bool Append(IMarsList src, uint start, uint count)
    {
        if (start >= src.GetCount()) return false;

        uint end = start + count;
        if (end > src.GetCount()) return false;

        InnerAppend(src, start, end);
        return true;
    }
    /// <summary>
    /// Only the logical size drops. The capacity and the old slots stay, and later appends
    /// overwrite them.
    /// </summary>
    public override void Clear()
    {
        m_nSize = 0;

        //因为是逻辑判断大小，所以缓冲区其实不用释放
    }
    public override bool IsEmpty()
    {
        return m_nSize == 0;
    }

    public override uint GetCount()
    {
        return m_nSize;
    }

    /// <summary>
    /// An index at or past the end yields MRSTY_NULL rather than throwing.
    /// </summary>
    public override MARSType GetType(uint index)
    {
        if (index < m_nSize)
            return m_pData[index].nType;
        else
            return MARSType.MRSTY_NULL;
    }

    /// <summary>
    /// Growth example: with capacity 8 and 8 entries, the ninth append allocates 16 slots, copies
    /// the old 8 and writes at index 8. The seventeenth append grows the array to 32.
    /// </summary>
    public override bool IncBool(bool val)
    {
        //需要自动扩大缓冲区
        if (m_nSize >= m_nCapacity)
        {
            //这里是用很简单的算2次幂进行扩张，如果是服务器为了节约内存，
            //可以定制更智能的缩放方案，但是要注意STACK也不要定义的太大
            uint new_capacity = m_nCapacity * 2;
            var_data_t[] new_buff = new var_data_t[new_capacity];
            this.m_pData.CopyTo(new_buff, 0);
            m_pData = new_buff;
            m_nCapacity = new_capacity;
        }

        //在尾部增加数据，更新索引
        m_pData[m_nSize].nType = MARSType.MRSTY_BOOL;
        // Struct array elements are written in place. Only the field that matches nType is
        // meaningful, and a slot reused after Clear may still hold values from its earlier kind.
        m_pData[m_nSize].boolValue = val;
        m_nSize = m_nSize + 1;

        return true;
    }
    public override bool IncInt(int val)
    {
        //需要自动扩大缓冲区
        if (m_nSize >= m_nCapacity)
        {
            //这里是用很简单的算2次幂进行扩张，如果是服务器为了节约内存，
            //可以定制更智能的缩放方案，但是要注意STACK也不要定义的太大
            uint new_capacity = m_nCapacity * 2;
            var_data_t[] new_buff = new var_data_t[new_capacity];
            this.m_pData.CopyTo(new_buff, 0);
            m_pData = new_buff;
            m_nCapacity = new_capacity;
        }

        //在尾部增加数据，更新索引
        m_pData[m_nSize].nType = MARSType.MRSTY_INT;
        m_pData[m_nSize].intValue = val;
        m_nSize = m_nSize + 1;

        return true;
    }
    public override bool IncLong(long val)
    {
        //需要自动扩大缓冲区
        if (m_nSize >= m_nCapacity)
        {
            //这里是用很简单的算2次幂进行扩张，如果是服务器为了节约内存，
            //可以定制更智能的缩放方案，但是要注意STACK也不要定义的太大
            uint new_capacity = m_nCapacity * 2;
            var_data_t[] new_buff = new var_data_t[new_capacity];
            this.m_pData.CopyTo(new_buff, 0);
            m_pData = new_buff;
            m_nCapacity = new_capacity;
        }

        //在尾部增加数据，更新索引
        m_pData[m_nSize].nType = MARSType.MRSTY_LONG;
        m_pData[m_nSize].int64Value = val;
        m_nSize = m_nSize + 1;

        return true;
    }
    public override bool IncFloat(float val)
    {
        //需要自动扩大缓冲区
        if (m_nSize >= m_nCapacity)
        {
            //这里是用很简单的算2次幂进行扩张，如果是服务器为了节约内存，
            //可以定制更智能的缩放方案，但是要注意STACK也不要定义的太大
            uint new_capacity = m_nCapacity * 2;
            var_data_t[] new_buff = new var_data_t[new_capacity];
            this.m_pData.CopyTo(new_buff, 0);
            m_pData = new_buff;
            m_nCapacity = new_capacity;
        }

        //在尾部增加数据，更新索引
        m_pData[m_nSize].nType = MARSType.MRSTY_FLOAT;
        m_pData[m_nSize].floatValue = val;
        m_nSize = m_nSize + 1;

        return true;
    }
    public override bool IncDouble(double val)
    {
        //需要自动扩大缓冲区
        if (m_nSize >= m_nCapacity)
        {
            //这里是用很简单的算2次幂进行扩张，如果是服务器为了节约内存，
            //可以定制更智能的缩放方案，但是要注意STACK也不要定义的太大
            uint new_capacity = m_nCapacity * 2;
            var_data_t[] new_buff = new var_data_t[new_capacity];
            this.m_pData.CopyTo(new_buff, 0);
            m_pData = new_buff;
            m_nCapacity = new_capacity;
        }

        //在尾部增加数据，更新索引
        m_pData[m_nSize].nType = MARSType.MRSTY_DOUBLE;
        m_pData[m_nSize].doubleValue = val;
        m_nSize = m_nSize + 1;

        return true;
    }
    /// <summary>
    /// A null array throws on val.Length. Three bytes are stored as a new four-byte array whose
    /// last byte is 0, so later changes to the caller's array do not reach the list.
    /// </summary>
    public override bool IncBytes(byte[] val)
    {
        //需要自动扩大缓冲区
        uint src_len = (uint)val.Length;
        //传入值的长度+1，后一位为0，确保最后一位的0是字符串尾部。（C#里面其实不需要后面的0,.NET的数组都会自动做越界检查）
        uint real_len = src_len + 1;

        byte[] val_new = new byte[real_len];

        val.CopyTo(val_new, 0);

        // The copy is made before the growth check; the growth step itself is the same as in
        // IncBool.
        if (m_nSize >= m_nCapacity)
        {
            //这里是用很简单的算2次幂进行扩张，如果是服务器为了节约内存，
            //可以定制更智能的缩放方案，但是要注意STACK也不要定义的太大
            uint new_capacity = m_nCapacity * 2;
            var_data_t[] new_buff = new var_data_t[new_capacity];
            this.m_pData.CopyTo(new_buff, 0);

            m_pData = new_buff;
            m_nCapacity = new_capacity;
        }

        //在尾部增加数据，更新索引
        m_pData[m_nSize].nType = MARSType.MRSTY_BYTES;
        m_pData[m_nSize].strintValue = val_new;
        m_nSize = m_nSize + 1;

        return true;
    }
    /// <summary>
    /// Works like IncBytes with chars: "abc" given as three chars is stored as four, ending in a
    /// zero char.
    /// </summary>
    public override bool IncString(char[] val)
    {
        //需要自动扩大缓冲区
        uint src_len = (uint)val.Length;
        //传入值的长度+1，后一位为0，确保最后一位的0是字符串尾部。（C#里面其实不需要后面的0,.NET的数组都会自动做越界检查）
        uint real_len = src_len + 1;

        char[] val_new = new char[real_len];

        val.CopyTo(val_new, 0);

        if (m_nSize >= m_nCapacity)
        {
            //这里是用很简单的算2次幂进行扩张，如果是服务器为了节约内存，
            //可以定制更智能的缩放方案，但是要注意STACK也不要定义的太大
            uint new_capacity = m_nCapacity * 2;
            var_data_t[] new_buff = new var_data_t[new_capacity];
            this.m_pData.CopyTo(new_buff, 0);
            m_pData = new_buff;
            m_nCapacity = new_capacity;
        }

        //在尾部增加数据，更新索引
        m_pData[m_nSize].nType = MARSType.MRSTY_STRING;
        m_pData[m_nSize].wstringValue = val_new;
        m_nSize = m_nSize + 1;

        return true;
    }

    /// <summary>
    /// Only bool, int and long entries convert. A float, double, byte or string entry, or an index
    /// past the end, gives false.
    /// </summary>
    public override bool GetBool(uint index)
    {
        if (index >= m_nSize)
            return false;

        switch (m_pData[index].nType)
        {
            case MARSType.MRSTY_BOOL:
                return m_pData[index].boolValue;
            case MARSType.MRSTY_INT:
                return m_pData[index].intValue != 0;
            case MARSType.MRSTY_LONG:
                return m_pData[index].int64Value != 0;
            default:
                break;
        }

        return false;
    }
    /// <summary>
    /// Float and double values are cast, which truncates toward zero, so 2.9 gives 2 and -2.9 gives
    /// -2. A long is cast to int, which in the default unchecked context keeps only its low 32
    /// bits. A bool gives 1 or 0.
    /// </summary>
    public override int GetInt(uint index)
    {
        if (index >= m_nSize)
            return 0;

        switch (m_pData[index].nType)
        {
            case MARSType.MRSTY_BOOL:
                return Convert.ToInt32(m_pData[index].boolValue);
            case MARSType.MRSTY_INT:
                return m_pData[index].intValue;
            case MARSType.MRSTY_LONG:
                return (int)m_pData[index].int64Value;
            case MARSType.MRSTY_FLOAT:
                return (int)m_pData[index].floatValue;
            case MARSType.MRSTY_DOUBLE:
                return (int)m_pData[index].doubleValue;
            default:
                break;
        }

        return 0;
    }
    public override long GetLong(uint index)
    {
        if (index >= m_nSize)
            return 0;

        switch (m_pData[index].nType)
        {
            case MARSType.MRSTY_BOOL:
                return Convert.ToInt64(m_pData[index].boolValue);
            case MARSType.MRSTY_INT:
                return (long)m_pData[index].intValue;
            case MARSType.MRSTY_LONG:
                return m_pData[index].int64Value;
            case MARSType.MRSTY_FLOAT:
                return (long)m_pData[index].floatValue;
            case MARSType.MRSTY_DOUBLE:
                return (long)m_pData[index].doubleValue;
            default:
                break;
        }

        return 0;
    }
    /// <summary>
    /// Converting a long or a large int to float can round, because float keeps 24 bits of
    /// mantissa. For example, 16777217 reads back as 16777216.
    /// </summary>
    public override float GetFloat(uint index)
    {
        if (index >= m_nSize)
            return 0.0f;

        switch (m_pData[index].nType)
        {
            case MARSType.MRSTY_BOOL:
                return Convert.ToInt32(m_pData[index].boolValue);
            case MARSType.MRSTY_INT:
                return m_pData[index].intValue;
            case MARSType.MRSTY_LONG:
                return m_pData[index].int64Value;
            case MARSType.MRSTY_FLOAT:
                return m_pData[index].floatValue;
            case MARSType.MRSTY_DOUBLE:
                return (float)m_pData[index].doubleValue;
            default:
                break;
        }

        return 0.0f;
    }
    /// <summary>
    /// Every numeric kind converts, and a bool gives 1.0 or 0.0. Other kinds and bad indexes give
    /// 0.0.
    /// </summary>
    public override double GetDouble(uint index)
    {
        if (index >= m_nSize)
            return 0.0;

        switch (m_pData[index].nType)
        {
            case MARSType.MRSTY_BOOL:
                return Convert.ToDouble(m_pData[index].boolValue);
            case MARSType.MRSTY_INT:
                return m_pData[index].intValue;
            case MARSType.MRSTY_LONG:
                return m_pData[index].int64Value;
            case MARSType.MRSTY_FLOAT:
                return m_pData[index].floatValue;
            case MARSType.MRSTY_DOUBLE:
                return m_pData[index].doubleValue;
            default:
                break;
        }

        return 0.0;
    }
    /// <summary>
    /// The stored array itself is returned, not a copy, and it still includes the trailing zero. A
    /// stored byte entry always has at least one element, so an empty result means the index or
    /// kind did not match.
    /// </summary>
    public override byte[] GetBytes(uint index)
    {
        if (index >= m_nSize)
            return new byte[0];

        switch (m_pData[index].nType)
        {
            case MARSType.MRSTY_BYTES:
                return m_pData[index].strintValue;
            default:
                break;
        }

        return new byte[0];
    }
    /// <summary>
    /// Works like GetBytes for char entries. The stored array is returned with its trailing zero,
    /// and an empty array means there is no string entry at that index.
    /// </summary>
    public override char[] GetString(uint index)
    {
        if (index >= m_nSize)
            return new char[0];

        switch (m_pData[index].nType)
        {
            case MARSType.MRSTY_STRING:
                return m_pData[index].wstringValue;
            default:
                break;
        }

        return new char[0];
    }
    /************************************************************************/
    /* private member                                                       */
    /************************************************************************/

    //拷贝其他的list进来
    void InnerAppend(IMarsList src, uint start, uint end)
    {
        // end is exclusive, so start equal to end copies nothing.
        if (start >= end) return;

        for (uint i = start; i < end; ++i)
        {
            // Kinds other than the seven listed, such as MRSTY_NULL, are skipped, so the
            // destination can end up shorter than end minus start.
            switch (src.GetType(i))
            {
                case MARSType.MRSTY_BOOL:
                    this.IncBool(src.GetBool(i));
                    break;

                case MARSType.MRSTY_INT:
                    this.IncInt(src.GetInt(i));
                    break;

                case MARSType.MRSTY_LONG:
                    this.IncLong(src.GetLong(i));
                    break;

                case MARSType.MRSTY_FLOAT:
                    this.IncFloat(src.GetFloat(i));
                    break;

                case MARSType.MRSTY_DOUBLE:
                    this.IncDouble(src.GetDouble(i));
                    break;

                case MARSType.MRSTY_BYTES:
                    byte[] bytes = src.GetBytes(i);
                    // Array.Resize builds a new, shorter array, so the source's stored array is
                    // left alone. A stored 4-byte entry becomes 3 bytes here, and IncBytes stores
                    // it as 4 bytes again.
                    if (bytes.Length > 0) Array.Resize(ref bytes, bytes.Length - 1);
                    this.IncBytes(bytes);
                    break;

                case MARSType.MRSTY_STRING:
                    char[] chars = src.GetString(i);
                    if (chars.Length > 0) Array.Resize(ref chars, chars.Length - 1);
                    this.IncString(chars);
                    break;
            }
        }
    }

    /// <summary>
    /// Tagged slot in which nType says which value field holds the entry. Because it is a struct,
    /// CopyTo during growth copies each slot's fields, while the byte and char arrays stay shared
    /// references between the old and new buffers.
    /// </summary>
    public struct var_data_t
    {
        public MARSType nType;      //记录变长数组存储的数据类型

        public bool boolValue;      //保存基本数据类型
        public int intValue;
        public long int64Value;
        public float floatValue;
        public double doubleValue;

        public byte[] strintValue;  //字符串和二进制，这两个保存时都有\0的后续结束字节
        public char[] wstringValue;
        public ushort[] ucs2Value;

        public uint nIdent;         //变长类型的固有特征->消息的id
        public uint nSerial;        //变长类型的固有特征->消息的编号
    };

    uint m_nCapacity;           //记录当前data空间的最大容量
    /// <summary>
    /// Number of entries in use. It is at most m_nCapacity, and any index at or past it is treated
    /// as missing.
    /// </summary>
    uint m_nSize;
    var_data_t[] m_pData = new var_data_t[8];   //保存变长数据序列的缓冲区
};
