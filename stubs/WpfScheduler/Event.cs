// Stand-in for the WpfScheduler library's Event class, which no registry serves: one event the
// Scheduler control draws. It is a plain class, not a DependencyObject, so events can be built
// on a worker thread (the pages deserialize them there) and drawn on the UI thread.
using System;
using System.Windows.Media;

namespace WpfScheduler
{
    public class Event
    {
        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public string Subject { get; set; }

        public string Description { get; set; }

        public bool AllDay { get; set; }

        /// <summary>
        /// The default brush is frozen, so it may be shared across threads.
        /// </summary>
        public Brush Color { get; set; } = Brushes.LightSteelBlue;
    }
}
