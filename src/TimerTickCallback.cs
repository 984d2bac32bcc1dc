/// <summary>
/// Called when a timer is due, with that timer.
/// </summary>
public delegate void TimerTickCallback(Timer timer);
