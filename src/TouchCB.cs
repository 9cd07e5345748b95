/// <summary>
/// Same void, argument-free shape as TimeCallBack, yet a separate delegate type.
/// </summary>
public delegate void TouchCB();
