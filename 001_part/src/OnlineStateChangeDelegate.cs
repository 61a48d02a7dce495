/// <summary>
/// A callback handed one bool, _online, that says whether the state is online.
/// </summary>
public delegate void OnlineStateChangeDelegate(bool _online);
