// Stand-in for the maker's WUL library (not available here): WUL.Animation, timed double animations
// driven by a System.Windows.Forms.Timer, so setters run on the UI thread.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace WUL.Animation
{
    /// <summary>Length of one animation pass.</summary>
    public struct Duration
    {
        private readonly TimeSpan span;

        public Duration(TimeSpan timeSpan)
        {
            span = timeSpan;
        }

        internal double Milliseconds
        {
            get { return Math.Max(0, span.TotalMilliseconds); }
        }
    }

    /// <summary>HoldEnd keeps the last value; Stop sets the start value again when the animation ends.</summary>
    public enum FillBehavior
    {
        HoldEnd,
        Stop
    }

    public delegate void DoubleValueSetter(object target, double value);

    /// <summary>Binds an animated value to a target through a setter delegate.</summary>
    public class DoublePropertySetter
    {
        private readonly DoubleValueSetter setter;

        public DoublePropertySetter(object target, DoubleValueSetter setter)
        {
            Target = target;
            this.setter = setter;
        }

        public object Target { get; set; }

        internal void Set(double value)
        {
            if (setter != null)
            {
                setter(Target, value);
            }
        }
    }

    /// <summary>
    /// Moves a value linearly from FromValue to ToValue over Duration, starting BeginTime after the
    /// storyboard begins; with AutoReverse it then runs back to FromValue.
    /// </summary>
    public class DoubleAnimation
    {
        private bool done;
        private bool reversed;
        private bool applied;
        private double lastFrame;

        public DoubleAnimation()
        {
            FrameRate = 60;
        }

        public DoubleAnimation(double fromValue, double toValue, Duration duration)
            : this()
        {
            FromValue = fromValue;
            ToValue = toValue;
            Duration = duration;
        }

        public DoubleAnimation(double fromValue, double toValue, Duration duration, FillBehavior fillBehavior)
            : this(fromValue, toValue, duration)
        {
            FillBehavior = fillBehavior;
        }

        public bool AutoReverse { get; set; }
        public Duration Duration { get; set; }
        public double FromValue { get; set; }
        public double ToValue { get; set; }
        public TimeSpan BeginTime { get; set; }
        public FillBehavior FillBehavior { get; set; }
        public double FrameRate { get; set; }
        public DoublePropertySetter PropertySetter { get; set; }

        /// <summary>Raised when this animation has ended (after the way back with AutoReverse).</summary>
        public event EventHandler Completed;

        /// <summary>Raised once ToValue is reached with AutoReverse, before the way back.</summary>
        public event EventHandler Reverseing;

        internal bool Done
        {
            get { return done; }
        }

        internal void Start()
        {
            done = false;
            reversed = false;
            lastFrame = double.MinValue;
        }

        /// <summary>Puts a started animation back to its start value.</summary>
        internal void Rewind()
        {
            if (applied)
            {
                Set(FromValue);
            }
            applied = false;
            done = true;
        }

        /// <summary>Applies the value for storyboard time t (milliseconds).</summary>
        internal void Tick(double t)
        {
            double local = t - BeginTime.TotalMilliseconds;
            if (done || local < 0)
            {
                return;
            }
            double d = Duration.Milliseconds;
            double total = AutoReverse ? 2 * d : d;
            if (AutoReverse && local >= d && !reversed)
            {
                // The turn is always reported, even when a late frame has passed it.
                reversed = true;
                Set(ToValue);
                if (Reverseing != null)
                {
                    Reverseing(this, EventArgs.Empty);
                }
                return;
            }
            if (local >= total)
            {
                done = true;
                Set(FillBehavior == FillBehavior.Stop || AutoReverse ? FromValue : ToValue);
                if (Completed != null)
                {
                    Completed(this, EventArgs.Empty);
                }
                return;
            }
            double part = local < d ? local / d : (total - local) / d;
            if (FrameRate > 0 && local - lastFrame < 1000 / FrameRate)
            {
                return;
            }
            lastFrame = local;
            Set(FromValue + (ToValue - FromValue) * part);
        }

        private void Set(double value)
        {
            applied = true;
            if (PropertySetter != null)
            {
                PropertySetter.Set(value);
            }
        }
    }

    /// <summary>Runs its child animations on one clock.</summary>
    public class Storyboard
    {
        private readonly List<DoubleAnimation> children = new List<DoubleAnimation>();
        private readonly Stopwatch clock = new Stopwatch();
        private Timer timer;
        private bool running;
        private int run;

        public void AddChild(DoubleAnimation child)
        {
            children.Add(child);
        }

        /// <summary>True from Begin until every child has ended or the storyboard is stopped.</summary>
        public bool IsRuning
        {
            get { return running; }
        }

        /// <summary>Raised after the last child has ended.</summary>
        public event EventHandler Completed;

        /// <summary>(Re)starts every child from the beginning.</summary>
        public void Begin()
        {
            run++;
            double rate = 10;
            foreach (DoubleAnimation child in children)
            {
                child.Start();
                rate = Math.Max(rate, child.FrameRate);
            }
            if (timer == null)
            {
                timer = new Timer();
                timer.Tick += new EventHandler(OnTick);
            }
            timer.Interval = (int)Math.Max(10, 1000 / rate);
            running = true;
            clock.Reset();
            clock.Start();
            timer.Start();
        }

        /// <summary>Stops where it is, raising no event.</summary>
        public void Stop()
        {
            run++;
            running = false;
            clock.Stop();
            if (timer != null)
            {
                timer.Stop();
            }
        }

        public void Pause()
        {
            clock.Stop();
            if (timer != null)
            {
                timer.Stop();
            }
        }

        public void Resume()
        {
            if (running && !clock.IsRunning)
            {
                clock.Start();
                timer.Start();
            }
        }

        /// <summary>Stops and puts the started children back to their start values.</summary>
        public void Reset()
        {
            Stop();
            clock.Reset();
            foreach (DoubleAnimation child in children)
            {
                child.Rewind();
            }
        }

        private void OnTick(object sender, EventArgs e)
        {
            int current = run;
            double t = clock.Elapsed.TotalMilliseconds;
            bool finished = true;
            foreach (DoubleAnimation child in children.ToArray())
            {
                child.Tick(t);
                // A handler may have paused, stopped or restarted the storyboard.
                if (current != run || !clock.IsRunning)
                {
                    return;
                }
                finished &= child.Done;
            }
            if (finished)
            {
                Stop();
                if (Completed != null)
                {
                    Completed(this, EventArgs.Empty);
                }
            }
        }
    }
}
