/*
 * Holds parsed INI data as a list of sections and a flat list of items, where each section owns a
 * contiguous run of items starting at nItemStart. Text comes either from a TextAsset under the
 * Resources folder "ini/" or from a caller's byte array. Both loaders clear earlier results before
 * passing the bytes to Build. Lookups resolve a section, then an item inside it. The Read methods
 * turn the found value into a string, int or float, and fall back to the caller's default when
 * GetData returns null.
 */
using System;
using System.Collections.Generic;

using UObject = UnityEngine.Object;

public partial class IniReader
{
    private string m_strFileName;
    private byte[] m_pBuffer;
    private uint m_nLength;
    private List<section_t> m_Sections; // Sections in file
    private List<item_t> m_Items;      // Items in file
    public IniReader()
    {
        m_pBuffer = null;
        m_nLength = 0;
        m_Sections = new List<section_t>();
        m_Items = new List<item_t>(); ;
    }
    public IniReader(string filename)
    {
        m_strFileName = filename;
        m_pBuffer = null;
        m_nLength = 0;
        m_Sections = new List<section_t>();
        m_Items = new List<item_t>();

    }
    public void Release()
    {
    }
    public void SetFileName(string filename)
    {
        m_strFileName = filename;
    }
    public string GetFileName()
    {
        return m_strFileName;
    }
    public bool LoadFromFile()
    {
        if (m_pBuffer != null)
        {
            m_pBuffer = null;
            m_nLength = 0;
        }

        m_Sections.Clear();
        m_Items.Clear();

        // Resources.Load takes a path relative to a Resources folder with no file extension. A
        // missing asset makes this return false, and the lists are already empty.
        UnityEngine.TextAsset tb = UnityEngine.Resources.Load<UnityEngine.TextAsset>("ini/" + m_strFileName);
        if ( tb == null)
        {
            return false;
        }
        return Build(tb.bytes, (uint)tb.bytes.Length);
    }
    public bool LoadFormString(byte[] str, uint size)
    {
        if (m_pBuffer != null)
        {
            m_pBuffer = null;
            m_nLength = 0;
        }

        m_Sections.Clear();
        m_Items.Clear();
        return Build(str, size);
    }
    public bool CreateHashIndex()
    {
        return false;
    }

    //-----------------------------------
    public bool FindSection(string section)
    {
        section_t pSection = GetSection(section);
        if (pSection == null) return false;
        return true;
    }

    /// <summary>
    /// item_index is the item's position within its section, not within m_Items: with nItemStart 5
    /// and the item at m_Items[6], it is 1. Items are matched by reference over the section's run.
    /// </summary>
    public bool FindSectionItemIndex(uint sect_index, string key, out uint item_index)
    {
        if (sect_index >= m_Sections.Count)
        {
            item_index = 0;
            return false;
        }
        section_t pSection = m_Sections[(int)sect_index];

        item_t pItem = GetItem(pSection, key);
        if (pItem == null)
        {
            item_index = 0;
            return false;
        }

        uint i = 0;
        item_index = 0;
        for (i = 0; i < pSection.nItemCount; ++i)
        {
            if (pItem == m_Items[(int)(pSection.nItemStart + i)])
            {
                item_index = i;
                break;
            }
        }
        return true;
    }

    public uint GetSectionCount()
    {
        return (uint)m_Sections.Count;
    }
    public uint GetSectionItemCount(uint sect_index)
    {
        if (sect_index >= m_Sections.Count)
            return 0;
        section_t pSection = m_Sections[(int)sect_index];
        if (pSection == null)
            return 0;
        return pSection.nItemCount;
    }

    public bool FindItem(string section, string key)
    {
        section_t pSection = GetSection(section);
        if (pSection == null) return false;
        item_t pItem = GetItem(pSection, key);
        if (pItem == null) return false;
        return true;
    }

    public uint GetItemCount(string section)
    {
        section_t pSection = GetSection(section);
        if (pSection == null) return 0;
        return pSection.nItemCount;
    }

    public int ReadInteger(string section, string key, int def)
    {
        string data = GetData(section, key);
        if (data != null)
        {
            // int.Parse throws FormatException on text that is not an integer, so a malformed
            // value raises an exception instead of returning def.
            return int.Parse(data);
        }
        return def;
    }
    /// <summary>
    /// Returns the value and also stores it in value; both are null whenever GetData returns null.
    /// </summary>
    public string ReadString(string section, string key, out string value)
    {
        value = GetData(section, key);
        return value;
    }
    public string ReadString(string section, string key, string def)
    {
        string data = GetData(section, key);
        if (data != null)
        {
            return data;
        }
        return def;
    }
    public float ReadFloat(string section, string key, float def)
    {
        string data = GetData(section, key);
        if (data != null)
        {
            // InvariantCulture makes '.' the decimal separator whatever the device locale, so
            // "1.5" reads as 1.5 everywhere.
            return float.Parse(data, System.Globalization.CultureInfo.InvariantCulture);
        }
        return def;
    }

    class item_t
    {
        public uint nNamePos;  // 名字表中的位置
        public uint nHash;     // 名字hash码
        public uint nValuePos; // 数据表中的位置
        public item_t()
        {
        }
    };

    /// <summary>
    /// nItemStart and nItemCount index m_Items, so a section's items are m_Items[nItemStart]
    /// through m_Items[nItemStart + nItemCount - 1].
    /// </summary>
    class section_t
    {
        public uint nNamePos;   // 名字表中的位置
        public uint nHash;      // 名字hash码
        public uint nItemStart; // item 开始位置
        public uint nItemCount; // item 数量
        public section_t()
        {
        }
    };
}
