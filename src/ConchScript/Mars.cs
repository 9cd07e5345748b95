/*
 * Mars is a tagged value: m_nType says which backing field is current, each Set method switches
 * the tag and writes only that field, and each Get method converts from whatever the tag says.
 * Numeric getters convert between bool, int, long, float and double, and give false or zero for
 * the null and array kinds. GetBytes and GetString return an empty array unless the tag matches.
 * Incoming arrays are cloned, so later changes to the caller's array do not reach the stored
 * value.
 */
using System;

namespace ConchScript
{
    public class Mars : IMars
    {
        /// <summary>
        /// The null kind; only the long field is zeroed, and the other fields keep their C#
        /// defaults.
        /// </summary>
        public Mars() //构造空模型
        {
            m_nType = MARSType.MRSTY_NULL;
            m_int64Value = 0;
        }
        /// <summary>
        /// Copies only the field named by the source tag. Array kinds are cloned again through
        /// InnerSetString and InnerSetWideStr, so the two instances share no array. A null src
        /// throws.
        /// </summary>
        public Mars(Mars src) //拷贝成员.
        {
            m_nType = src.m_nType;
            switch (m_nType)
            {
                case MARSType.MRSTY_BOOL:
                    m_boolValue = src.m_boolValue;
                    break;
                case MARSType.MRSTY_INT:
                    m_intValue = src.m_intValue;
                    break;
                case MARSType.MRSTY_LONG:
                    m_int64Value = src.m_int64Value;
                    break;
                case MARSType.MRSTY_FLOAT:
                    m_floatValue = src.m_floatValue;
                    break;
                case MARSType.MRSTY_DOUBLE:
                    m_doubleValue = src.m_doubleValue;
                    break;
                case MARSType.MRSTY_BYTES:
                    InnerSetString(src.GetBytes());
                    break;
                case MARSType.MRSTY_STRING:
                    InnerSetWideStr(src.GetString());
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The type argument is ignored in every typed constructor. The tag comes from the overload
        /// picked by the value's static type, so Mars(0, 5L) holds a long and Mars(0, 5) holds an
        /// int.
        /// </summary>
        public Mars(int type, bool value)
        {
            m_nType = MARSType.MRSTY_BOOL;
            m_boolValue = value;
        }
        public Mars(int type, int value)
        {
            m_nType = MARSType.MRSTY_INT;
            m_intValue = value;
        }

        public Mars(int type, long value)
        {
            m_nType = MARSType.MRSTY_LONG;
            m_int64Value = value;
        }

        public Mars(int type, float value)
        {
            m_nType = MARSType.MRSTY_FLOAT;
            m_floatValue = value;
        }

        public Mars(int type, double value)
        {
            m_nType = MARSType.MRSTY_DOUBLE;
            m_doubleValue = value;
        }

        public Mars(int type, byte[] value)
        {
            m_nType = MARSType.MRSTY_BYTES;
            InnerSetString(value);
        }

        public Mars(int type, char[] value)
        {
            m_nType = MARSType.MRSTY_STRING;
            InnerSetWideStr(value);
        }

        override public MARSType GetType()
        {
            return m_nType;
        }

        override public bool IsInteger()
        {
            return m_nType == MARSType.MRSTY_INT || m_nType == MARSType.MRSTY_LONG;
        }

        override public bool IsReal()
        {
            return m_nType == MARSType.MRSTY_FLOAT || m_nType == MARSType.MRSTY_DOUBLE;
        }

        override public bool IsNumber()
        {
            return IsInteger() || IsReal();
        }

        /// <summary>
        /// Only bool, int and long give a real answer; float and double fall through to false even
        /// when nonzero, so 1.5 reads as false.
        /// </summary>
        override public bool GetBool()
        {
            switch (m_nType)
            {
                case MARSType.MRSTY_BOOL:
                    return m_boolValue;
                case MARSType.MRSTY_INT:
                    return(m_intValue != 0);
                case MARSType.MRSTY_LONG:
                    return (m_int64Value != 0);
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Long keeps its low 32 bits, so 4294967297 gives 1. Float and double truncate toward
        /// zero, so 3.9 gives 3 and -3.9 gives -3. Bool gives 1 or 0.
        /// </summary>
        override public int GetInt()
        {
            switch (m_nType)
            {
                case MARSType.MRSTY_BOOL:
                    return Convert.ToInt32(m_boolValue);
                case MARSType.MRSTY_INT:
                    return m_intValue;
                case MARSType.MRSTY_LONG:
                    return (int)m_int64Value;
                case MARSType.MRSTY_FLOAT:
                    return (int)m_floatValue;
                case MARSType.MRSTY_DOUBLE:
                    return (int)m_doubleValue;
                default:
                    break;
            }
            return 0;
        }

        override public long GetLong()
        {
            switch (m_nType)
            {
                case MARSType.MRSTY_BOOL:
                    return Convert.ToInt64(m_boolValue);
                case MARSType.MRSTY_INT:
                    return m_intValue;
                case MARSType.MRSTY_LONG:
                    return m_int64Value;
                case MARSType.MRSTY_FLOAT:
                    return (long)m_floatValue;
                case MARSType.MRSTY_DOUBLE:
                    return (long)m_doubleValue;
                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Bool goes through Convert.ToInt16 to 1 or 0. Int and long can lose precision as float:
        /// 16777217 becomes 16777216.
        /// </summary>
        override public float GetFloat()
        {
            switch (m_nType)
            {
                case MARSType.MRSTY_BOOL:
                    return Convert.ToInt16(m_boolValue);
                case MARSType.MRSTY_INT:
                    return m_intValue;
                case MARSType.MRSTY_LONG:
                    return m_int64Value;
                case MARSType.MRSTY_FLOAT:
                    return m_floatValue;
                case MARSType.MRSTY_DOUBLE:
                    return (float)m_doubleValue;
                default:
                    break;
            }
            return 0.0F;
        }

        /// <summary>
        /// Long values beyond 2^53 lose precision, for example 9007199254740993 becomes
        /// 9007199254740992.
        /// </summary>
        override public double GetDouble()
        {
            switch (m_nType)
            {
                case MARSType.MRSTY_BOOL:
                    return Convert.ToDouble(m_boolValue);
                case MARSType.MRSTY_INT:
                    return m_intValue;
                case MARSType.MRSTY_LONG:
                    return m_int64Value;
                case MARSType.MRSTY_FLOAT:
                    return m_floatValue;
                case MARSType.MRSTY_DOUBLE:
                    return m_doubleValue;
                default:
                    break;
            }
            return 0.0;
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so a caller that writes into it changes
        /// this value.
        /// </summary>
        override public byte[] GetBytes()
        {
            if (m_nType == MARSType.MRSTY_BYTES)
            {
                return (byte[])m_stringValue;
            }
            return new byte[0];
        }

        override public char[] GetString()
        {
            if (m_nType == MARSType.MRSTY_STRING)
            {
                return (char[])m_wstringValue;
            }
            return new char[0];
        }

        /// <summary>
        /// Only the tag and the long field are reset. The other fields, including any stored
        /// arrays, keep their contents but are ignored, because every getter goes by the tag.
        /// </summary>
        override public void SetUnknown()
        {
            m_nType = MARSType.MRSTY_NULL;
            m_int64Value = 0;
        }

        override public void SetBool(bool val)
        {
            m_nType = MARSType.MRSTY_BOOL;
            m_boolValue = val;
        }

        override public void SetInt(int val)
        {
            m_nType = MARSType.MRSTY_INT;
            m_intValue = val;
        }

        override public void SetLong(long val)
        {
            m_nType = MARSType.MRSTY_LONG;
            m_int64Value = val;
        }

        override public void SetFloat(float val)
        {
            m_nType = MARSType.MRSTY_FLOAT;
            m_floatValue = val;
        }

        override public void SetDouble(double val)
        {
            m_nType = MARSType.MRSTY_DOUBLE;
            m_doubleValue = val;
        }

        override public void SetBytes(byte[] val)
        {
            m_nType = MARSType.MRSTY_BYTES;
            InnerSetString(val);
        }

        override public void SetString(char[] val)
        {
            m_nType = MARSType.MRSTY_STRING;
            InnerSetWideStr(val);
        }

        /// <summary>
        /// Clones so the stored array is independent of the caller's array; a null val throws
        /// NullReferenceException.
        /// </summary>
        private void InnerSetString(byte[] val)
        {
            m_stringValue = (byte[])val.Clone();
        }

        private void InnerSetWideStr(char[] val)
        {
            m_wstringValue = (char[])val.Clone();
        }

        /// <summary>
        /// Only the field that matches m_nType holds the current value; setters never clear the
        /// others.
        /// </summary>
        private bool m_boolValue;
        private int m_intValue;
        private long m_int64Value;
        private float m_floatValue;
        private double m_doubleValue;
        private byte[] m_stringValue;
        private char[] m_wstringValue;

        private MARSType m_nType;
    }
}
