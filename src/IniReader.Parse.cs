/*
 * The parsing half of IniReader. Build reads ini text: a "[Name]" line starts a section, a
 * "key=value" line is an item of the current section, lines starting with ';' or '#' are comments.
 * Names and values are kept 0-terminated in m_pBuffer; sections and items keep their positions.
 */
using System.Collections.Generic;
using System.Text;

public partial class IniReader
{
    /// <summary>
    /// Parses the whole text in one pass, filling m_Sections, m_Items and a shared byte buffer.
    /// m_pBuffer and m_nLength are set only at the end, and it returns true whenever it finishes.
    /// </summary>
    private bool Build(byte[] data, uint size)
    {
        string text = Encoding.UTF8.GetString(data, 0, (int)size);
        // A leading UTF-8 byte-order mark decodes to U+FEFF and would otherwise become part of the
        // first line.
        if (text.Length > 0 && text[0] == '\uFEFF')
        {
            text = text.Substring(1);
        }

        List<byte> buffer = new List<byte>();
        section_t pSection = null;
        // Splitting on '\n' alone also handles "\r\n" text, because Trim removes the trailing
        // '\r'.
        foreach (string raw in text.Split('\n'))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line[0] == ';' || line[0] == '#')
            {
                continue;
            }
            // "[ Name ]" gives section "Name". Items are appended to m_Items only for the newest
            // section, so each section's items sit together as nItemStart plus nItemCount.
            if (line[0] == '[' && line[line.Length - 1] == ']')
            {
                string name = line.Substring(1, line.Length - 2).Trim();
                pSection = new section_t();
                pSection.nNamePos = AddString(buffer, name);
                pSection.nHash = HashString(name);
                pSection.nItemStart = (uint)m_Items.Count;
                pSection.nItemCount = 0;
                m_Sections.Add(pSection);
                continue;
            }
            if (pSection == null)
            {
                continue; // 段外的行不算
            }

            // Only the first '=' splits the line: "a=b=c" gives key "a" and value "b=c". A line
            // with no '=' becomes a key with an empty value.
            int eq = line.IndexOf('=');
            string key = eq < 0 ? line : line.Substring(0, eq).Trim();
            string value = eq < 0 ? string.Empty : line.Substring(eq + 1).Trim();
            item_t pItem = new item_t();
            pItem.nNamePos = AddString(buffer, key);
            pItem.nHash = HashString(key);
            pItem.nValuePos = AddString(buffer, value);
            // Duplicate keys are all stored, but GetItem returns the first one.
            m_Items.Add(pItem);
            pSection.nItemCount++;
        }

        m_pBuffer = buffer.ToArray();
        m_nLength = (uint)m_pBuffer.Length;
        return true;
    }

    /// <summary>
    /// Linear scan where the hash only saves string compares. A section name that appears twice
    /// resolves to its first occurrence.
    /// </summary>
    private section_t GetSection(string section)
    {
        uint hash = HashString(section);
        foreach (section_t pSection in m_Sections)
        {
            if (pSection.nHash == hash && GetString(pSection.nNamePos) == section)
            {
                return pSection;
            }
        }
        return null;
    }

    /// <summary>
    /// Searches only this section's slice of m_Items, so equal keys in other sections never match.
    /// </summary>
    private item_t GetItem(section_t pSection, string key)
    {
        uint hash = HashString(key);
        for (uint i = 0; i < pSection.nItemCount; ++i)
        {
            item_t pItem = m_Items[(int)(pSection.nItemStart + i)];
            if (pItem.nHash == hash && GetString(pItem.nNamePos) == key)
            {
                return pItem;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null when the section or key is missing. A key written without '=' or with nothing
    /// after it returns an empty string instead.
    /// </summary>
    public string GetData(string section, string key)
    {
        section_t pSection = GetSection(section);
        if (pSection == null) return null;
        item_t pItem = GetItem(pSection, key);
        if (pItem == null) return null;
        return GetString(pItem.nValuePos);
    }

    /// <summary>
    /// sect_index is 0 on failure as well, so check the return value and not the index.
    /// </summary>
    public bool FindSectionIndex(string section, out uint sect_index)
    {
        section_t pSection = GetSection(section);
        sect_index = 0;
        if (pSection == null) return false;
        sect_index = (uint)m_Sections.IndexOf(pSection);
        return true;
    }

    public string GetSectionItemKey(uint sect_index, uint item_index)
    {
        item_t pItem = GetSectionItem(sect_index, item_index);
        return pItem == null ? null : GetString(pItem.nNamePos);
    }

    public string GetSectionItemValue(uint sect_index, uint item_index)
    {
        item_t pItem = GetSectionItem(sect_index, item_index);
        return pItem == null ? null : GetString(pItem.nValuePos);
    }

    /// <summary>
    /// Both indices are bounds-checked, so out-of-range values give null instead of throwing.
    /// </summary>
    private item_t GetSectionItem(uint sect_index, uint item_index)
    {
        if (sect_index >= m_Sections.Count) return null;
        section_t pSection = m_Sections[(int)sect_index];
        if (item_index >= pSection.nItemCount) return null;
        return m_Items[(int)(pSection.nItemStart + item_index)];
    }

    /// <summary>
    /// Reads up to the 0 terminator that AddString wrote after every stored string.
    /// </summary>
    private string GetString(uint pos)
    {
        uint end = pos;
        while (end < m_nLength && m_pBuffer[end] != 0)
        {
            ++end;
        }
        return Encoding.UTF8.GetString(m_pBuffer, (int)pos, (int)(end - pos));
    }

    private static uint AddString(List<byte> buffer, string s)
    {
        uint pos = (uint)buffer.Count;
        buffer.AddRange(Encoding.UTF8.GetBytes(s));
        buffer.Add(0);
        return pos;
    }

    /// <summary>
    /// Multiplies by 131 and adds each UTF-16 char, wrapping modulo 2^32 in the default unchecked
    /// context. For example, "ab" gives 97*131+98 = 12805. Collisions only cost a string compare,
    /// because every lookup also checks the text.
    /// </summary>
    private static uint HashString(string s)
    {
        uint hash = 0;
        foreach (char c in s)
        {
            hash = hash * 131 + c;
        }
        return hash;
    }
}
