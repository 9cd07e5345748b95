/// <summary>
/// Another void, argument-free delegate, distinct by type from TimeCallBack and TouchCB.
/// </summary>
public delegate void UIChangeCB();
