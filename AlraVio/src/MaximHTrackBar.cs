/*
 * Draws and drives a horizontal slider control, doing its own painting, mouse dragging and
 * keyboard stepping. Each paint lays out the track, ticks and knob from the client size and the
 * Minimum, Maximum and Interval settings. It stores two results in fields: the knob rectangle and
 * a list of snap points, one per Interval step. The mouse handlers read those fields, so clicks
 * and drags act on the layout of the most recent paint. Value changes go through the Value setter,
 * which clamps and raises ValueChanged, except during a drag, which writes the backing field and
 * raises Scroll and ValueChanged itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AlraVio
{
    [ToolboxBitmap(typeof(TrackBar))]
    public class MaximHTrackBar : Control
    {
        /// <summary>
        /// OnSizeChanged keeps the control height between MIN_HEIGHT and MAX_HEIGHT, and OnPaint
        /// never lays out more than MAX_HEIGHT pixels.
        /// </summary>
        private const int MAX_HEIGHT = 30;
        private const int MIN_HEIGHT = 18;

        private bool hover, pressed, spacePressed;
        /// <summary>
        /// Knob rectangle as last painted; OnMouseDown hit-tests against it. Before the first paint
        /// it is empty, so a press misses it and, since its X is 0, counts as right of the knob.
        /// </summary>
        private Rectangle knobHotRect = Rectangle.Empty;
        /// <summary>
        /// Recomputed on each paint as the client width minus the width-based knob size, offset by
        /// half that size.
        /// </summary>
        private Rectangle knobTravel = Rectangle.Empty;
        /// <summary>
        /// Rebuilt on every paint with one entry per Interval step from Minimum up to Maximum,
        /// pairing an x position on the tick row with its value. Paint places the knob on the entry
        /// for Value, and dragging snaps to the nearest one. It is empty when Minimum equals
        /// Maximum.
        /// </summary>
        private List<HotPoints> valueHotMousePoints = new List<HotPoints>();
        private Point mouseDownPoint;
        private bool isDragging;
        /// <summary>
        /// Value at the previous drag step; a mouse move raises events only when the snapped value
        /// differs from it.
        /// </summary>
        private int oldValue;
        private bool ticksVisible = true;

        [DisplayName("Scroll")]
        [Description("Occurs when the user moves the scroll box.")]
        public event EventHandler TrackBarScroll;

        /// <summary>
        /// Within this class it is called only from the drag path in OnMouseMove; keyboard input,
        /// clicks and direct Value assignments raise ValueChanged alone.
        /// </summary>
        public void OnScroll()
        {
            if (TrackBarScroll != null)
            {
                TrackBarScroll(this, new EventArgs());
            }
        }


        public MaximHTrackBar()
            :base()
        {
            // With UserPaint and double buffering, OnPaint draws everything, including clearing
            // the background.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.AutoSize = false;
            // Minimum is assigned while Maximum is still zero, so each re-clamp here leaves Value
            // at 0. The later Value = 0 then changes nothing and raises no event. TickStyle is not
            // set, so it stays at None.
            this.Minimum = 0;
            this.Maximum = 10;
            this.TickFrequency = 1;
            this.Interval = 1;
            this.LargeChange = 5;
            this.Value = 0;
            this.TicksVisible = true;
            ValuesMirror = false;
        }

        protected override void InitLayout()
        {
            // Subscribes to the parent's Resize once, so the slider repaints when its container
            // resizes. The flag prevents a second subscription if layout is initialised again.
            // Parent has to be set by the time InitLayout runs, because it is read here without a
            // check.
            if (!parentEvent)
            {
                this.Parent.Resize += new EventHandler(Parent_Resize);
                this.parentEvent = true;
            }

            base.InitLayout();
        }

        void Parent_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
        }        
        
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            // Ends any drag; later moves are ignored until the knob is pressed again.
            this.pressed = false;
            this.isDragging = false;
            base.OnMouseUp(mevent);
        }
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            this.pressed = true;
            // Taking focus lets the keyboard handlers receive key presses after a click.
            this.Focus();

            // A press on the knob starts a drag; a press anywhere else pages by LargeChange toward
            // the press.
            if (knobHotRect.Contains(mevent.Location))
            {
                this.mouseDownPoint = mevent.Location;
                this.isDragging = true;
                // A drag starts from the value as it is now, however it was last changed.
                this.oldValue = this._value;
            }
            else
            {
                Point mouseDown = mevent.Location;

                // Only x matters. A press left of the knob's left edge decreases the value, and
                // any other press outside the knob, even one above or below it, increases it. For
                // example, Value 4, LargeChange 5 and Minimum 0 with a press left of the knob give
                // Value 0.
                if (mouseDown.X < this.knobHotRect.Location.X)
                {
                    ValueDec(this.LargeChange);
                    this.Invalidate();
                }
                else
                {
                    ValueInc(LargeChange);
                    this.Invalidate();
                } 
            }

            base.OnMouseDown(mevent);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            this.hover = true;
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            this.hover = false;
            base.OnMouseLeave(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (isDragging)
            {
                int val = this.Minimum;
                float newDistance = 0;
                float minDistance = float.MaxValue;
                int valueCount = this.Minimum;
                HotPoints minDistPoint = null;

                // Snaps to the hot point whose x is nearest the pointer, ignoring y; squaring only
                // makes the comparison independent of sign. For example, points at x 9, 27 and 45
                // for values 0, 1 and 2 and a pointer at x 30 give 441, 9 and 225, so value 1
                // wins.
                foreach (HotPoints hp in this.valueHotMousePoints)
                {
                    Point point = e.Location;
                    // Use distance.  We are dealing with whole numbers so
                    // we should not ever get the same distance for the previous
                    // and next points.
                    newDistance = Math.Abs(point.X - hp.Location.X);
                    newDistance *= newDistance;

                    if (newDistance<minDistance)
                    {
                        minDistance = newDistance;
                        minDistPoint = hp;
                    }

                    valueCount++;
                }

                // The value is written to the backing field directly so the Value setter does not
                // raise ValueChanged. The explicit OnValueChanged call below is then the only one
                // for this move.
                // No hot points (Minimum equals Maximum) leaves the value where it is.
                _value = minDistPoint != null ? minDistPoint.Value : _value;
                // These clamps keep a drag in range even when the hot points were built for an
                // older Minimum or Maximum and no paint has rebuilt them yet.
                if (_value < Minimum)
                {
                    _value = Minimum;
                }

                if (_value > Maximum)
                {
                    _value = Maximum;
                }

                // Moving within one step's zone stays silent. When the value changes, Scroll is
                // raised before ValueChanged.
                if (_value != oldValue)
                {
                    this.OnScroll();
                    this.OnValueChanged();
                    this.Invalidate();
                }

                oldValue = _value;
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Draws in a fixed order: background, ticks, track, then knob, so the knob sits on top.
        /// The numbers traced below assume a 200 by 30 client area with Minimum 0, Maximum 10,
        /// Interval 1 and Value 4.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            // Control Variables
            int knobWidthMount = 15;
            int knobWidthMin = 10;
            int knobWidth = knobWidthMin; // initial width value
            float unitWidth = 0;
            float unitValue = 0;
            int trackWidth;
            int trackHeight;
            int trackRadius = 4;
            int tickWidth = 1;
            int tickHeight = 3;

            // Colors
            Color trackOutline1 = Color.FromArgb(237, 237, 237);
            Color trackOutline2 = Color.FromArgb(202, 202, 202);
            Color trackFill1 = Color.FromArgb(240, 240, 240);
            Color trackFill2 = Color.FromArgb(246, 246, 246);
            Color trackValueFill1 = Color.FromArgb(152, 243, 236);
            Color trackValueFill2 = Color.FromArgb(29, 211, 210);
            Color knobFillHoverStart = Color.FromArgb(216, 243, 241);
            Color knobFillHoverEnd = Color.FromArgb(160, 224, 220);
            Color knobFillIdleEnd = Color.FromArgb(182, 182, 182);
            Color knobFocusIndicatorOuter = Color.FromArgb(29, 211, 210);

            Color knobOutline = Color.Black;
            Color tickFill1 = Color.Gray;
            Color trackFill1Low = Color.DarkGray;
            Color trackFill2Low = trackOutline1;

            Color knobFocusIndicatorInner = Color.FromArgb(0, 176, 176);
            Color tickFillHover = Color.FromArgb(182, 182, 182);
            Color knobFillUpStart = Color.White;
            Color knobFillUpEnd = Color.LightGray;
            Color tickFillIdle = tickFillHover;
            Color tickFillPressed = tickFillHover;
            // When the control is disabled, the track, tick and knob-outline colors switch to
            // lighter grays, and the knob fill becomes a uniform 240 gray.
            if (!this.Enabled)
            {
                trackFill1Low = trackFill1;
                trackFill2Low = trackFill2;
                int disabled = 215;
                tickFillIdle = Color.FromArgb(disabled, disabled, disabled);
                knobFillUpStart = Color.FromArgb(disabled + 25, disabled + 25, disabled + 25);
                knobFillUpEnd = Color.FromArgb(disabled + 25, disabled + 25, disabled + 25);
                tickFillPressed = Color.FromArgb(disabled, disabled, disabled);
            }

            // End Colors

            Graphics graphics = pevent.Graphics;

            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Color clearColor = Color.White;

            // The background takes the parent's color with alpha forced opaque, because Clear
            // paints over everything; with no parent it is white.
            if (Parent != null)
            {
                clearColor = Color.FromArgb(255, Parent.BackColor.R, Parent.BackColor.G, Parent.BackColor.B);
            }
            graphics.Clear(clearColor);

            int maxHeightLimit = MAX_HEIGHT;

            Rectangle controlArea = new Rectangle(this.ClientRectangle.Location,this.ClientRectangle.Size);
            // Layout height is capped at MAX_HEIGHT even if the client area is taller.
            if (controlArea.Size.Height > maxHeightLimit)
            {
                controlArea.Size = new Size(controlArea.Width, MAX_HEIGHT);
            }

            // In the example, trackRect is 200 by 20 and barRect sits at (5, 6) and is 184 by 4.
            Rectangle trackRect = new Rectangle(0, 0, controlArea.Width, (int)(controlArea.Height * 0.6666667f));
            Rectangle barRect = new Rectangle(5, trackRect.Height / 3, controlArea.Width - 16, (int)(trackRect.Height * 0.2f));
            Rectangle barRectModTop = trackRect;

            Rectangle clientRectOffset = this.ClientRectangle;
            clientRectOffset.Inflate(-5, -5);

            Rectangle knobTravelRect = new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
            // The width-based size, 13 for a 200-wide client, feeds only knobTravel, which becomes
            // (6, 0, 187, 30). knobWidth is reset to knobWidthMin before the knob rectangle is
            // built, so the drawn knob is always 10 wide.
            knobWidth = this.ClientRectangle.Width / knobWidthMount;
            if (knobWidth < knobWidthMin)
            {
                knobWidth = knobWidthMin;
            }

            int halfKnobWidth = knobWidth / 2;
            knobTravel = new Rectangle(halfKnobWidth, 0, this.ClientRectangle.Width - knobWidth, this.ClientRectangle.Height);
            float totalValue = this.Maximum - this.Minimum;
            unitWidth = 1;
            // Guards the division when Minimum equals Maximum.
            if (totalValue != 0)
            {
                unitWidth = (float)this.ClientRectangle.Width / totalValue;
            }

            int currentValue = this.Value;
            unitValue = (float)(currentValue - this.Minimum);

            knobWidth = knobWidthMin;

            // The knob starts at the left edge, 3 pixels down and as tall as trackRect (20 in the
            // example). It is moved onto its hot point further down.
            Rectangle knobRect = new Rectangle(0, 3, knobWidth, (int)(trackRect.Height));

            // Mark the ticks the track
            Rectangle tickRect = new Rectangle(barRect.Left + 4 , knobRect.Bottom - 4, barRect.Width - 4 , (int)(controlArea.Height * 0.14285715f));


            // The tick row starts 4 pixels into the bar and ends at the bar's right edge: x 9,
            // width 180, top 19, height 4 in the example. With Both, the bar is recentred as a
            // 4-high bar at top 13 and moved up 3 to top 10, and the tick row moves down 5 to top
            // 24.
            if (this.TickStyle == TickStyle.Both)
            {
                // Draw the track
                trackWidth = controlArea.Width - 16; // value
                trackHeight = (int)(trackRect.Height * 0.2f);

                barRect = new Rectangle(5, controlArea.Height / 2 - trackHeight/2, trackWidth, trackHeight);
                barRect.Offset(0, -3);
                tickRect.Offset(0, 5);
            }

            // TopLeft lifts the tick row 20 pixels, to top -1 in the example, and lowers the bar
            // by 4.
            if (this.TickStyle == TickStyle.TopLeft)
            {
                tickRect.Offset(0, -20);
                barRect.Offset(0, 4);
            }
            
            // create ticks points
            this.valueHotMousePoints.Clear();
            // Hot points and tick marks share one spacing, the row width over Maximum minus
            // Minimum (180 / 10 = 18 here). Hot points step by Interval and ticks by
            // TickFrequency. They are built after the TickStyle offsets, but only their x is ever
            // used. Value 4 lands at x 9 + 4 × 18 = 81.
            if (this.Maximum - this.Minimum != 0)
            {
                float tickUnit = (float)tickRect.Width / (this.Maximum - this.Minimum);

                for (int i = Minimum; i <= Maximum; i = i + this.Interval)
                {
                    float x = ((float)i - (float)this.Minimum) * tickUnit;
                    Rectangle r = new Rectangle((int)(x + tickRect.Left), tickRect.Top, tickWidth, tickHeight);
                    this.valueHotMousePoints.Add(new HotPoints(r.Location, i));
                }
            }

            // Get rectangle areas where the ticks will be drawn.
            List<Rectangle> ticks = new List<Rectangle>();
            // Ticks can be denser or sparser than the snap points. A step that does not divide the
            // range leaves the last mark short of Maximum: range 10 with frequency 3 marks 0, 3, 6
            // and 9.
            if (this.Maximum - this.Minimum != 0)
            {
                float tickUnit = (float)tickRect.Width / (this.Maximum - this.Minimum);

                for (int i = this.Minimum; i <= this.Maximum; i = i + this.TickFrequency)
                {
                    float x = ((float)i - (float)this.Minimum) * tickUnit;
                    Rectangle r = new Rectangle((int)(x + tickRect.Left), tickRect.Top, tickWidth, tickHeight);
                    ticks.Add(r);
                }          
            }

            // Picks the hot point for the current value. Points are laid out one per Interval
            // starting at Minimum, so the index is (Value - Minimum) / Interval. For example,
            // Minimum 0, Value 4 and Interval 2 give index 2. With no hot points (Minimum equals
            // Maximum) the knob stays at the left.
            if (this.valueHotMousePoints.Count != 0)
                knobRect.Offset(this.valueHotMousePoints[(this.Value - this.Minimum)/this.Interval].Location.X - knobRect.Width / 2, 0);
            // TopLeft moves the knob 5 pixels down after its hot-point shift, so it sits below the
            // lifted tick row.
            if (this.TickStyle == TickStyle.TopLeft)
            {
                knobRect.Offset(0, 5);
            }

            // Saved for OnMouseDown, so hit-testing uses exactly the drawn knob: in the example, x
            // 76 to 86, because the knob is shifted by 81 - 10 / 2.
            this.knobHotRect = knobRect;

            // Ticks are drawn only when TicksVisible is set and TickStyle is not None. For Both,
            // the same marks are drawn again with a transform 25 pixels up. The transform is then
            // reset so the track and knob are not shifted.
            if (this.TicksVisible == true && this.TickStyle != TickStyle.None)
            {
                this.DrawTicks(graphics, ticks, tickFillIdle);
                if (this.TickStyle == TickStyle.Both)
                {
                    Matrix mat = new Matrix();
                    mat.Translate(0, -25);
                    graphics.Transform = mat;
                    this.DrawTicks(graphics, ticks, tickFillIdle);
                    graphics.Transform = new Matrix();
                }
            }

            // The track and knob are drawn after the ticks and cover any marks they overlap; the
            // knob outline uses tickFillPressed.
            this.DrawTrack(graphics, barRect, trackFill1Low, trackFill2Low);

            this.DrawKnob(graphics, knobRect, knobFillUpStart, knobFillUpEnd, tickFillPressed);
        }

        private void DebugRectDraw(Graphics graphics, Rectangle rect, Color color)
        {
            using (Brush brush = new SolidBrush(color))
            {
                graphics.FillRectangle(brush, rect);
            }
        }

        /// <summary>
        /// Builds a pill from two half-circles whose diameter is the bar height. The left arc forms
        /// the left end, and the right arc starts at trackRect.Right, so the shape reaches one bar
        /// height past the rectangle's right edge. The arcs are joined by straight top and bottom
        /// edges, and the gradient runs top to bottom.
        /// </summary>
        private void DrawTrack(Graphics graphics, Rectangle trackRect, Color colorStart, Color colorEnd)
        {
            GraphicsPath track = new GraphicsPath();
            track.StartFigure();
            track.AddArc(trackRect.Left, trackRect.Top, trackRect.Height, trackRect.Height, 90, 180);
            track.AddArc(trackRect.Right, trackRect.Top, trackRect.Height, trackRect.Height, 270, 180);
            track.CloseFigure();
            using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(trackRect, colorStart, colorEnd, 90))
            {
                graphics.FillPath(linearGradientBrush, track);
            }
        }

        /// <summary>
        /// Each tick is a one-pixel vertical line at the rectangle's left x, spanning its height;
        /// rectangle widths play no part.
        /// </summary>
        private void DrawTicks(Graphics graphics,List<Rectangle> tickRects, Color color)
        {
            using (Pen p = new Pen(color, 1))
            {
                foreach(Rectangle r in tickRects)
                {
                     graphics.DrawLine(p, r.X, r.Top, r.X, r.Bottom);
                }
            }
        }

        /// <summary>
        /// The shape depends on TickStyle: a plain rectangle for Both, a downward pointer with a
        /// rounded top for None and BottomRight, and an upward pointer with a rounded bottom for
        /// TopLeft. For a 10 by 20 knob with top 3, the None shape's arc spans y 0 to 5 whatever
        /// the knob top, its sides start at y 11 and its point is at y 17.
        /// </summary>
        private void DrawKnob(Graphics graphics, Rectangle knobRect, Color colorStart, Color colorEnd, Color colorOutline )
        {
            GraphicsPath path = new GraphicsPath();
            List<Point> points = new List<Point>();
            path.StartFigure();

            if (this.TickStyle == TickStyle.Both)
            {
                points.Add(new Point(knobRect.Left, knobRect.Top));
                points.Add(new Point(knobRect.Right, knobRect.Top));
                points.Add(new Point(knobRect.Right, knobRect.Bottom));
                points.Add(new Point(knobRect.Left, knobRect.Bottom));
                path.AddLines(points.ToArray());
            }

            // draw below ticks
            if (this.TickStyle == TickStyle.None)
            {
                path.AddArc(knobRect.Left, 0, knobRect.Width, knobRect.Width, 180, 180);
                path.AddLine(knobRect.Right, knobRect.Top + (int)(knobRect.Height / 2.3), knobRect.Left + (int)(knobRect.Width / 2), knobRect.Top + (int)(knobRect.Height / 1.4));
                path.AddLine(knobRect.Left + (int)(knobRect.Width / 2), knobRect.Top + (int)(knobRect.Height / 1.4), knobRect.Left, knobRect.Top + (int)(knobRect.Height / 2.3));
            }

            // draw below ticks
            if (this.TickStyle == TickStyle.BottomRight)
            {
                path.AddArc(knobRect.Left, 0, knobRect.Width, knobRect.Width, 180, 180);
                path.AddLine(knobRect.Right, knobRect.Top + (int)(knobRect.Height / 2.3), knobRect.Left + (int)(knobRect.Width / 2), knobRect.Top + (int)(knobRect.Height / 1.4));
                path.AddLine(knobRect.Left + (int)(knobRect.Width / 2), knobRect.Top + (int)(knobRect.Height / 1.4), knobRect.Left, knobRect.Top + (int)(knobRect.Height / 2.3));
            }

            // draw just above the tracks
            if (this.TickStyle == TickStyle.TopLeft)
            {
                path.AddArc(knobRect.Left, knobRect.Bottom - MIN_HEIGHT, knobRect.Width , knobRect.Width, 0, 180);
                points.Add(new Point(knobRect.Left, knobRect.Top));
                points.Add(new Point(knobRect.Left + knobRect.Width / 2, knobRect.Top - 6));
                points.Add(new Point(knobRect.Right  , knobRect.Top ));
                path.AddLines(points.ToArray());
            }

            path.CloseFigure();
            // The gradient spans the whole client area rather than the knob, so the shading at a
            // given height is the same wherever the knob sits.
            using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(this.ClientRectangle, colorStart, colorEnd, 90))
            {
                graphics.FillPath(linearGradientBrush, path);
            }

            // draw the outline
            using (Pen pen = new Pen(colorOutline, 1))
            {
                graphics.DrawPath(pen, path);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Space only marks pressed and repaints, and OnKeyUp clears the mark. Left and Right step
        /// by SmallChange through the clamping helpers.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            if (kevent.KeyCode == Keys.Space)
            {
                this.pressed = true;
                this.Invalidate();
            }

            if (kevent.KeyCode == Keys.Left)
            {
                ValueDec(SmallChange);
            }

            if (kevent.KeyCode == Keys.Right)
            {
                ValueInc(SmallChange);
            }

            base.OnKeyDown(kevent);
        }
        /// <summary>
        /// Process keyboard messages as direct from WM_KEYDOWN
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Handles key-down messages before normal key processing, and returning true consumes
            // the key. Codes 39 and 40 step up by SmallChange and 37 and 38 step down. 35 jumps to
            // Maximum and 36 to Minimum. 34 adds LargeChange and 33 subtracts it.
            if (msg.Msg == 0x100) // WM_KEYDOWN = 0x100
            {
                IntPtr wParam = msg.WParam;
                System.Console.WriteLine(wParam.ToString("X") + "  "  + msg.LParam.ToString("X"));
                if ((msg.WParam.ToInt32() == 39) || (msg.WParam.ToInt32() == 40))
                {
                    ValueInc(SmallChange);
                    Invalidate();
                    return true;
                }
                if ((msg.WParam.ToInt32() == 37) || (msg.WParam.ToInt32() == 38))
                            {
                                ValueDec(SmallChange);
                                Invalidate();
                                return true;
                            }

                            if ((msg.WParam.ToInt32() == 35) || (msg.WParam.ToInt32() == 36))
                            {
                                if (msg.WParam.ToInt32() == 35)
                                {
                                    ValueMax();
                                }
                                else
                                {
                                    ValueMin();
                                }
                                Invalidate();
                                return true;
                            }


                            if (msg.WParam.ToInt32() == 33 || msg.WParam.ToInt32() == 34)
                            {
                                if (msg.WParam.ToInt32() == 34)
                                {
                                    ValueInc(this.LargeChange);
                                }
                                else
                                {
                                    ValueDec(this.LargeChange);
                                }
                                Invalidate();
                                return true;
                            }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Adds amount but stops at Maximum: Value 8, amount 5 and Maximum 10 give 10. The Value
        /// setter then raises ValueChanged and repaints only if the result differs.
        /// </summary>
        private void ValueInc(int amount)
        {
            if (Value + amount <= Maximum)
            {
                Value = Value  + amount;
            }
            else
            {
                Value = Maximum;
            }
        }

        /// <summary>
        /// Subtracts amount but stops at Minimum: Value 3, amount 5 and Minimum 0 give 0.
        /// </summary>
        private void ValueDec(int amount)
        {
            if (Value - amount >= Minimum)
            {
                Value = Value - amount;
            }
            else
            {
                Value = Minimum;
            }
        }

        private void ValueMax()
        {
            Value = Maximum;
        }

        private void ValueMin()
        {
            Value = Minimum;
        }


        protected override void OnKeyUp(KeyEventArgs kevent)
        {
            if (this.pressed)
            {
                this.pressed = false;
                this.Invalidate();
            }

            base.OnKeyUp(kevent);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Clamps the height by assigning Size. That raises this handler again, nested, with a
            // height now in range, before this call reaches base.
            if (Size.Height > MAX_HEIGHT)
            {
                Size = new Size(Size.Width, MAX_HEIGHT);
            }

            if (Size.Height < MIN_HEIGHT)
            {
                Size = new Size(Size.Width, MIN_HEIGHT);
            }

            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Set once InitLayout has subscribed to the parent's Resize.
        /// </summary>
        private bool parentEvent;

        [Description("Occurs when the value of the control changes.")]
        [DisplayName("ValueChanged")]
        public event EventHandler ValueChanged;

        /// <summary>
        /// Raised by the Value setter on each real change and by dragging; handlers read Value for
        /// the new number.
        /// </summary>
        public void OnValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, new EventArgs());
            }
        }


        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(0)]
        public int Minimum
        {
            get { return minimum; }
            // The value is brought back into the new range.
            set { minimum = value; Value = _value; }
        }
        private int minimum;

        [Category("Appearance")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool TicksVisible
        {
            get
            {
                return ticksVisible;
            }
            set
            {
                ticksVisible = value;

                Invalidate();
            }
        }

        [DefaultValue(10)]
        [Browsable(true)]
        [Category("Appearance")]
        public int Maximum
        {
            get { return maximum; }
            // Re-clamps like Minimum, so lowering Maximum below Value pulls Value down and raises
            // ValueChanged: Value 8 with a new Maximum of 5 gives 5.
            set { maximum = value; Value = _value; }
        }
        private int maximum;

        private int _value;
        [Browsable(true)]
        [Category("Appearance")]
        [DefaultValue(0)]
        public int Value
        {
            get
            {
                return this._value;
            }
            set
            {
                // Clamped to Minimum..Maximum, since paint picks the knob's hot point by it;
                // Minimum is applied first. Re-assigning the same value is a no-op: no event and
                // no repaint.
                if (value < Minimum) value = Minimum;
                // If Minimum is above Maximum, Maximum wins because it is applied last.
                if (value > Maximum) value = Maximum;
                if (this._value != value)
                {
                    this._value = value;
                    OnValueChanged();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Spacing between drawn tick marks in value units; it must be positive for the tick loop
        /// in OnPaint to advance.
        /// </summary>
        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(1)]
        public int TickFrequency { get; set; }

        /// <summary>
        /// Interval is another name for SmallChange. It sets both the keyboard step and the spacing
        /// of the snap points a drag can land on, so with Interval 2 a drag reaches only Minimum,
        /// Minimum + 2 and so on. It must be positive for the hot-point loop to advance.
        /// </summary>
        [Browsable(true), DefaultValue(1), Category("Appearance")]
        public int Interval
        {
            get
            {
                return SmallChange;
            }
            set
            {
                SmallChange = value;
            }
        }

        public int SmallChange { get; set; }
        public int LargeChange { get; set;}
        public bool ValuesMirror { get; set; }
        /// <summary>
        /// Defaults to TickStyle.None, which hides the ticks and gives the knob its downward
        /// pointer shape. It also selects the layout offsets in OnPaint.
        /// </summary>
        public TickStyle TickStyle { get; set; }

        /// <summary>
        /// stores ticks points
        /// </summary>
        private class HotPoints
        {
            /// <summary>
            /// Only X is used, both to place the knob and to find the nearest point while dragging.
            /// </summary>
            public Point Location {get; set;}
            public int Value {get; set;}
            public HotPoints(Point location, int value)
            {
                this.Location = location;
                this.Value = value;
            }
        }
    }
}
