using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace AlraVio
{
	#region MaximProgressBar Class Declaration

	/// <summary>
	/// A Custom ProgressBar Control that encapsulates the Progress Bar look, feel & functionality. 
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.ProgressBar))]
	public class MaximHProgressBar : System.Windows.Forms.Control
	{
		#region Member Variables

		/// <summary>
		/// The progress value
		/// </summary>
		private int progressValue; // raw progress value
		/// <summary>
		/// The offset of the progress bar.
		/// </summary>
		protected int progressOffset; // position of vertical bar
		/// <summary>
		/// The minimum offset - beginning offset of the bar
		/// </summary>
		protected int progressOffsetMin; // position of vertical bar
		/// <summary>
		/// The maximum offset - ending offset of the bar
		/// </summary>
		protected int progressOffsetMax;  
		/// <summary>
		/// Indicates if the parent resize event is hooked.
		/// </summary>
		private bool parentEvent;
		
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
		/// Gets or sets the amount the progress bar is incremented by when the step method is called.
		/// </summary>
		/// <value>
		/// The amount to increment by. Can be set by the user.
		/// </value>
		[Browsable(true)]
		[DefaultValue(10)]
		[Category("Appearance")]
		public int Step { get; set; }

		/// <summary>
		/// Gets or sets the value that the progress bar can have.
		/// </summary>
		/// <value>
		/// The value the progress bar should be set to. Can be set by the user.
		/// </value>
		[Browsable(true)]
		[DefaultValue(50)]
		[Category("Appearance")]
		public int Value
		{
			// The Value rules match the ring control: the setter does not clamp, and only stepping
			// does.
			get
			{
				return progressValue;
			}

			set
			{
				progressValue = value;
				// Maximum must differ from Minimum, or the offset ratio is not finite.
				CalculateOffset();
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the color of the progress bar. 
		/// </summary>
		/// <value>
		/// The color. Can be set by the user with a default of teal.
		/// </value>
		[Browsable(true)]
		[Category("Appearance")]
		public eColor BarColor
		{
			get
			{
				return barColor;
			}
			set
			{
				barColor = value;
				Invalidate();
			}
		}

		/// <summary>
		/// The color of the progress bar.
		/// </summary>
		protected eColor barColor;

		/// <summary>
		/// The dominate axis of the progress bar.
		/// </summary>
		protected eDominateAxis dominateAxis;

		#region ENUM Declaration
		/// <summary>
		/// Color scheme
		/// </summary>
		public enum eColor
		{
			/// <summary>
			/// The default color scheme.
			/// </summary>
			MaximTeal = 0,
			/// <summary>
			/// An alternate color scheme.
			/// </summary>
			MaximPurple
		}

		/// <summary>
		/// Dominate axis of the bar. 
		/// </summary>
		protected enum eDominateAxis
		{
			/// <summary>
			/// Dominate the x axis.
			/// </summary>
			eXAxis = 0,
			/// <summary>
			/// Dominate the y axis.
			/// </summary>
			eYAxis
		}
		#endregion

		#endregion

		#region Public Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="T:AlraVio.MaximHProgressBar"/> class.
		/// Creates an H Progress Bar - default Teal for color and x axis for dominate axis.
		/// </summary>
		public MaximHProgressBar()
		{
			// UserPaint plus double buffering lets OnPaint's full Clear and repaint happen without
			// flicker.
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);

			// Prepare defaults
			AutoSize = false;
			Minimum = 0;
			Maximum = 100;
			Value = 50;
			Step = 10;
			barColor = eColor.MaximTeal;
			dominateAxis = eDominateAxis.eXAxis;
		}
		#endregion

		#region Event Handling

		/// <summary>
		/// Handles the Resize event of the Parent control and repaints.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">An empty Event Args instance.</param>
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
				// Parent must be non-null at layout time. The flag prevents duplicate resize
				// subscriptions.
				Parent.Resize += Parent_Resize;
				parentEvent = true;
			}
			base.InitLayout();
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Calculates the progress value based on the progress offset.
		/// </summary>
		private void CalculateValue()
		{
			// Calculates the value by adding min to the difference between min and max offsets scaled by the value and range of the value
			float a = (float)progressOffset - (float)progressOffsetMin;
			// The inverse of CalculateOffset; the offset bounds must differ.
			float b = (float)progressOffsetMax - (float)progressOffsetMin;

			float c = a / b;

			float d = (float)this.Maximum - (float)this.Minimum;

			float e;


			e = d * c;
			e += this.Minimum;

			progressValue = (int)e;
		}

		/// <summary>
		/// Calculates the progress offset used to measure where to draw the progress section.
		/// </summary>
		private void CalculateOffset()
		{
			// Calculates the offset by subtracting the progress value from the difference between the min offset and max offset scaled by the value and range of the control values
			float a = ((float)progressValue - (float)this.Minimum) / ((float)this.Maximum - (float)this.Minimum);
			// Example: width 200, height 20 gives offsets 0..180, so value 50 of 0..100 maps to
			// offset 90.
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

			// The value is clamped after adding, so any increment ends within Minimum..Maximum.
			if(progressValue > this.Maximum)
				progressValue = this.Maximum;

			if(progressValue < this.Minimum)
				progressValue = this.Minimum;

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
			Color Progress1 = Color.FromArgb(152, 243, 236);
			Color Progress2 = Color.FromArgb(29, 211, 210);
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
				BGColor = Color.FromArgb(255, Parent.BackColor.R, Parent.BackColor.G, Parent.BackColor.B);
			}

			g.Clear(BGColor);

			Rectangle rect = this.ClientRectangle;

			// The height is floored at 10 so the rounded end caps always have a usable diameter.
			if (rect.Height < 10)
				rect.Height = 10;

			Rectangle rect2 = rect;
			rect2.Inflate(-5, -5);

			progressOffsetMin = rect.Left;
			// One height is reserved at the right end because the fill's right cap is drawn from
			// the offset onward and is one height wide. This keeps a full bar inside the track.
			progressOffsetMax = rect.Right - rect.Height;

			// The offset bounds are only known here, from the current size, so the offset is
			// recomputed on every paint to follow resizes.
			CalculateOffset();

			
			Rectangle rect3 = new Rectangle(0, 0, rect.Width, rect.Height);

			GraphicsPath rect3Path = new GraphicsPath();

			rect3Path.StartFigure();

			// The track is two half-circle caps joined by CloseFigure's straight edges. The left
			// cap spans 0..height-2 and the right cap starts at Right - Height.
			rect3Path.AddArc(0, 1, rect.Height - 2, rect.Height, 90, 180);
			rect3Path.AddArc(rect.Right - rect.Height, 1, rect.Height - 2, rect.Height, 270, 180);
			rect3Path.CloseFigure();

			//progress box
			int intHeight = ((int)this.ClientRectangle.Width) / 15;
			if (intHeight < 10)
				intHeight = 10;

			Rectangle rect4 = new Rectangle(0, 0, progressOffset, rect.Height);

			#region progress box path
			GraphicsPath progressBoxStart = new GraphicsPath();
			progressBoxStart.StartFigure();
			progressBoxStart.AddArc(rect4.Left, 0, rect4.Height, rect4.Height-1, 90, 180);
			// The right cap starts at the offset, so the filled pill reaches offset + height. At
			// offset 90, height 20, the fill ends at 110.
			progressBoxStart.AddArc(rect4.Right, 0, rect4.Height, rect4.Height-1, 270, 180);
			progressBoxStart.CloseFigure();
			#endregion

			Rectangle rect5 = new Rectangle(25, 0, rect.Width, rect.Height);

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			using (var progressBarGradient = new LinearGradientBrush(rect, _backGrayStart, _backGrayEnd, 90))
			{
				g.FillPath(progressBarGradient, rect3Path);
			}

			// At Minimum the path would still be a pill one height wide, so the fill is skipped
			// entirely to show an empty track.
			if (this.progressValue != this.Minimum)
			{
				using (var progressChargeProgress = new LinearGradientBrush(rect, _progressStart, _progressEnd, 90))
				{
					g.FillPath(progressChargeProgress, progressBoxStart);
				}
			}
			rect3Path.Dispose();
			progressBoxStart.Dispose();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Initializes the component.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Performs an increment on the bar by the amount specified in the Step property.
		/// </summary>
		public void PerformStep()
		{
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



	}

	#endregion

}
