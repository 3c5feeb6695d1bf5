using System;
using System.Drawing;
using System.Windows.Forms;
using AlraVio.Common.Helpers;
using System.Drawing.Drawing2D;


namespace AlraVio
{
	/// <summary>
	/// A Custom Radio Button Control that encapsulates the styled Radio Button look, feel & functionality.
	/// </summary>		
	[ToolboxBitmap(typeof(System.Windows.Forms.RadioButton))]
	public class MaximRadioButton : System.Windows.Forms.RadioButton
	{
		#region Private Declarations

		/// <summary>
		/// Encapsulates if the button is hovering over itself.
		/// </summary>
		private bool hover;
		/// <summary>
		/// Encapsulates if the button is pressed.
		/// </summary>
		private bool pressed;

		/// <summary>
		/// The last recorded width of the control.
		/// </summary>
		private int last_width;
		/// <summary>
		/// The last recorded height of the control.
		/// </summary>
		private int last_height;
		/// <summary>
		/// The minimum width that the control can have.
		/// </summary>
		private int MIN_WIDTH = 200;
		/// <summary>
		/// The minimum height that the control can have.
		/// </summary>
		private int MIN_HEIGHT = 25;

		/// <summary>
		/// The dark gray color starting point.
		/// </summary>
		private Color colorDarkGrayStart = Color.FromArgb(237, 237, 237);
		/// <summary>
		/// The dark gray color end point
		/// </summary>
		private Color colorDarkGrayEnd = Color.FromArgb(202, 202, 202);
		/// <summary>
		/// The dark gray color for disabled usage start point.
		/// </summary>
		private Color colorDarkGrayDisabledStart = Color.FromArgb(240, 240, 240);
		/// <summary>
		/// The dark gray color for disabled usage end point.
		/// </summary>
		private Color colorDarkGrayDisabledEnd = Color.FromArgb(246, 246, 246);
		/// <summary>
		/// The color for a pressed button starting point.
		/// </summary>
		private Color colorPressedStart = Color.FromArgb(152, 243, 236);
		/// <summary>
		/// The color for a pressed button end point.
		/// </summary>
		private Color colorPressedEnd = Color.FromArgb(29, 211, 210);
		/// <summary>
		/// The color for a hover over button start point.
		/// </summary>
		private Color colorHoverStart = Color.FromArgb(216, 243, 241);
		/// <summary>
		/// The color for a hover over button end point.
		/// </summary>
		private Color colorHoverEnd = Color.FromArgb(160, 224, 220);
		
		/// <summary>
		/// The normal bordering color of the button.
		/// </summary>
		private Color colorOutlineNormal = Color.FromArgb(206, 206, 206);
		/// <summary>
		/// The focused state of the borer color of the button.
		/// </summary>
		private Color colorOutlineFocus = Color.FromArgb(29, 211, 210);

		/// <summary>
		/// The color of the text in the enabled state.
		/// </summary>
		private Color colorTextEnabled = Color.Black;
		/// <summary>
		/// The color of the text in the disabled state.
		/// </summary>
		private Color colorTextDisabled = Color.Gray;

		/// <summary>
		/// The color at the start of the button gradient.
		/// </summary>
		private Color colorStart;
		/// <summary>
		/// The color at the end of the button gradient.
		/// </summary>
		private Color colorEnd;
		/// <summary>
		/// The text color.
		/// </summary>
		private Color colorText;
		/// <summary>
		/// The border color.
		/// </summary>
		private Color colorOutline;
		/// <summary>
		/// The focused state color.
		/// </summary>
		private Color colorFocusedDash;
		/// <summary>
		/// The checked state color.
		/// </summary>
		private Color colorChecked;
		/// <summary>
		/// The not checked state color.
		/// </summary>
		private Color colorNotChecked;

