/*
 * EventArgs subclass carrying one boolean flag, state, assigned after construction.
 */
using System;

namespace HealthSensorPlatform.CustomControls
{
    public class StreamingStartStopEventArgs : EventArgs
    {
        /// <summary>
        /// Stays false until a caller sets it.
        /// </summary>
        public bool state { get; set; }

        public StreamingStartStopEventArgs()
            : base()
        { }
    }
}
