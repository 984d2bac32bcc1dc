using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls back after a time, once or every interval until disposed. The start's Update ticks it
/// every frame.
/// </summary>
class TimerManager : Singleton<TimerManager>
{
    List<Timer> timers = new List<Timer>();

    public Timer Schedule(float seconds, TimerTickCallback callback, bool repeat)
    {
        Timer timer = new Timer(seconds, callback, repeat);
        timers.Add(timer);
        return timer;
    }

    public void Dispose(TimerTickCallback callback)
    {
        timers.RemoveAll(timer => timer.onTimerTick == callback);
    }

    public void Update()
    {
        foreach (Timer timer in timers.ToArray())
        {
            // A callback earlier in this frame may have disposed it.
            if (!timers.Contains(timer))
            {
                continue;
            }
            timer.elapsed += Time.deltaTime;
            if (timer.elapsed < timer.interval)
            {
                continue;
            }
            timer.elapsed -= timer.interval;
            if (!timer.repeat)
            {
                timers.Remove(timer);
            }
            timer.onTimerTick(timer);
        }
    }
}
