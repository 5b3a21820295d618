using System;

/// <summary>
/// Object handling the timer logic
/// </summary>
public class Timer
{
    public event CustomDelegates.VoidHandler TimerEnded;
    public event FloatHandler TimerUpdated;
    
    public float currentTime { get; private set; }

    private bool _isActive = false;
    private bool _isCountdown = false;

    /// <summary>
    /// Starts the timer
    /// </summary>
    /// <param name="starting_time"></param>
    /// <param name="is_countdown"></param>
    public void StartTimer(float starting_time, bool is_countdown)
    {
        currentTime = starting_time;
        _isCountdown = is_countdown;
        _isActive = true;
    }

    /// <summary>
    /// Stops the timer
    /// </summary>
    public void EndTimer()
    {
        currentTime = 0;
        _isActive = false;
        TimerEnded?.Invoke();
    }

    /// <summary>
    /// Pauses/resume the timer
    /// </summary>
    /// <param name="is_paused"></param>
    public void SetPauseTimer(bool is_paused)
    {
        // Resuming sets the timer active even if it has ended or was never started.
        _isActive = !is_paused;
    }

    /// <summary>
    /// Updates the timer (should be called every frame)
    /// </summary>
    /// <param name="delta"></param>
    public void UpdateTimer(float delta)
    {
        if (!_isActive)
        {
            return;
        }
        
        // Countdown subtracts delta, otherwise adds it; for example 10 with delta 0.5 becomes 9.5
        // in countdown mode.
        currentTime += _isCountdown ? -delta : delta;

        // Also triggers for a count-up timer started at or below zero. EndTimer resets currentTime
        // to 0, so the update event reports 0.
        if (currentTime <= 0)
        {
            EndTimer();
        }
        
        TimerUpdated?.Invoke(currentTime);
    }

    public delegate void FloatHandler(float value);
}
