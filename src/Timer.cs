/// <summary>
/// One scheduled callback of TimerManager.
/// </summary>
public class Timer
{
    /// <summary>
    /// TimerManager calls back once elapsed reaches this value.
    /// </summary>
    public float interval;
    /// <summary>
    /// Grows by each frame's delta; when due, interval is subtracted, so any overshoot carries into
    /// the next period.
    /// </summary>
    public float elapsed;
    /// <summary>
    /// When false, TimerManager drops the timer before calling back.
    /// </summary>
    public bool repeat;
    public TimerTickCallback onTimerTick;

    public Timer(float interval, TimerTickCallback onTimerTick, bool repeat)
    {
        this.interval = interval;
        this.onTimerTick = onTimerTick;
        this.repeat = repeat;
    }
}
