/// <summary>
/// A callback that takes no arguments and returns no value.
/// </summary>
public delegate void FirstIntoDaTingCb();
