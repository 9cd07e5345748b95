using UnityEngine;

internal class NormalUtil
{
    /// <summary>
    /// 浮点型只表示到小数点后15位
    /// </summary>
    private const double DOUBLE_DELTA = 2.220446049250313e-16;

    private const double FLOAT_DELTA = 1.1920928955078125e-07;

    /// <summary>
    /// 判断2个Double类型是否相等
    /// </summary>
    /// <param name="value1"></param>
    /// <param name="value2"></param>
    /// <returns></returns>
    public static bool DoubleEqual(double value1, double value2)
    {
        return value1 == value2 || System.Math.Abs(value1 - value2) < DOUBLE_DELTA;
    }
    //判断两个浮点型是否相等
    public static bool FloatEqual(double value1, double value2)
    {
        return value1 == value2 || System.Math.Abs(value1 - value2) < FLOAT_DELTA;
    }

    /// <summary>
    /// 值1是否大于值2
    /// </summary>
    /// <param name="value1"></param>
    /// <param name="value2"></param>
    /// <returns></returns>
    public static bool GreaterThan(double value1, double value2)
    {
        return value1 > value2 && !DoubleEqual(value1, value2);
    }

    /// <summary>
    /// 判断值1是否大于等于值2
    /// </summary>
    /// <param name="value1"></param>
    /// <param name="value2"></param>
    /// <returns></returns>
    public static bool GreaterThanOrEqual(double value1, double value2)
    {
        return value1 > value2 || DoubleEqual(value1, value2);
    }

    /// <summary>
    /// 判断一个浮点数是否为0
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool IsZero(double value)
    {
        return System.Math.Abs(value) < DOUBLE_DELTA;
    }

    /// <summary>
    /// 判断值1是否小于值2
    /// </summary>
    /// <param name="value1"></param>
    /// <param name="value2"></param>
    /// <returns></returns>
    public static bool LessThan(double value1, double value2)
    {
        return value1 < value2 && !DoubleEqual(value1, value2);
    }

    /// <summary>
    /// 判断值1是否小于等于值2
    /// </summary>
    /// <param name="value1"></param>
    /// <param name="value2"></param>
    /// <returns></returns>
    public static bool LessThanOrEqual(double value1, double value2)
    {
        return value1 < value2 || DoubleEqual(value1, value2);
    }

    /// <summary>
    /// 获取字符串Hash值，字符串大小写相关
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static uint GetHashValueCase(byte[] name)
    {
        uint key = 0;

        for (int i = 0; i < name.Length; i++)
        {
            key = key * 131 + name[i];
        }

        return key;
    }

    public static uint GetHashValueCase(string name)
    {
        uint key = 0;

        for (int i = 0; i < name.Length; i++)
        {
            key = key * 131 + name[i];
        }

        return key;
    }

    public static unsafe uint StrLen(byte* p)
    {
        //预防出错，最大返回10000
        uint i = 0;
        while (*(p + i) != 0)
        {
            ++i;
            if (i > 10000)
                break;
        }

        return i;
    }
}
