/*
 * Polled timer: each Update adds the frame time and returns true once a due time is reached, and
 * the overshoot is carried into the next period.
 */
namespace Fish
{
    // 计时器：由调用方每帧 Update(deltaTime)，到时返回 true
    public class Timer
    {
        float delay, interval, elapsed;
        bool repeat, fired;

        // delay 秒后触发一次
        public static Timer CreateOnceTimer(float delay)
        {
            return new Timer { delay = delay };
        }

        // delay 秒后第一次触发，之后每 interval 秒触发
        public static Timer CreatePepeatTimer(float delay, float interval)
        {
            return new Timer { delay = delay, interval = interval, repeat = true };
        }

        public bool Update(float deltaTime)
        {
            // A one-shot timer that has fired stays silent until Reset.
            if (fired && !repeat)
                return false;
            elapsed += deltaTime;
            // The first firing waits for delay and later firings wait for interval, at most once
            // per call. Example: delay 1, interval 0.5; a 1.7 s step fires and leaves 0.7, and a
            // following 0 s step fires again, leaving 0.2.
            float due = fired ? interval : delay;
            if (elapsed < due)
                return false;
            elapsed -= due;
            fired = true;
            return true;
        }

        public void Reset()
        {
            // Clears progress so the next firing again waits the full delay.
            elapsed = 0;
            fired = false;
        }
    }
}