		/// <summary>
		/// The check color.
		/// </summary>
		private Color checkColor;

	
		#endregion
		#region Public Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="MaximRadioButton"/> class.
		/// Constructor of the radio button class.
		/// </summary>
		public MaximRadioButton()
		{
			// UserPaint hands all drawing to OnPaint in place of the system radio glyph.
			SetStyle(ControlStyles.UserPaint, true);
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Raises the <see cref="ButtonBase.OnMouseUp"/> event.
		/// </summary>
		/// <param name="mevent">A <see cref="System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			pressed = false;
			base.OnMouseUp(mevent);
		}
		/// <summary>
		/// Raises the <see cref="Control.OnMouseDown"/> event.
		/// </summary>
		/// <param name="mevent">A <see cref="System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			pressed = true;
			base.OnMouseDown(mevent);
		}
		/// <summary>
		/// Raises the <see cref="ButtonBase.OnMouseEnter"/> event.
		/// </summary>
		/// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
		protected override void OnMouseEnter(EventArgs e)
		{
			hover = true;
			base.OnMouseEnter(e);
		}
		/// <summary>
		/// Raises the <see cref="ButtonBase.OnMouseLeave"/> event.
		/// </summary>
		/// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			hover = false;
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Raises the Paint event for the control. OnPaint draws the control as required with its colors and state specifications.
		/// </summary>
		/// <param name="pevent">A <see cref="System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs pevent)
		{
			// Get graphics from paint event
			Graphics g = pevent.Graphics;

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			// Calculate correct text Layout.
			SizeF stringSize = g.MeasureString(Text, this.Font);

			// Need some calculations.
			int width = (int)stringSize.Width;
			int height = (int)stringSize.Height;

			if (height < 15)
			{
				// The line height is raised to 17 so the 15-pixel circle plus its outline fits.
				height = 15 + 2;
			}

			int Oleft = 2;
			// Centres the text vertically within the possibly raised line height.
			int Otop = (height / 2) - (int)(stringSize.Height / 2.0F);

			int radio_btn_left = 0;
			// Centres the 15-pixel circle: half the line height minus its 7-pixel half size.
			int radio_btn_top = ((height / 2) - 7);

			colorStart = colorDarkGrayStart;
			colorEnd = colorDarkGrayEnd;
			colorText = colorTextEnabled;
			colorOutline = colorOutlineNormal;
			colorFocusedDash = Color.Black;
			colorChecked = Color.FromArgb(0, 176, 176);
			colorNotChecked = Color.FromArgb(182, 182, 182);
			checkColor = colorNotChecked;

			// A checked button reverses the gradient so it looks pressed in.
			if (Checked)
			{
				checkColor = colorChecked;
				colorStart = colorDarkGrayEnd;
				colorEnd = colorDarkGrayStart;
			}

			if (Focused)
			{
				colorOutline = colorOutlineFocus;
			}

			// Hover gives the same outline as focus. Either one is enough to show the teal border.
			if (hover)
			{
				colorOutline = colorOutlineFocus;
			}

			if (Enabled == false)
			{
				// Disabled lowers contrast on text, dot and gradient. The dot uses a stronger
				// factor of 0.4.
				colorText = ColorHelper.SetContrast(0.55F, colorTextEnabled);
				checkColor = ColorHelper.SetContrast(0.4F, checkColor);
				colorStart = ColorHelper.SetContrast(0.55F, colorStart);
				colorEnd = ColorHelper.SetContrast(0.55F, colorEnd);
			}

			// Clear cannot show the parent through a transparent colour, so a white fill stands in
			// for it.
			if (BackColor != Color.Transparent)
				g.Clear(BackColor);
			else
			{
				g.Clear(Color.White);
			}

			Rectangle rect = ClientRectangle;
			rect.Inflate(-5, -5);

			GraphicsPath path = new GraphicsPath();

			path.StartFigure();

			int radius = 7;

			Rectangle rect2 = new Rectangle(radio_btn_left, radio_btn_top, 15, 15);


			path.AddArc(0, 0, radius, radius, 180, 90);
			path.AddArc(rect2.Right - (radius + 1), rect2.Top, radius, radius, 270, 90);
			path.AddArc(rect2.Right - (radius + 1), rect2.Bottom - (radius + 1), radius, radius, 0, 90);
			path.AddArc(rect2.Left, rect2.Bottom - (radius + 1), radius, radius, 90, 90);

			// The text box starts right after the 15-pixel circle and is one pixel larger than the
			// measured string to avoid clipping.
			Rectangle innerRect = new Rectangle(0 + rect2.Location.X + rect2.Width, 0, (int)stringSize.Width + 1, (int)stringSize.Height + 1);
			GraphicsPath path1 = null;
			if (Focused)
			{
				path1 = new GraphicsPath();

				Point pLoc = innerRect.Location;

				Rectangle rectFocusDraw = new Rectangle(pLoc.X, innerRect.Location.Y, innerRect.Size.Width, innerRect.Size.Height);
				rectFocusDraw.Inflate(-2, -2);

				path1.AddArc(rectFocusDraw.Left, rectFocusDraw.Top, radius, radius, 180, 90);
				path1.AddArc(rectFocusDraw.Right - (radius + 1), rectFocusDraw.Top, radius, radius, 270, 90);
				path1.AddArc(rectFocusDraw.Right - (radius + 1), rectFocusDraw.Bottom - (radius + 1), radius, radius, 0, 90);
				path1.AddArc(rectFocusDraw.Left, rectFocusDraw.Bottom - (radius + 1), radius, radius, 90, 90);

				path1.CloseFigure();
			}

			path.CloseFigure();

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			// The gradient spans the whole client area, so the small circle shows only the top
			// part of it.
			using (LinearGradientBrush gradient1 = new LinearGradientBrush(this.ClientRectangle, colorStart, colorEnd, 90.0F))
			{
				g.FillEllipse(gradient1, rect2);
			}
			
			using (Pen outlinePen = new Pen(colorOutline, 1))
			{
				g.DrawEllipse(outlinePen, rect2);
			}
		
			using (var stringBrush = new SolidBrush(colorText))
			{
				var stringFormat = new StringFormat();
				stringFormat.Alignment = StringAlignment.Near;
				stringFormat.LineAlignment = StringAlignment.Center;

				// The text is shifted 2 pixels right of the circle and down by the vertical
				// centring offset.
				innerRect.Offset(Oleft, Otop);
				g.DrawString(Text, this.Font, stringBrush, innerRect, stringFormat);
				stringFormat.Dispose();
			}
			path.Dispose();
			if (path1 != null)
				path1.Dispose();

			if (Checked)
			{
				using (var checkBrush = new SolidBrush(checkColor))
				{
					// A 4-pixel inset turns the 15-pixel circle into a 7-pixel dot centred inside
					// it.
					rect2.Inflate(-4, -4);
					g.FillEllipse(checkBrush, rect2);
				}
			}
		} // OnPaint

		/// <summary>
		/// Raises the <see cref="Control.OnKeyDown"/> event.
		/// </summary>
		/// <param name="kevent">A <see cref="System.Windows.Forms.KeyEventArgs"/> that contains the event data.</param>
		protected override void OnKeyDown(KeyEventArgs kevent)
		{

			// Only Space sets the pressed state, matching the key that toggles a radio button.
			if (kevent.KeyCode == Keys.Space)
			{
				this.pressed = true;
				Invalidate();
			}

			base.OnKeyDown(kevent);
		}
		/// <summary>
		/// Raises the <see cref="Control.OnKeyUp"/> event.
		/// </summary>
		/// <param name="kevent">A <see cref="System.Windows.Forms.KeyEventArgs"/> that contains the event data.</param>
		protected override void OnKeyUp(KeyEventArgs kevent)
		{

			// Any key release clears a pending Space press, and a repaint happens only when the
			// state actually changes.
			if (this.pressed)
			{
				this.pressed = false;

				Invalidate();
			}

			base.OnKeyUp(kevent);
		}

	}
	#endregion
}
