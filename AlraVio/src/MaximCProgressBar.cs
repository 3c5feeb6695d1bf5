using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace AlraVio
{
	#region MaximCProgressBar Class Declaration

	/// <summary>
	/// A Custom ProgressBar Control that encapsulates the complement shaped Progress Bar look, feel & functionality. 
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.ProgressBar))]
	public class MaximCProgressBar : System.Windows.Forms.Control
	{
		#region Member Variables

		/// <summary>
		/// The offset of the progress bar.
		/// </summary>
		protected int progressOffset; // position of vertical bar
		/// <summary>
		/// The minimum offset - beginning offset of the progress bar
		/// </summary>
		protected int progressOffsetMin; // position of vertical bar
		/// <summary>
		/// The maximum offset - ending offset of the prgress bar
		/// </summary>
		protected int progressOffsetMax;

		/// <summary>
		/// UI Property for the outer radius of the complement control
		/// </summary>
		protected int outerRadius;
		/// <summary>
		/// UI Property for the inner radius of the complemnet control
		/// </summary>
		protected int innerRadius;


		/// <summary>
		/// UI Property for the color scheme - teal or purple
		/// </summary>
		protected eColor barColor;

		/// <summary>
		/// UI Property for the size of the complement control - large or small
		/// </summary>
		protected eControlStyle controlStyle;

		/// <summary>
		/// UI Property for the controls major axis - X or Y Axis
		/// </summary>
		protected eDominateAxis dominateAxis;

		/// <summary>
		/// The progress value
		/// </summary>
		private int progressValue; // raw progress value
		/// <summary>
		/// Indicates if the parent resize event is hooked.
		/// </summary>
		private bool parentEvent;

		#endregion

		#region Public Enum Declarations

		/// <summary>
		/// UI Color Enumeration - Contains teal or purple color schemes.
		/// </summary>
		public enum eColor
		{
			/// <summary>
			/// The teal background color.
			/// </summary>
			MaximTeal = 0,
			/// <summary>
			/// The purple background color.
			/// </summary>
			MaximPurple
		}

		/// <summary>
		/// UI Progress Complement Control Size Enumeration - Contains two size options - large and small
		/// </summary>
		public enum eControlStyle
		{
			/// <summary>
			/// The large control style.
			/// </summary>
			Large = 0,
			/// <summary>
			/// The small control style.
			/// </summary>
			Small
		}

		#endregion

		#region Protected Enum Declarations

		/// <summary>
		/// UI Progress Bar Dominate Axis Enumeration - Contains the option to specify which axis to draw progress - X or y axis.
		/// </summary>
		protected enum eDominateAxis
		{
			/// <summary>
			/// The x - Axis axis.
			/// </summary>
			eXAxis = 0,
			/// <summary>
			/// The y - Axis axis.
			/// </summary>
			eYAxis
		}

		#endregion

		#region Public Declarations

		/// <summary>
		/// Gets or sets the minimum value that can be set by the user. 
		/// </summary>
		/// <value>
		/// The minimum. Can be set by the user.
		/// </value>
		[Browsable(true)]
		[DefaultValue(0)]
		[Description("Minimum value.")]
		[Category("Appearance")]
		public int Minimum { get; set; }

		/// <summary>
		/// Gets or sets the maximum value that can be set by the user.
		/// </summary>
		/// <value>
		/// The maximum. Can be set by the user.
		/// </value>
		[Browsable(true)]
		[DefaultValue(100)]
		[Category("Appearance")]
		public int Maximum { get; set; }

		/// <summary>
		/// Gets or sets the amount the progress complement control is incremented by when the step method is called.
		/// </summary>
		/// <value>
		/// The amount to increment by. Can be set by the user.
		/// </value>
		[Browsable(true)]
		[DefaultValue(10)]
		[Category("Appearance")]
		public int Step { get; set; }

		/// <summary>
		/// Gets or sets the value that the progress bar complement control can have.
		/// </summary>
		/// <value>
		/// The value the progress bar should be set to. Can be set by the user.
		/// </value>
		[Browsable(true)]
		[DefaultValue(50)]
		[Category("Appearance")]
		public int Value
		{
			get
			{
				return progressValue;
			}

			set
			{
				// The setter stores the value unclamped; only PerformStep and Increment hold it
				// inside Minimum..Maximum. A value outside the range gives a percentage below 0 or
				// above 100, which changes the ring sweep.
				progressValue = value;
				// Maximum must differ from Minimum here, otherwise the float ratio in
				// CalculateOffset is not finite before the cast to int.
				CalculateOffset();
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the style of the progress bar complement control. 
		/// </summary>
		/// <value>
		/// The style. Can be set by the user with a default value of large.
		/// </value>
		[Browsable(true)]
		[Category("Appearance")]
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

		#region Private Declarations

		/// <summary>
		/// The complemnt shape progress path.
		/// </summary>
		private GraphicsPath progressPath = new GraphicsPath();
		/// <summary>
		/// The complemnt shape progress path with a 0 degree tail
		/// </summary>
		private GraphicsPath progressPathNoTail = new GraphicsPath();
		/// <summary>
		/// The inner circle/ring of the complement shape
		/// </summary>
		private RectangleF innerRect = RectangleF.Empty;
		/// <summary>
		/// The outer circle/ring of the complement shape
		/// </summary>
		private RectangleF outerRect = RectangleF.Empty;

		/// <summary>
		/// Transformation Matrix for the path transforms
		/// </summary>
		private Matrix cachedTransformMatrix = new Matrix();

		#endregion


		#region Public Methods

		/// <summary>
		/// Constructor for the C Progress Bar class - sets default variable values. 
		/// </summary>
		public MaximCProgressBar()
		{
			// Both flags are needed: UserPaint routes all drawing through OnPaint, and
			// OptimizedDoubleBuffer draws off-screen first so the per-paint Clear does not
			// flicker.
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);

			// Prepare defaults
			AutoSize = false;
			Minimum = 0;
			Maximum = 100;
			// Value is set before any layout exists, so CalculateOffset runs with both offset
			// bounds still at zero and the offset stays zero; the ring itself is driven by
			// progressValue, not the offset.
			Value = 50;
			Step = 10;
			barColor = eColor.MaximTeal;
			dominateAxis = eDominateAxis.eXAxis;
			// The caption is drawn above the percentage line inside the inner circle.
			ProgressText = "Loading...";
		}

		#endregion

		#region Event Declarations/Handling

		/// <summary>
		/// Handles the Resize of the Parent Form event and repaints
		/// </summary>
		/// <param name="sender">Event Sender</param>
		/// <param name="e">Empty Event Agrs</param>
		private void Parent_Resize(object sender, EventArgs e)
		{
			Invalidate();
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Initializes the control layout.
		/// </summary>
		protected override void InitLayout()
		{
			// Post init
			if(!parentEvent)
			{
				// Assumes Parent is already set when layout starts. The flag keeps the handler
				// from being added twice if InitLayout runs again, since each extra subscription
				// would repaint once more per parent resize.
				Parent.Resize += Parent_Resize;
				parentEvent = true;
			}
			base.InitLayout();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Calculates the progress value based on the progress offset value
		/// </summary>
		private void CalculateValue()
		{
			// Calculates the value by adding min to the difference between min and max offsets scaled by the value and range of the value
			float a = (float)progressOffset - (float)progressOffsetMin;
			// The inverse of CalculateOffset: the offset's position between the two offset bounds
			// is mapped back onto Minimum..Maximum. The offset bounds must differ, or the ratio
			// below is not finite.
			float b = (float)progressOffsetMax - (float)progressOffsetMin;

			float c = a / b;

			float d = (float)this.Maximum - (float)this.Minimum;

			float e;

			
			e = d * c;
			e += this.Minimum;

			// The cast truncates toward zero, so 49.9 becomes 49.
			progressValue = (int)e;
		}

		/// <summary>
		/// Calculates the progress offset used to measure where to draw the complement progress section.
		/// </summary>
		private void CalculateOffset()
		{
			// Calculates the offset by subtracting the progress value from the difference between the min offset and max offset scaled by the value and range of the control values
			float a = ((float)progressValue - (float)this.Minimum) / ((float)this.Maximum - (float)this.Minimum);
			// Linear map from value to offset. Example: Minimum 0, Maximum 100, value 25, offsets
			// 0..180 gives 0.25 * 180 + 0 = 45.
			float b = (float)progressOffsetMax - (float)progressOffsetMin;
			float c;

			c = b * a;
			c += progressOffsetMin;

			progressOffset = (int)c;
		}

		
		/// <summary>
		/// Adjusts the value of the control by the amount specified in the Step property.
		/// </summary>
		/// <param name="inc">The amount to increment by.</param>
		private void AdjustValue(int inc)
		{
			// Adjusts the value and offset by the specified amount while ensuring the control min and max are not exceeded
			progressValue += inc;

			// Clamping comes after the add, so a large negative or positive step lands exactly on
			// a bound rather than past it.
			if(progressValue > this.Maximum)
				progressValue = this.Maximum;

			if(progressValue < this.Minimum)
				progressValue = this.Minimum;

			// The offset is recomputed after clamping so it always matches the stored value;
			// callers then Invalidate to repaint.
			CalculateOffset();
		}
		#endregion

		#region Protected Methods

		/// <summary>
		/// Handles the Paint event of the control.
		/// </summary>
		/// <param name="e">The <see cref="T:System.Windows.Forms.PaintEventArgs"/> instance containing the event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			Color BackGrayStart = Color.FromArgb(237, 237, 237);
			Color BackGrayEnd = Color.FromArgb(202, 202, 202);
			Color Disabled1 = Color.FromArgb(240, 240, 240);
			Color Disabled2 = Color.FromArgb(246, 246, 246);
			Color Progress1 = Color.FromArgb(152,243,236);
			Color Progress2 = Color.FromArgb(29,211,210);
			Color Pressed1 = Color.FromArgb(216, 243, 241);
			Color Pressed2 = Color.FromArgb(160, 224, 220);
			Color LineColor = Color.FromArgb(182, 182, 182);
			Color Hover1 = Color.FromArgb(29, 211, 210);
			Color TextColor = Color.Black;
			Color InactiveTextColor = Color.Gray;
			Color _backGrayStart = BackGrayEnd;
			Color _backGrayEnd = BackGrayStart;
			Color _textColor = TextColor;
			Color _progressStart = Pressed1;
			Color _progressEnd = Color.FromArgb(7, 176, 171);

			// set colors based on bar color
			if (this.barColor == eColor.MaximPurple)
			{
				_progressStart = Color.FromArgb(182, 95, 226);
				_progressEnd = Color.FromArgb(107, 38, 144);
			}

			bool _inFocus = (Focused);

			// EnabledChange
			if (Enabled == false)
			{
				_backGrayStart = Disabled1;
				_backGrayEnd = Disabled2;
			}

			Graphics g = e.Graphics;

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			Color BGColor = System.Drawing.Color.White;
			if (Parent != null)
			{
				// The parent's colour, at full opacity; white without a parent.
				BGColor = Color.FromArgb(255, Parent.BackColor.R, Parent.BackColor.G, Parent.BackColor.B);
			}

			g.Clear(BGColor);

			//Get client area
			Rectangle rect = new Rectangle(0, 0, ClientRectangle.Width, this.ClientRectangle.Height);
			// The one-pixel inset keeps the outer ring's antialiased edge inside the client area.
			rect.Inflate(-1, -1);

			Pen LinePen = new Pen(Color.Green);

			
			using (LinePen)
			{
			}
			
			//Main code here


			this.CalculateProgressPath(g, (rect.Width / 2));

			LinearGradientBrush LinearBrush;
			LinearBrush = new LinearGradientBrush(this.ClientRectangle, _backGrayStart, _backGrayEnd, 90);

			
			var hoverPath = new PathGradientBrush(this.progressPath);
			hoverPath.CenterColor = Color.FromArgb(216, 243, 241);
			hoverPath.SurroundColors = new[] { Color.FromArgb(7, 176, 171) };
			

			LinearGradientBrush progressGradientBrush = new LinearGradientBrush(this.ClientRectangle, _progressStart, _progressEnd, 90);
			
			SolidBrush progressBrush = new SolidBrush(Color.FromArgb(60, 238, 224));

			var progressStartBrush = new SolidBrush(_progressStart);
			
			var progressPath = new PathGradientBrush(this.progressPath);
			progressPath.CenterColor = Color.White;
			progressPath.SurroundColors = new[] { Color.Black };

			// Used for the outer ring
			using (GraphicsPath tempPath = new GraphicsPath())
			{
				tempPath.AddEllipse(this.outerRect);
				using (PathGradientBrush pthGrBrush = new PathGradientBrush(tempPath))
				{
					// The centre point is relative to the untranslated ring, so it sits t pixels
					// up and left of the drawn centre; FocusScales 0.6 keeps the middle 60% white
					// before fading to the grey edge.
					pthGrBrush.CenterPoint = new PointF(outerRect.Width / 2, outerRect.Height / 2);
					pthGrBrush.CenterColor = Color.White;
					Color[] colo = new Color[1];
					colo[0] = _backGrayEnd;
					pthGrBrush.SurroundColors = colo;
					pthGrBrush.FocusScales = new PointF(0.6f, 0.6f);
					g.FillEllipse(pthGrBrush, outerRect);
				}
			}

			using (SolidBrush innerBrush = new SolidBrush(Color.White))
			{
				// The inner disc is painted over the outer gradient, leaving only the ring band
				// shaded.
				g.FillEllipse(innerBrush, this.innerRect);
			}

			using (Pen ringPen = new Pen(Color.LightGray))
			{
				g.DrawEllipse(ringPen, innerRect);
				g.DrawEllipse(ringPen, outerRect);
			}

			// draw progress part

			// new inner ring
			using (GraphicsPath tempPath1 = new GraphicsPath())
			{
				tempPath1.AddEllipse(this.outerRect);
				using (PathGradientBrush pthGrBrush1 = new PathGradientBrush(tempPath1))
				{
					pthGrBrush1.CenterPoint = new PointF(outerRect.Width / 2, outerRect.Height / 2);
					pthGrBrush1.CenterColor = Color.FromArgb(60, 238, 224);
					Color[] colo1 = new Color[1];
					colo1[0] = Color.FromArgb(44, 206, 192);
					pthGrBrush1.SurroundColors = colo1;
					pthGrBrush1.FocusScales = new PointF(0.7f, 0.7f);
					// The brush is built on the whole outer ellipse, but only the progress band
					// path is filled, so the band picks up the ring's radial shading.
					g.FillPath(pthGrBrush1, this.progressPath);
				}
			}

			// color assignment focus path
			using (Pen penFocus = new Pen(Color.FromArgb(44, 206, 192), 1))
			{
				// The outline uses the path without the fixed start cap, so the band's outline has
				// no cap at the top starting end.
				g.DrawPath(penFocus, this.progressPathNoTail);
			}

			int intPropPos = progressValue;

			// Center code
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;

			using (SolidBrush solSource = new SolidBrush(Color.Black))
			{
				// The number printed is the raw value followed by "%", so it reads as a true
				// percentage only when Minimum is 0 and Maximum is 100.
				g.DrawString(this.ProgressText + "\r\n" + intPropPos.ToString() + "%" , this.Font, solSource, this.innerRect, sf);
			}
			sf.Dispose();
			foreach (Brush brush in new Brush[] { LinearBrush, hoverPath, progressGradientBrush, progressBrush, progressStartBrush, progressPath })
				brush.Dispose();
		}

		#endregion


		#region Private Methods

		/// <summary>
		/// Calculates the percentage for the provided value
		/// </summary>
		/// <param name="currentValue">The current value.</param>
		/// <returns>The percentage.</returns>
		private float CalculatePercentage(float currentValue )
		{
			float diff = this.Maximum - this.Minimum;
			float invertedValue = (float)this.Maximum - (float)this.progressValue;
			// An empty range yields 0 rather than dividing by zero. Example: Minimum 0, Maximum
			// 200, value 50: inverted 150, 1 - 150/200 = 0.25, giving 25.
			return diff == 0 ? 0 : (1.0F - invertedValue / diff) * 100;
		}

	
		/// <summary>
		/// Calculates the progress path for the Complement Shape.
		/// </summary>
		/// <param name="graphics">The graphics for the control.</param>
		/// <param name="radius">The radius of the control.</param>
		private void CalculateProgressPath(Graphics graphics, float radius)
		{
			// i is the band thickness, r the outer ring radius, and t the margin between them and
			// the control radius. Example radius 100: i ≈ 22.9, r ≈ 92.5, t ≈ 7.5.
			var i = radius * 0.22897196f;
			// The sweep is in degrees: 3.6 per percent, so 50% gives 180.
			var j = 3.6f * CalculatePercentage(progressValue);

			if(j >= 360)
				j = 359.9999f;
			
			Console.WriteLine(j.ToString());

			// GDI+ angles start at 3 o'clock, so subtracting 90 measures the band end from 12
			// o'clock, where the outer arc begins.
			var h = j - 90;
			var r = radius * 0.92523366f;
			var t = radius - r;
			// Radius of the band's centre line; the rounded end cap is centred on it.
			var innerRingDistance = r - i / 2;
			var varX = (float)(r + innerRingDistance * Math.Sin(h * 2 * Math.PI / 360));
			// varX holds the sine term and varY the cosine term. The cap rectangle below uses varY
			// as its x and varX as its y, so the cap centre is (r + d·cos h, r + d·sin h).
			var varY = (float)(r + innerRingDistance * Math.Cos(h * 2 * Math.PI / 360));

			progressPath.Reset();
			progressPathNoTail.Reset();
			// The figure is traced in order: outer arc clockwise from the top, rounded end cap,
			// inner arc back, and rounded start cap, then closed. Reordering these calls breaks
			// the band outline.
			progressPath.StartFigure();

			// drawing the outer ring
			var outerRingRange = RectangleF.FromLTRB(0f, 0f, r * 2, r * 2);
			outerRect = RectangleF.FromLTRB(outerRingRange.Left, outerRingRange.Top, outerRingRange.Right, outerRingRange.Bottom);
			// The paths are built at the origin and shifted by t at the end, so the stored
			// rectangles are offset by the same t to match them.
			outerRect.Offset(t, t);
			DrawRectangle(graphics, outerRingRange, t);

			progressPath.AddArc(outerRingRange, -90, j);
			progressPathNoTail.AddArc(outerRingRange, -90, j);

			// drawing the one and only round corner
			var moveableRingRange = RectangleF.FromLTRB(varY - i / 2, varX - i / 2, varY + i / 2, varX + i / 2);
			DrawRectangle(graphics, moveableRingRange, t);
			// A 180-degree arc starting at the end angle joins the outer edge to the inner edge
			// across the band's end.
			progressPath.AddArc(moveableRingRange, h, 180);
			progressPathNoTail.AddArc(moveableRingRange, h, 180);

			// drawing the inner ring
			var innerRingRange = RectangleF.FromLTRB(i, i, 2 * r - i, 2 * r - i);
			innerRect = RectangleF.FromLTRB(innerRingRange.Left, innerRingRange.Top, innerRingRange.Right, innerRingRange.Bottom);
			innerRect.Offset(t, t);
			DrawRectangle(graphics, innerRingRange, t);

			// A negative sweep runs the inner edge back counter-clockwise to the top.
			progressPath.AddArc(innerRingRange, h, -j);
			progressPathNoTail.AddArc(innerRingRange, h, -j);


			// drawing the 10 o'clock round corner
			var fixedRingRange = RectangleF.FromLTRB(r - i / 2, 0, r + i / 2, i);
			DrawRectangle(graphics, fixedRingRange, t);
			// The fixed cap sits at the top centre and is swept -180 degrees to round the band's
			// starting end.
			progressPath.AddArc(fixedRingRange, 90, -180);
			progressPath.CloseFigure();

			cachedTransformMatrix.Reset();
			// One translation by the margin moves both paths into the drawn ring's position.
			cachedTransformMatrix.Translate(t, t);

			progressPath.Transform(cachedTransformMatrix);
			progressPathNoTail.Transform(cachedTransformMatrix);
		}

		private void DrawRectangle(Graphics graphics, RectangleF cachedRectF, float translate)
		{
			using (var p = new Pen(Color.Red))
			{
				var rectangle = Rectangle.FromLTRB((int)cachedRectF.Left, (int)cachedRectF.Top, (int)cachedRectF.Right, (int)cachedRectF.Bottom);
				rectangle.Offset((int)translate, (int)translate);
			}
		}

		/// <summary>
		/// Initializes the component.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

			this.ResumeLayout(false);

		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Performs an increment on the bar by the amount specified in the Step property.
		/// </summary>
		public void PerformStep()
		{
			// PerformStep and Increment share the clamped path, unlike the Value setter.
			AdjustValue(Step);
			Invalidate();
		}

		/// <summary>
		/// Advances the current position of the progress bar by the specified amount.
		/// </summary>
		/// <param name="value">The amount by which to increment the progress bar's current position.</param>
		public void Increment(int value)
		{
			AdjustValue(value);
			Invalidate();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the progress text that appears inside the complement shape
		/// </summary>
		/// <value>
		/// The text to be displayed. Can be set by the user.
		/// </value>
		public string ProgressText { get; set; }

		#endregion
	}

	#endregion

}
