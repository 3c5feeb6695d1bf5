using System;
using System.Drawing;
using System.Windows.Forms;

namespace HealthSensorPlatform.CustomControls
{
    /// <summary>
    /// A tab with Start and Stop buttons that raise StreamingStartStop (state true on Start).
    /// </summary>
    public class StreamingView : UserControl
    {
        public event EventHandler<StreamingStartStopEventArgs> StreamingStartStop;

        Button startButton = new Button { Text = "Start", Location = new Point(8, 8) };
        Button stopButton = new Button { Text = "Stop", Location = new Point(90, 8), Enabled = false };

        public StreamingView()
        {
            startButton.Click += (s, e) => Start();
            stopButton.Click += (s, e) => Stop();
            Controls.AddRange(new Control[] { startButton, stopButton });
        }

        public bool Streaming
        {
            // The Stop button's enabled state is the only record of streaming, so Streaming starts
            // false.
            get { return stopButton.Enabled; }
        }

        public void Start()
        {
            SetStreaming(true);
        }

        public void Stop()
        {
            SetStreaming(false);
        }

        void SetStreaming(bool state)
        {
            // The buttons change before the event fires, so handlers already see Streaming equal
            // to state. Calling Start twice raises the event twice.
            startButton.Enabled = !state;
            stopButton.Enabled = state;
            if (StreamingStartStop != null)
            {
                StreamingStartStop(this, new StreamingStartStopEventArgs { state = state });
            }
        }
    }
}
