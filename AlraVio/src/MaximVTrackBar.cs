/*
 * A vertical slider drawn entirely in OnPaint, with its width held between 18 and 30 pixels. Each
 * paint lays out a track, optional tick marks and a knob from the client size and the Minimum,
 * Maximum, Interval and TickStyle settings. It also rebuilds the snap points and records the knob
 * rectangle, which the mouse handlers rely on. A press on the knob starts a drag that snaps to the
 * nearest point, a press elsewhere pages by LargeChange, and key messages step the value or jump
 * to an end. Dragging writes the backing field and raises its own events; every other route goes
 * through the clamping Value setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace AlraVio
{
    [ToolboxBitmap(typeof(TrackBar))]
    public class MaximVTrackBar : Control
    {
        private const int MAX_WIDTH = 30;
        private const int MIN_WIDTH = 18;

        /// <summary>
        /// The knob rectangle as last painted. Mouse-down tests clicks against it to tell a drag
        /// from a page click. It stays empty until the first paint.
        /// </summary>
        private Rectangle knobHotRect = Rectangle.Empty;
        private bool hover = false;
        private bool pressed = false;
        private bool spacePressed = false;
        private bool ticksVisible = true;
        private Point mouseDownPoint;
        /// <summary>
        /// Set by a mouse-down inside the knob and cleared on mouse-up. Mouse moves snap the value
        /// only while it is set.
        /// </summary>
        private bool isDragging = false;
        /// <summary>
        /// The value at the previous drag step. A move raises events only when the snapped value
        /// differs from it.
        /// </summary>
        private int oldValue = 0;
        /// <summary>
        /// Rebuilt on every paint with one entry per Interval step from Minimum to Maximum, each
        /// pairing a y position with its value. Dragging picks the entry whose y is nearest the
        /// pointer.
        /// </summary>
        private List<HotPoints> valueHotMousePoints = new List<HotPoints>();

        /// <summary>
        /// When false (the default), Minimum sits at the bottom of the value area and larger values
        /// go up. When true, the snap points run from the top down. Tick marks are always laid out
        /// top-down.
        /// </summary>
        public bool ValuesMirror { get; set; }

        #region Scroll
        [DisplayName("Scroll")]
        [Description("Occurs when the user moves the scroll box.")]
        public event EventHandler TrackBarScroll;

        public TickStyle TickStyle { get; set; }

        /// <summary>
        /// Within this class only dragging calls it, so keyboard steps and page clicks change Value
        /// without raising Scroll.
        /// </summary>
        public void OnScroll()
        {
            if (TrackBarScroll != null)
            {
                EventArgs e = new EventArgs();
                TrackBarScroll(this, e);
            }
        }
        #endregion

        #region ValueChanged
        [DisplayName("ValueChanged")]
        [Description("Occurs when the value of the control changes.")]
        public event EventHandler ValueChanged;

        /// <summary>
        /// Called by the Value setter when the clamped value changes, and by dragging. Handlers run
        /// synchronously, before the repaint is requested.
        /// </summary>
        public void OnValueChanged()
        {
            if (ValueChanged != null)
            {
                EventArgs e = new EventArgs();
                ValueChanged(this, e);
            }
        }
        #endregion

        [Browsable(true), DefaultValue(0), Category("Appearance")]
        public int Minimum { get; set; }

        [Browsable(true), DefaultValue(true), Category("Appearance")]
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

        /// <summary>
        /// A plain property: changing Minimum or Maximum neither re-clamps Value nor repaints.
        /// </summary>
        [Browsable(true), DefaultValue(10), Category("Appearance")]
        public int Maximum { get; set; }

        private int _value = 0;
        [Browsable(true), DefaultValue(0), Category("Appearance")]
        public int Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Minimum is applied first, so if Minimum is greater than Maximum the result
                // ends up at Maximum. The clamped value is compared, so setting 50 when Maximum
                // is 10 and Value is already 10 raises nothing.
                if (value < Minimum) value = Minimum;
                if (value > Maximum) value = Maximum;
                if (_value != value)
                {
                    _value = value;

                    OnValueChanged();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The step between tick marks. It must be positive for the tick loop in OnPaint to end.
        /// </summary>
        [Browsable(true), DefaultValue(1), Category("Appearance")]
        public int TickFrequency { get; set; }

        /// <summary>
        /// Shares storage with SmallChange, so setting either one changes both. It is the snap step
        /// for dragging and the step for the arrow keys. It must be positive, because OnPaint steps
        /// its snap-point loop by it and divides by it.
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
        public int LargeChange { get; set; }

        /// <summary>
        /// UserPaint with double buffering lets OnPaint draw everything without flicker. Value is
        /// set last through the setter; since _value is already 0 and in range, no ValueChanged is
        /// raised.
        /// </summary>
        public MaximVTrackBar()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);

            AutoSize = false;

            Minimum = 0;
            Maximum = 10;
            TickFrequency = 1;
            Interval = 1;
            LargeChange = 5;
            Value = 0;
            TicksVisible = true;

            ValuesMirror = false;
        }

        private bool parentEvent = false;
        /// <summary>
        /// Subscribes once to the parent's Resize so the slider repaints when its parent resizes.
        /// The flag prevents a second subscription if layout is initialised again. Parent must
        /// already be set when this runs.
        /// </summary>
        protected override void InitLayout()
        {
            if (!parentEvent)
            {
                Parent.Resize += Parent_Resize;
                parentEvent = true;
            }
            base.InitLayout();
        }

        private void Parent_Resize(object sender, EventArgs e)
        {
            Invalidate();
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
            pressed = false;
            isDragging = false;
            base.OnMouseUp(mevent);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            pressed = true;
            // Taking focus here lets the following key messages reach this control.
            Focus();

            if (knobHotRect.Contains(mevent.Location))
            {
                mouseDownPoint = mevent.Location;
                isDragging = true;
                // A drag starts from the value as it is now, however it was last changed.
                oldValue = _value;
            }
            else
            {
                Point pageHit = mevent.Location;
                // A click below the knob lowers the value and a click above it raises it. For
                // example, with LargeChange 5, Value 7 becomes 2 after a click below. In the
                // default layout, larger values sit higher.
                if (pageHit.Y > knobHotRect.Location.Y)
                {
                    ValueDec(LargeChange);
                    Invalidate();
                }
                else
                {
                    ValueInc(LargeChange);
                    Invalidate();
                }
            }

            base.OnMouseDown(mevent);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            hover = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hover = false;
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Only the vertical distance counts. The squared y difference from each snap point is
        /// compared and the closest point wins; on a tie, the earlier, lower value is kept because
        /// the test is strict. With a height of 120 and a range of 0..10, points sit at y 107 −
        /// 10·value. A pointer at y 60 is 7 from value 4 (y 67) and 3 from value 5 (y 57), so 5 is
        /// chosen.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (isDragging)
            {
                
                float dist;
                float best = float.MaxValue;
                float dx;
                int i = Minimum;
                HotPoints best_point = null;
                foreach (var p in valueHotMousePoints)
                {
                    dx = e.Location.Y - p.Location.Y;
                    dist = dx * dx;
                    if (dist < best)
                    {
                        best = dist;
                        best_point = p;
                        
                    }
                    i++;
                }
                // best_point stays null if the list is empty, which happens when Maximum equals
                // Minimum or before any paint; the value then stays where it is.
                _value = best_point != null ? best_point.Value : _value;
                // These clamps keep the field in range if Minimum or Maximum narrowed after the
                // last paint built the snap points.
                if (_value < Minimum) _value = Minimum;
                if (_value > Maximum) _value = Maximum;


                // Scroll, ValueChanged and the repaint fire only when the snapped value moves.
                // oldValue then follows it, so the next move compares against this one.
                if (_value != oldValue)
                {
                    OnScroll();
                    OnValueChanged();
                    Invalidate();
                }
                oldValue = _value;
            }

            base.OnMouseMove(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Color BackgroudColor = Color.FromArgb(237, 237, 237);
            Color outlineColor = Color.FromArgb(202, 202, 202);

            Color backgroundColorEnd = Color.FromArgb(240, 240, 240);
            Color gradientTrackColorStart = Color.FromArgb(246, 246, 246);
            Color gradientTrackHoverColor = Color.FromArgb(152, 243, 236);
            Color gradientTrackFocusedColorStart = Color.FromArgb(29, 211, 210);

            Color gradientHoverColorStart = Color.FromArgb(216, 243, 241);
            Color gradientHoverColorEnd = Color.FromArgb(160, 224, 220);

            Color gradientPressedColorStart = Color.FromArgb(160, 160, 160);
            Color gradientFocusedColorEnd = Color.FromArgb(29, 211, 210);

            Color gradientNormalColorStart = Color.Black;
            Color gradientNormalColorEnd = Color.Gray;
            Color gradientDisabledColorStart = Color.DarkGray;

            Color trackColorStart = BackgroudColor;
            Color trackColorEnd = Color.Black;
            Color tickColor = Color.FromArgb(0, 176, 176);
            Color toolbarListColor = Color.FromArgb(182, 182, 182);

            var drawKnobColorStart = Focused ? gradientTrackFocusedColorStart : hover ? gradientTrackHoverColor : pressed ? gradientPressedColorStart : gradientPressedColorStart;
            var drawBorderColor = Focused ? gradientPressedColorStart : trackColorEnd;

            Color KnobColorStart = Color.White;
            Color KnobColorEnd = Color.LightGray;
            Color BorderColor = gradientPressedColorStart;
            Color tickColorEnd = gradientPressedColorStart;

            // When disabled, the track gradient, ticks, knob and border switch to light grays. 215
            // + 25 = 240 still fits in a colour component.
            if (!Enabled)
            {
                gradientDisabledColorStart = backgroundColorEnd;
                trackColorStart = gradientTrackColorStart;

                byte light = 215;
                tickColorEnd = Color.FromArgb(light, light, light);

                KnobColorStart = Color.FromArgb(light + 25, light + 25, light + 25);
                KnobColorEnd = Color.FromArgb(light + 25, light + 25, light + 25);
                BorderColor = Color.FromArgb(light, light, light);
            }

            Graphics graphics = pevent.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;

            Color canvasColor = Color.White;
            // The parent's colour, at full opacity; white without a parent.
            if (Parent != null)
            {
                canvasColor = Color.FromArgb(255, Parent.BackColor.R, Parent.BackColor.G, Parent.BackColor.B);
            }

            graphics.Clear(canvasColor);

            var maxWidth = MAX_WIDTH;

            int spacering = 3;
            Rectangle clientTrackRect = new Rectangle(ClientRectangle.Location, ClientRectangle.Size);
            // Layout uses at most 30 pixels of width even if the client is wider.
            if (clientTrackRect.Size.Width > maxWidth)
                clientTrackRect.Size = new Size(MAX_WIDTH, clientTrackRect.Height);

            // Layout for None and BottomRight. With width 30, the track area is 20 wide and the
            // track starts at x 6, 4 pixels wide and Height − 10 tall. The value area starts 11
            // past the track's right edge, at x 21, from y 10 with height Height − 20.
            Rectangle toolbarWhole = new Rectangle(0, 0, (int)(clientTrackRect.Width * (float)2 / 3), clientTrackRect.Height);
            Rectangle toolbarRect = new Rectangle(toolbarWhole.Width / 3, 3, (int)(clientTrackRect.Width * (float)1 / 7), toolbarWhole.Height - 10);
            Rectangle valuesRect = new Rectangle(toolbarRect.Right + 11, 10, (int)(clientTrackRect.Width * (float)1 / 7), toolbarRect.Height - 10);

            if (TickStyle == TickStyle.TopLeft)
            {
                // With ticks on the left, the track area moves to the right edge. Width 30 places
                // it at x 10..30 with the track at x 16, and the value area just to its left at x
                // 6.
                int w = (int)(clientTrackRect.Width * (float)2 / 3);
                toolbarWhole = new Rectangle(clientTrackRect.Width - w, 0, w, clientTrackRect.Height);
                int left = toolbarWhole.Width / 3 + toolbarWhole.Left;
                toolbarRect = new Rectangle(left, 3, (int)(clientTrackRect.Width * (float)1 / 7), toolbarWhole.Height - 10);
                int wr = (int)(clientTrackRect.Width * (float)1 / 7);
                int lr = toolbarWhole.Left - wr;
                valuesRect = new Rectangle(lr, 10, (int)(clientTrackRect.Width * (float)1 / 7), toolbarRect.Height - 10);
            }

            if (TickStyle == TickStyle.Both)
            {
                // A centred layout. Width 30 puts the track area at x 5..25 and the 4-wide track
                // at x 13, with the value area to its right at x 26. The ticks are drawn a second
                // time, shifted left, further down.
                int w = (int)(clientTrackRect.Width * (float)2 / 3);
                toolbarWhole = new Rectangle(clientTrackRect.Width / 2 - w / 2, 0, w, clientTrackRect.Height);
                int ww = (int)(clientTrackRect.Width * (float)1 / 7);
                toolbarRect = new Rectangle(clientTrackRect.Width / 2 - ww / 2, 3, ww, toolbarWhole.Height - 10);
                valuesRect = new Rectangle(toolbarWhole.Right + 1, 10, (int)(clientTrackRect.Width * (float)1 / 7), toolbarRect.Height - 10);
            }

            Rectangle inflatedRect = ClientRectangle;
            inflatedRect.Inflate(-5, -5);

            Rectangle client = new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height);

            int knobBoxHeight = ClientRectangle.Height / 15;
            if (knobBoxHeight < 10)
                knobBoxHeight = 10;

            float maximumBarCount = (Maximum - Minimum);

            float pixelsPerValueReverted = (float)1;
            if (maximumBarCount != 0)
                pixelsPerValueReverted = ((float)ClientRectangle.Width / maximumBarCount);

            int relativeValue = Value - Minimum;

            // This second calculation replaces the height computed above. The knob height is 1/25
            // of the width, held between 10 and 15; for widths up to 30 that gives 10.
            knobBoxHeight = ClientRectangle.Width / 25;
            if (knobBoxHeight < 10)
                knobBoxHeight = 10;

            if (knobBoxHeight > 15)
                knobBoxHeight = 15;

            // The knob spans the whole track area horizontally and starts at y 3. It is moved to
            // the current value's snap point below.
            Rectangle knobRect = new Rectangle(toolbarWhole.X, 3, toolbarWhole.Width, knobBoxHeight);

            // Cleared and refilled on every paint, so drag targets always match the latest size
            // and range.
            valueHotMousePoints.Clear();

            if (Maximum - Minimum != 0)
            {
                // Pixels per unit of value. With a height of 120, the value area is 100 tall; over
                // a range of 0..10 that gives 10 per unit. Without mirroring, value 3 then sits at
                // y 110 − 30 − 3 = 77.
                var hpri = ((float)valuesRect.Height / (float)(Maximum - Minimum));
                for (int i = Minimum; i <= Maximum; i += Interval)
                {
                    var yFloat = (((float)i - (float)Minimum) * hpri);
                    int y = (int)(yFloat + valuesRect.Top - 3); //jest ok, do góry
                    if (!ValuesMirror)
                        y = (int)(-yFloat + valuesRect.Bottom - 3);

                    var hp = new Rectangle(valuesRect.Left, y, spacering, 1);
                    valueHotMousePoints.Add(new HotPoints(hp.Location, i));
                }
            }

            List<Rectangle> tickRectList = new List<Rectangle>();
            if (Maximum - Minimum != 0)
            {
                var hpri = ((float)valuesRect.Height / (float)(Maximum - Minimum));
                // Ticks run top-down from the value area's top, without the −3 shift used by the
                // snap points. A range of 0..10 at frequency 1 gives 11 ticks at y 10, 20 … 110.
                for (int i = Minimum; i <= Maximum; i += TickFrequency)
                {
                    var yFloat = (((float)i - (float)Minimum) * hpri);

                    var hp = new Rectangle(valuesRect.Left, (int)(yFloat + valuesRect.Top), spacering, 1);
                    tickRectList.Add(hp);
                }
            }

            // Index of the snap point for the current Value. This assumes Value−Minimum is a whole
            // multiple of Interval. With Value 5 and Interval 2 it reads index 2, which is value
            // 4, so the knob draws at the wrong spot. The list is empty when Maximum equals
            // Minimum, and then the knob stays where it is.
            if (valueHotMousePoints.Count != 0)
            {
                // The knob starts at y 3 and each snap point is shifted up by 3, so the knob's
                // centre lands 3 pixels below the point. Snap y 77 with a 10-high knob gives a
                // move of 72, so the knob spans y 75..85.
                int move = valueHotMousePoints[(Value - Minimum) / Interval].Location.Y - knobRect.Height / 2;
                knobRect.Offset(0, move);
            }

            // Saved for OnMouseDown, which tests clicks against the knob exactly as it was last
            // drawn.
            knobHotRect = knobRect;

            if(TicksVisible && TickStyle != TickStyle.None)
            {
                DrawTicks(graphics, tickRectList, tickColorEnd);

                if(TickStyle == TickStyle.Both)
                {
                    // Repeats the same ticks on the other side by translating left by the track
                    // area's width plus 5. With width 30, ticks at x 26 are redrawn at x 1. The
                    // transform is then reset so the track and knob draw untranslated.
                    Matrix m = new Matrix();
                    m.Translate(-toolbarWhole.Width - 5, 0);
                    graphics.Transform = m;

                    DrawTicks(graphics, tickRectList, tickColorEnd);
                    graphics.Transform = new Matrix();
                }
            }

            // The track is drawn before the knob, so the knob paints over it.
            DrawTrack(graphics, toolbarRect, gradientDisabledColorStart, trackColorStart);
            DrawKnob(graphics, knobRect, KnobColorStart, KnobColorEnd, BorderColor, TickStyle);
        }

        void DebugRectDraw(Graphics graphics, Rectangle rect, Color color)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                graphics.FillRectangle(brush, rect);
            }
        }

        void DebugPointDraw(Graphics graphics, Point point, Color color)
        {
            DebugPointDraw(graphics, point.X, point.Y, color);
        }

        void DebugPointDraw(Graphics graphics, float x, float y, Color color)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                RectangleF rt = new RectangleF(x - 1, y - 1, 2, 2);
                graphics.FillRectangle(brush, rt);
            }
        }

        /// <summary>
        /// The outline is a half circle on top of the rectangle and another below its bottom edge,
        /// each as wide as the track. The rounded shape therefore reaches one track-width past
        /// trackRect's bottom. The gradient runs left to right, at angle 0.
        /// </summary>
        void DrawTrack(Graphics graphics, Rectangle trackRect, Color colorStart, Color colorEnd)
        {
            GraphicsPath trackPath = new GraphicsPath();
            trackPath.StartFigure();
            trackPath.AddArc(trackRect.Left, trackRect.Top, trackRect.Width, trackRect.Width, 180, 180);
            trackPath.AddArc(trackRect.Left, trackRect.Bottom, trackRect.Width, trackRect.Width, 0, 180);
            trackPath.CloseFigure();

            using (LinearGradientBrush bgBrush = new LinearGradientBrush(trackRect, colorStart, colorEnd, 0.0f))
            {
                graphics.FillPath(bgBrush, trackPath);
            }
        }

        /// <summary>
        /// Each tick is a horizontal line at the rectangle's Y, running from its left edge to its
        /// right edge; 3 pixels with the widths OnPaint passes.
        /// </summary>
        void DrawTicks(Graphics graphics, List<Rectangle> tickRects, Color color)
        {
            using (Pen p = new Pen(color, 1.0f))
            {
                foreach (var rect in tickRects)
                {
                    graphics.DrawLine(p, rect.Left, rect.Y, rect.Right, rect.Y);
                }
            }
        }

        /// <summary>
        /// The knob's shape follows the tick side. Both gives a plain rectangle. None and
        /// BottomRight give a rounded left end with a point on the right, and TopLeft gives the
        /// mirror image. The gradient is laid over the whole client rectangle and turned 180° for
        /// TopLeft, so it mirrors along with the shape.
        /// </summary>
        void DrawKnob(Graphics graphics, Rectangle knobRect, Color colorStart, Color colorEnd, Color colorOutline, TickStyle tickStyle)
        {
            GraphicsPath knobPath = new GraphicsPath();
            knobPath.StartFigure();
            var pts = new List<Point>();

            var solectedColorStart = colorStart;
            var solectedColorEnd = colorEnd;
            var solectedAngle = 0.0f;

            if (tickStyle == TickStyle.Both)
            {
                pts.Add(new Point(knobRect.Left, knobRect.Top));
                pts.Add(new Point(knobRect.Right, knobRect.Top));
                pts.Add(new Point(knobRect.Right, knobRect.Bottom));
                pts.Add(new Point(knobRect.Left, knobRect.Bottom));
                knobPath.AddLines(pts.ToArray());
            }

            if (tickStyle == TickStyle.BottomRight || tickStyle == TickStyle.None)
            {
                // For a knob 20 wide and 10 high at x 0: a half circle of diameter 10 on the left,
                // then lines through (13, top), (20, middle) and (13, bottom).
                knobPath.AddArc(knobRect.Left, knobRect.Top, knobRect.Height, knobRect.Height, 90, 180);
                pts.Add(new Point((int)(knobRect.Left + (float)knobRect.Width / 1.5f), knobRect.Top));
                pts.Add(new Point(knobRect.Right, (int)(knobRect.Top + (float)knobRect.Height / 2f)));
                pts.Add(new Point((int)(knobRect.Left + (float)knobRect.Width / 1.5f), knobRect.Bottom));
                knobPath.AddLines(pts.ToArray());
            }

            if (tickStyle == TickStyle.TopLeft)
            {
                knobPath.AddArc(knobRect.Right - knobRect.Height - 1, knobRect.Top, knobRect.Height, knobRect.Height, 270, 180);
                pts.Add(new Point((int)(knobRect.Right - (float)knobRect.Width / 1.5f), knobRect.Bottom));
                pts.Add(new Point((int)(knobRect.Left), (int)(knobRect.Top + (float)knobRect.Height / 2f)));
                pts.Add(new Point((int)(knobRect.Right - (float)knobRect.Width / 1.5f), knobRect.Top));
                knobPath.AddLines(pts.ToArray());
                solectedAngle = 180.0f;
            }

            knobPath.CloseFigure();

            using (LinearGradientBrush bgBrush = new LinearGradientBrush(ClientRectangle, solectedColorStart, solectedColorEnd, solectedAngle))
            {
                graphics.FillPath(bgBrush, knobPath);
            }

            using (Pen p = new Pen(colorOutline, 1.0f))
            {
                graphics.DrawPath(p, knobPath);    
            }
        }



        private void InitializeComponent()
        {
            SuspendLayout();
            ResumeLayout(false);
        }

        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            if (kevent.KeyCode == Keys.Space)
            {
                pressed = true;
                this.Invalidate();
            }
            base.OnKeyDown(kevent);
        }

        /// <summary>
        /// ProcessCmdKey runs before dialog-key handling, so the keys taken here are not used to
        /// move focus; returning true consumes them. Only messages whose Msg is 0x0100 are
        /// examined, with the key code in wParam. Any other key falls through to the base.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == (int)0x0100)
            {
                var msgwpwm1 = msg.WParam;
                Console.WriteLine(msgwpwm1.ToString("X") + "  " + msg.LParam.ToString("X"));
                // Codes 37 and 38 raise the value and 39 and 40 lower it, so both left and up move
                // toward Maximum.
                if (msg.WParam.ToInt32() == 37 || msg.WParam.ToInt32() == 38) //left/up
                {
                    ValueInc(SmallChange);
                    this.Invalidate();
                    return true;
                }
                else if (msg.WParam.ToInt32() == 39 || msg.WParam.ToInt32() == 40) //right/down
                {
                    ValueDec(SmallChange);
                    this.Invalidate();
                    return true;
                }
                else if (msg.WParam.ToInt32() == (int)0x23 || msg.WParam.ToInt32() == (int)0x24)
                {
                    if (msg.WParam.ToInt32() == (Int32)0x23)
                        ValueMin();
                    else
                        ValueMax();

                    this.Invalidate();
                    return true;
                }
                else if (msg.WParam.ToInt32() == (int)0x21 || msg.WParam.ToInt32() == (int)0x22) 
                {
                    if (msg.WParam.ToInt32() == (Int32)0x22)
                        ValueDec(LargeChange);
                    else
                        ValueInc(LargeChange);

                    this.Invalidate();
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Caps the sum at Maximum: Value 8 plus 5 with Maximum 10 sets 10. ValueChanged fires
        /// through the setter only if the result differs.
        /// </summary>
        void ValueInc(int amount)
        {
            if (Value + amount <= Maximum)
                Value += amount;
            else
                Value = Maximum;
        }

        /// <summary>
        /// Floors the difference at Minimum: Value 3 minus 5 with Minimum 0 sets 0.
        /// </summary>
        void ValueDec(int amount)
        {
            if (Value - amount >= Minimum)
                Value -= amount;
            else
                Value = Minimum;
        }

        void ValueMax()
        {
            Value = Maximum;
        }

        void ValueMin()
        {
            Value = Minimum;
        }

        protected override void OnKeyUp(KeyEventArgs kevent)
        {
            if (pressed)
            {
                pressed = false;
                this.Invalidate();
            }
            base.OnKeyUp(kevent);
        }

        /// <summary>
        /// Forces the width into 18..30 and leaves the height free. Setting Size re-enters this
        /// method with the corrected width, which then passes both checks.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (Size.Width > MAX_WIDTH)
            {
                Size = new Size(MAX_WIDTH, Size.Height);
            }
            if (Size.Width < MIN_WIDTH)
            {
                Size = new Size(MIN_WIDTH, Size.Height);
            }
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// One snap target. Dragging compares only Location's y; x is the value area's left edge.
        /// </summary>
        private class HotPoints
        {
            public Point Location { get; set; }
            public int Value { get; set; }
            public HotPoints(Point location, int value)
            {
                Location = location;
                Value = value;
            }
        }
    }
}
