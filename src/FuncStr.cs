/// <summary>
/// Five plain values, Loop_1 to Loop_5, numbered 0 to 4.
/// </summary>
public enum FuncStr
{
    Loop_1,
    Loop_2,
    Loop_3,
    Loop_4,
    Loop_5,
}
