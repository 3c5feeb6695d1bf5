using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace AlraVio
{
    /// <summary>
    /// Semicircular dial control. Initialize(form) must be called before the first paint outside
    /// the designer, because it starts the needle thread and hooks the form's closing event that
    /// stops it.
    /// </summary>
    public class BelleRia : Control
    {
        #region Private members

        /// <summary>
        /// Static, so every instance of the control shares one lock; the needle threads of several
        /// gauges take turns.
        /// </summary>
        private static Mutex mut = new Mutex();          // Data Protection
        
        /// <summary>
        /// The dial sweeps 120 degrees, measured from straight up; Minimum maps to -60 and Maximum
        /// to +60.
        /// </summary>
        private const float MIN_GRAPH_ANGLE = -60;       // Min and Max Angle of Display    
        private const float MAX_GRAPH_ANGLE = 60;
 
        protected enum eDominateAxis { eXAxis, eYAxis };

        public enum eColor { LanteNex, RaltaVel };
        public enum eControlStyle { Large, Small };

        // Location of the prog or value inside the control
        protected int progressOffset;
        protected int progressOffsetMin;
        protected int progressOffsetMax;   

        protected int outerRadius;                       // Size of the control... Dynamically calculated
        protected int innerRadius;

        protected eColor barColor;                       // Enum that describes the bar's color
        protected eControlStyle controlStyle;            // Enum that describes control style

        protected eDominateAxis dominateAxis;            // Enum describing if the control is wide or tall

        private float handPosition;                      // Where the hand is currently displaying
        private float handTarget;                        // Where the hand is intending to display
        private float handVelocity;                      // The hand's current velocity
        private float handAcceleration;                  // The hand's current acceleration
        /// <summary>
        /// -1 means no move has been timed yet, so the next moveHand call only records the time
        /// before it integrates.
        /// </summary>
        private long lastHandMoveTime = -1;              // The last time the needle moved

        private Thread workerThread;                     // Thread
        private volatile bool _shouldStop;               // Control thread execution

        /// <summary>
        /// Both start at -1 so the first design-time resize always counts as a width change.
        /// </summary>
        private int lastWidth = -1;                      // Keep the control rectangular
        private int lastHeight = -1;                     // when in design mode
        
        private Form parentForm;                         // Keep a reference to the form for form resize event

        #endregion


        #region Public Properties

        [DescriptionAttribute("Unit text to show on the background of the meter")]  // Tell the IDE what these are
        [CategoryAttribute("Appearance")]
        [BrowsableAttribute(true)]
        [DefaultValue("")]
        public string UnitsText { get; set; }

        [DescriptionAttribute("Unit text to show on the background of the meter")]  // Tell the IDE what these are
        [CategoryAttribute("Appearance")]
        [BrowsableAttribute(true)]
        public Font UnitsTextFont { get; set; }

        [DescriptionAttribute("Animate the Needle")]
        [CategoryAttribute("Appearance")]
        [BrowsableAttribute(true)]
        [DefaultValue(true)]
        public bool Animate { get; set; }           

        double NeedleSpeed { get; set; }
        double NeedleMaxSpeed { get; set; }                                         

        [DescriptionAttribute("Minimum value.")]
        [CategoryAttribute("Appearance")]
        [BrowsableAttribute(true)]
        [DefaultValue(10)]
        public float Minimum { get; set;}


        [CategoryAttribute("Appearance")]
        [BrowsableAttribute(true)]
        [DefaultValue(100)]
        public float Maximum { get; set;} 
               
        [DefaultValue(10)]
        [BrowsableAttribute(true)]
        [CategoryAttribute("Appearance")]
        public int Step { get; set; } 

        /// <summary>
        /// Setting this only moves the target; the worker thread eases handPosition toward it and
        /// repaints.
        /// </summary>
        [DefaultValue(50)]
        [BrowsableAttribute(true)]
        [CategoryAttribute("Appearance")]
        public float Value {
            get 
            { 
                return handTarget;
            }
            set 
            {
                // Clamped to Minimum..Maximum, so changing the range after setting Value does not
                // re-clamp the stored target.
                handTarget = value;
                if (handTarget > Maximum)
                    handTarget = Maximum;

                if (handTarget < Minimum)
                    handTarget = Minimum;

                // Without animation the hand jumps to the target and is redrawn here, on the
                // caller's thread; the worker thread only redraws a moving hand.
                if (!Animate)
                {
                    handPosition = handTarget;
                    Invalidate();
                }
            } 
        } 

        [BrowsableAttribute(true)]                                                  
        [CategoryAttribute("Appearance")]
        public eControlStyle ControlStyle
        {
            get
            {
                return controlStyle;
            }
            set
            {
                controlStyle = value;
                Invalidate();				
            }
        }
        #endregion


        #region Constructors
        public BelleRia()
        {
            // Attributes used to keep the control from flicking
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true); 

            // Don't want auto sizing
            AutoSize = false;

            // Initial range and value
            Minimum = 0;
            Maximum = 100;
            // Clamped against the range set just above, so the target starts at 50.
            Value = 50;
            Step = 10;

            // Select a type of meter
            barColor = eColor.LanteNex;
            dominateAxis = eDominateAxis.eXAxis;

            // Animate it
            Animate = true;
            NeedleSpeed = 150;
            NeedleMaxSpeed = 200;

            // Use factory defaults
            Minimum = 10;
            Maximum = 100;
            UnitsTextFont = new Font("Arial", 11.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }


        ~BelleRia()
        {

        }

        #endregion


        #region Drawing code
        // Calcule the angle between MIN_GRAPH_ANGLE and MAX_GRAPH_ANGLE to draw the needle
        private float CalculateNeedleAngle(float handPosition)
        {
            float needleAngle = MIN_GRAPH_ANGLE;
            float f;
            // Maximum equal to Minimum gives m = 0 and a NaN or infinite angle; the comparisons
            // below do not catch NaN.
            float m = this.Maximum - this.Minimum;
            f = (handPosition - this.Minimum) / m;  // Figure out what percentage we are across the graph
            // Example: Minimum 10, Maximum 100, position 55 gives f = 0.5 and an angle of 0,
            // straight up.
            needleAngle = (f * (MAX_GRAPH_ANGLE - MIN_GRAPH_ANGLE)) + MIN_GRAPH_ANGLE; // Use that p to calculate the angle

            if (needleAngle < MIN_GRAPH_ANGLE)
                needleAngle = MIN_GRAPH_ANGLE;
            if (needleAngle > MAX_GRAPH_ANGLE)
                needleAngle = MAX_GRAPH_ANGLE;

            return needleAngle;
        }

        /// <summary>
        /// needleColor is not used; the fixed greys below give the needle its colour.
        /// </summary>
        protected void DrawNeedle(Graphics graphics, Color needleColor)
        {
            // Assume horizontal
            int size = ClientRectangle.Height; 

            // The pivot and length follow the dial radius that OnPaint uses for the ticks: the
            // height, or half the width on a control narrower than twice its height.
            if (ClientRectangle.Width < ClientRectangle.Height * 2)
                size = ClientRectangle.Width / 2;
            float center = (ClientRectangle.Width/2f);

            // Translate the needle to the center and rotate it
            graphics.TranslateTransform(center, size);
            graphics.RotateTransform(CalculateNeedleAngle(handPosition));

            // Draw the needle as a line with a point
            GraphicsPath path = new GraphicsPath();

            path.StartFigure();
            path.AddLine(-2, 0, 0, -size+30);
            path.AddLine(0, -size + 30, +2, 0);
            path.CloseFigure();
            
                    using (SolidBrush brush2 = new SolidBrush(Color.FromArgb(150, 150, 150)))
                    {
                        // Two copies shifted 2 and 3 pixels left make a grey shadow; the +3 below
                        // puts the dark needle back on the pivot.
                        graphics.TranslateTransform(-2, 0);
                        graphics.FillPath(brush2, path);
                        graphics.TranslateTransform(-1, 0);
                        graphics.FillPath(brush2, path);
            
                    }
                    graphics.TranslateTransform(3, 0);
            
            // Needle base blob
            Rectangle blob = new Rectangle(-7, -7, 14, 14);
            using (SolidBrush brush2 = new SolidBrush(Color.FromArgb(20, 20, 20)))
            {
                graphics.FillPath(brush2, path);
                graphics.FillEllipse(brush2, blob);
            }
            
            // Needle blob center
            Rectangle blob2 = new Rectangle(-3, -3, 6, 6);
            using (SolidBrush brush2 = new SolidBrush(Color.FromArgb(50, 50, 50)))
            {
                graphics.FillEllipse(brush2, blob2);
            }
            
            // Later drawing relies on an identity transform, so the transform is cleared here.
            graphics.ResetTransform();
            
       
        }

        private void DrawBackground(Graphics graphics, Rectangle rect)
        {              

            Color color1 = Color.FromArgb(237, 237, 237);
            Color color2 = Color.FromArgb(202, 202, 202);

            Color pathColor1 = color1;
            Color pathColor2 = color2;

            int r = 5;
            GraphicsPath gp = new GraphicsPath();
            gp.StartFigure();

            if (this.Focused)
                    gp = new GraphicsPath();
            // Inset 2 pixels so the rounded face sits inside the border lines drawn below.
            rect.Inflate(-2, -2);
            gp.AddArc(rect.Left, rect.Top, r, r, 180, 90);
            gp.AddArc(rect.Right - (r + 1), rect.Top, r, r, 270, 90);
            gp.AddArc(rect.Right - (r + 1), rect.Bottom - (r + 1), r, r, 0, 90);
            gp.AddArc(rect.Left, rect.Bottom - (r + 1), r, r, 90, 90);
            gp.CloseFigure();
            gp.CloseFigure();    

            graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // The brush covers the whole client area, so the gradient runs from top to bottom at
            // any inset.
            using (LinearGradientBrush axisBrush = new LinearGradientBrush(ClientRectangle, 
                pathColor1, pathColor2, 90))
            {
                graphics.FillPath (axisBrush, gp);
            }

            using(Pen pen = new Pen(Color.FromArgb(220, 220, 220), 3)) {        
                graphics.DrawLine(pen, ClientRectangle.Width - 3, ClientRectangle.Y + 1, ClientRectangle.Width - 3, ClientRectangle.Height - 3);
                graphics.DrawLine(pen, ClientRectangle.X + 1, ClientRectangle.Y + 1, ClientRectangle.Width - 3, ClientRectangle.Y+1);
            }


            using(Pen pen = new Pen(Color.FromArgb(110, 110, 110))) {        
                    graphics.DrawRectangle(pen, ClientRectangle.X + 1, ClientRectangle.Y + 1, ClientRectangle.Width - 3, ClientRectangle.Height - 3);
            }



        }

        private void DrawTickMarks(Graphics graphics)
        {
        }

        private void DrawBackgroundUnits(Graphics graphics)
        {
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(100, 100, 100)))
            {
                StringFormat strFormat = new StringFormat();
                strFormat.FormatFlags = StringFormatFlags.NoClip;

                // The units caption sits with its bottom centre on the middle of the control,
                // above the needle pivot.
                Rectangle rect = TextLayoutHelper2.BuildTextRectangle(graphics, UnitsTextFont, UnitsText,
                                                          new Point(ClientRectangle.Width / 2, ClientRectangle.Height / 2),
                                                          TextLayoutHelper2.eTextRectPosition.eBottomCenter);

                graphics.DrawString(UnitsText, UnitsTextFont, brush, rect, strFormat);
            }

        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // Thrown on every runtime paint until Initialize has stored the form; the designer
            // skips the check.
            if (!DesignMode && parentForm == null)
                throw new Exception("You must call Initialize Member of control... Example: 'belleRia1.Initialize(this);'"); 

            Color needleColor = Color.FromArgb(0, 178, 169);
            Rectangle rect = ClientRectangle;
            Graphics graphics;
            float outerWidth;
            float innerWidth;
            float height;
            float cx = rect.Width/2f;

            int size = ClientRectangle.Height;

            // size is the dial radius; on a control narrower than twice its height the width
            // limits it, so the arc stays inside.
            if (ClientRectangle.Width < ClientRectangle.Height * 2)
                size = ClientRectangle.Width / 2;

            graphics = pevent.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Stuff for a horizontal
            DrawBackground(graphics, rect);

           
            // Integer division: a height of 150 gives outerWidth 15 and innerWidth 10, so ticks
            // keep their length between these steps.
            outerWidth = size /(10);
            innerWidth = size /(15);

            height = outerWidth - innerWidth;

            using (SolidBrush brush = new SolidBrush(Color.FromArgb(100, 100, 100)))
            {
                float i = 0; 
                // Ticks every 5 degrees from -60 to +60, 25 in all.
                for (i = MIN_GRAPH_ANGLE; i <= MAX_GRAPH_ANGLE; i+= 5)
                {
                    // The height of sample text leaves a band at the rim for the labels.
                    string s = "1234";

                    SizeF size2 = graphics.MeasureString(s, Font);

                    graphics.TranslateTransform(cx, size);
                    graphics.RotateTransform(i);

                    using (Pen pen = new Pen(Color.DarkGray))
                    {
                        graphics.DrawLine(pen, 0, -size + size2.Height + height, 0, -size + size2.Height + height + innerWidth);
                    }

                    
                    StringFormat strFormat2 = new StringFormat();
                    strFormat2.FormatFlags = StringFormatFlags.NoClip;

                    // Every 20 degrees a longer tick is drawn, but only the end ticks at -60 and
                    // +60 receive text; the others draw an empty string.
                    if ((i % 20) == 0)
                    {
                        string s2 = "";
                        if (i == MIN_GRAPH_ANGLE)
                        {
                            s2 = Minimum.ToString();
                        }
                        if (i == MAX_GRAPH_ANGLE)
                        {
                            s2 = Maximum.ToString();
                        }
                        Rectangle rectf = TextLayoutHelper2.BuildTextRectangle(graphics, Font, s2, new Point(0, -size+15),
                                                                   TextLayoutHelper2.eTextRectPosition.eBottomCenter);

                        graphics.DrawString(s2, Font, brush, rectf, strFormat2);

                        using (Pen pen = new Pen(Color.FromArgb(70, 70, 70)))
                        {
                            graphics.DrawLine(pen, 0, -size + (size2.Height), 0, -size + (size2.Height) + outerWidth);
                        }
                    }

                    // Each tick rotates from a fresh origin, so the transform is reset every pass.
                    graphics.ResetTransform();
                }
            }


            DrawBackgroundUnits(graphics);

            // Draw the needle last
            DrawNeedle(graphics, needleColor);
        }

        #endregion


        #region Animating code

        // Are we there yet?
        private bool handNeedsToMove()
        {
            // 0.01 is the tolerance that counts as arrived.
            return (Math.Abs(handPosition - handTarget) > 0.01);
        }

        // Utility to return the 
        // sign of a value
        private float Signum(float val)
        {
            if (val < 0.0)
                return -1;
            else if (val > 0.0)
                return 1;
            else
                return 0;
        }

        // Utility to get the time in ms
        private long GetTime()
        {
            // Milliseconds since year one, so the count does not wrap at midnight.
            return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        }

        // Move the needle
        private void moveHand()
        {
            if (!handNeedsToMove())
                return;

            // If not animating, force position and redraw at once
            if (!Animate)
            {
                handPosition = handTarget;
                handVelocity = 0;
                lastHandMoveTime = -1;
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(Invalidate));
                return;
            }

            // If this isn't the beginning
            if (lastHandMoveTime != -1)
            {
                long now = GetTime();

                // cast to float... Needle code is float
                float elapsedTime = (float)(now - lastHandMoveTime) / 1000.0f;

                // previous direction
                float sign = Signum(handVelocity);

                // If less than max, increase speed
                if (Math.Abs(handVelocity) < NeedleMaxSpeed)
                {
                    // A spring toward the target: the further away, the harder the push, until the
                    // speed reaches NeedleMaxSpeed.
                    handAcceleration = (float)NeedleSpeed * (handTarget - handPosition);
                }
                else
                    handAcceleration = 0;

                handPosition += handVelocity * elapsedTime;
                handVelocity += handAcceleration * elapsedTime;

                // If the new position passes the target
                // then stop
                if ((handTarget - handPosition) * sign < 0.01 * sign)
                {
                    handPosition = handTarget;
                    handVelocity = 0;
                    handAcceleration = 0;
                    // Resetting to -1 makes the next move begin with a timing-only call.
                    lastHandMoveTime = -1;
                } else
                    // store the last move time
                    lastHandMoveTime = GetTime();

                // Redraw, on the thread that owns the control
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(Invalidate));
            } else {
                // store the last move time
                lastHandMoveTime = GetTime();

                // Call back again for initialization 
                // purposes
                moveHand();
            }
        }

        #endregion


        #region Start / Stop Thread

        // Handle the thread stuff
        public void StartThread()
        {
            // Create the thread object, passing in the 
            // DoWork method via a ThreadStart delegate.
            // This does not start the thread.
            workerThread = new Thread(new ThreadStart(this.DoWork));

            // Start the thread
            workerThread.Start();
        }


        public void StopThread()
        {
            // Signal the thread to stop, and then
            // wait until it does.
            RequestStop();
            // Blocks the calling thread until DoWork leaves its loop, so close waits up to one
            // loop pass.
            workerThread.Join();
        }


        public void DoWork()
        {
            // _shouldStop is volatile so this loop sees RequestStop set from the UI thread.
            while (!this._shouldStop)
            {
                // Protect the data so no collisions with the gui
                mut.WaitOne();
                // moveHand hands its Invalidate to the UI thread.
                moveHand();

                // release 
                mut.ReleaseMutex();

                // Sleep
                Thread.Sleep(1);
            }
        }

        // Signal the thread loop to stop
        public void RequestStop()
        {
            _shouldStop = true;
        }

        #endregion


        private void InitializeComponent()
        {
            this.SuspendLayout();
            
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Resize += new System.EventHandler(this.BelleRia_Resize);
  
            this.ResumeLayout(false);

        }

        #region Mouse and Events
        /// <summary>
        /// Starts the thread first; calling it twice starts a second thread and a second closing
        /// handler, and StopThread joins only the latest thread.
        /// </summary>
        public void Initialize(Form parentForm)
        {
            StartThread();

            // Hook the Form's closing event, so we can stop the thread when the 
            // form is closed...
            // Keep a reference to the form too
            this.parentForm = parentForm; 
            parentForm.FormClosing += new FormClosingEventHandler(form_FormClosing);

        }

        private void form_FormClosing(object sender, FormClosingEventArgs e)
        {
            StopThread();
        }

        // OnSizeChanged Keeps the control rectangular
        protected override void OnSizeChanged(System.EventArgs e)
        {
            // In the designer the edited side wins: a new width sets height to half, else a new
            // height sets width to double.
            if (DesignMode)
            {
                if (Width != lastWidth)
                {
                    Height = Width / 2;
                }
                else if (Height != lastHeight)
                {
                    Width = Height * 2;
                }
            }

            // Recorded after the adjustment, so the nested resize from setting Width or Height
            // sees no change and stops.
            lastWidth = Width;
            lastHeight = Height;

            Invalidate();

            base.OnSizeChanged(e);
        }


        private void BelleRia_Resize(object sender, EventArgs e)
        {
            Invalidate();
        }
        #endregion
    }
}
