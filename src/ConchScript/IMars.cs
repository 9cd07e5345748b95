/*
 * Defines the two abstract value shapes of the script layer. IMars is one tagged scalar: GetType
 * reports which kind it holds now, each Set method replaces both kind and value, and the Get
 * methods read it back as a requested kind. IMarsList is an append-only list whose elements may
 * each have a different kind. Its operator + overloads send each C# value to the matching Inc
 * method, or a list to Concat, so a chain like list + 1 + "a" appends both values in order to the
 * same list.
 */
namespace ConchScript
{
    /// <summary>
    /// 基础数据类型Mars实现抽象基类
    /// </summary>
    abstract public class IMars
    {
        // 获取数据类型--Mars类型
        abstract public MARSType GetType();

        // 判断是否为整数类型
        abstract public bool IsInteger();

        // 判断是否为实数类型
        abstract public bool IsReal();

        // 判断是否为数字类型
        abstract public bool IsNumber();

        // 获取布尔类型值
        abstract public bool GetBool();

        // 获取32位值
        abstract public int GetInt();

        // 获取64位值
        abstract public long GetLong();

        // 获取32位浮点值
        abstract public float GetFloat();

        // 获取64位浮点值
        abstract public double GetDouble();

        // 获取字节序列值
        abstract public byte[] GetBytes();

        // 获取字符序列值
        abstract public char[] GetString();

        // 设置未知类型
        abstract public void SetUnknown();

        // 设置布尔类型
        abstract public void SetBool(bool val);

        // 设置32位值
        abstract public void SetInt(int val);

        // 设置64位值
        abstract public void SetLong(long val);

        // 设置32位浮点值
        abstract public void SetFloat(float val);

        // 设置64位浮点值
        abstract public void SetDouble(double val);

        // 设置原始数据值
        abstract public void SetBytes(byte[] val);

        // 设置宽字符串
        abstract public void SetString(char[] val);
    }
    /// <summary>
    /// 基础数据类型List实现抽象基类,可包含元素类型为bool,int32,int64,float,double,byte[],string类型。List为异构类型，但是只允许追加动作（及Concat和append）
    /// 值得指出的是，Append方法的src是指src的所有元素是指定类型的情况下新list的前置类型，如果src的元素是非指定类型的，则append完成后新list会变成异构类型
    /// </summary>
    abstract public class IMarsList
    {
        //******** List计算 ********

        // 计算2个List的和

        public static IMarsList operator +(IMarsList a, bool val)
        {
            // Every + overload changes the left operand and returns that same instance, so after y
            // = a + v, y and a are one list. The bool from the Inc call is dropped, so a rejected
            // append gives no signal here.
            a.IncBool(val);
            return a;
        }

        /// <summary>
        /// A byte is widened to int and stored as a 32-bit element, so 200 is stored as int 200.
        /// </summary>
        public static IMarsList operator +(IMarsList a, byte val)
        {
            a.IncInt(val);
            return a;
        }

        /// <summary>
        /// A short is sign-extended, so -5 is stored as int -5.
        /// </summary>
        public static IMarsList operator +(IMarsList a, short val)
        {
            a.IncInt(val);
            return a;
        }

        public static IMarsList operator +(IMarsList a, int val)
        {
            a.IncInt(val);
            return a;
        }

        /// <summary>
        /// The uint is reinterpreted as int in an unchecked context, so 3000000000 is stored as
        /// -1294967296; values up to int.MaxValue are unchanged.
        /// </summary>
        public static IMarsList operator +(IMarsList a, uint val)
        {
            a.IncInt((int)val);
            return a;
        }

        public static IMarsList operator +(IMarsList a, long val)
        {
            a.IncLong(val);
            return a;
        }

        /// <summary>
        /// Values above long.MaxValue wrap to negative, for example ulong.MaxValue is stored as -1.
        /// </summary>
        public static IMarsList operator +(IMarsList a, ulong val)
        {
            a.IncLong((long)val);
            return a;
        }

        public static IMarsList operator +(IMarsList a, float val)
        {
            a.IncFloat(val);
            return a;
        }

        public static IMarsList operator +(IMarsList a, double val)
        {
            a.IncDouble(val);
            return a;
        }

        public static IMarsList operator +(IMarsList a, byte[] val)
        {
            a.IncBytes(val);
            return a;
        }

        /// <summary>
        /// The string is first copied into a new char array; a null string throws before anything
        /// is appended.
        /// </summary>
        public static IMarsList operator +(IMarsList a, string val)
        {
            a.IncString(val.ToCharArray());
            return a;
        }

        public static IMarsList operator +(IMarsList a, char[] val)
        {
            a.IncString(val);
            return a;
        }

        /// <summary>
        /// Hands val to Concat, which by its contract adds val's elements to the end of a; Concat's
        /// bool result is dropped.
        /// </summary>
        public static IMarsList operator +(IMarsList a, IMarsList val)
        {
            a.Concat(val);
            return a;
        }

        // 追加其它List所有元素到当前List尾部
        abstract public bool Concat(IMarsList args);

        // 将src从start处开始的count个元素追加到本list~~src的所有元素必须是同一个类型~~其中涉及到的start/count/序号/数量等都是以元素为单位的
        abstract public bool Append(IMarsList src, uint start, uint count);

        // 清除list
        abstract public void Clear();

        // 判断是否为空列表
        abstract public bool IsEmpty();

        // 获取列表大小
        abstract public uint GetCount();

        // 获取MARS类型
        abstract public MARSType GetType(uint index);

        // 追加布尔类型，返回成功与否
        abstract public bool IncBool(bool val);

        // 追加32位类型，返回成功与否
        abstract public bool IncInt(int val);

        // 追加64位类型，返回成功与否
        abstract public bool IncLong(long val);

        // 追加32位浮点类型，返回成功与否
        abstract public bool IncFloat(float val);

        // 追加64位浮点类型，返回成功与否
        abstract public bool IncDouble(double val);

        // 追加字节列表，返回成功与否
        abstract public bool IncBytes(byte[] val);

        // 追加字符列表，返回成功与否
        abstract public bool IncString(char[] val);

        // 得到布尔类型值
        abstract public bool GetBool(uint index);

        // 得到32位类型值
        abstract public int GetInt(uint index);

        // 得到64位类型值
        abstract public long GetLong(uint index);

        // 得到32位浮点类型值
        abstract public float GetFloat(uint index);

        // 得到64位浮点类型值
        abstract public double GetDouble(uint index);

        // 得到字节列表值
        abstract public byte[] GetBytes(uint index);

        // 得到字符列表值
        abstract public char[] GetString(uint index);
    }
}
