using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AlraVio
{
	public class WelrevexToggleButton : CheckBox
	{
		#region Member fields

		bool hover = false;
		bool pressed = false;
		bool spacePressed = false;
        #endregion

        #region Constructor

        /// <summary>
        /// UserPaint makes OnPaint responsible for the whole surface, so everything visible must be
        /// drawn there.
        /// </summary>
        public WelrevexToggleButton()
		{
			//---------------------------------------
			//Paint the control ourselves
			//---------------------------------------
			this.SetStyle	(ControlStyles.UserPaint, 
							true);

			//---------------------------------------
			//Turn of Auto Size
			//---------------------------------------
			this.AutoSize=false;
		}

		#endregion

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
		}

		protected override void OnClick(System.EventArgs e)
		{
			base.OnClick(e);
		}
		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			pressed = false;
			base.OnMouseUp(mevent);
		}
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs mevent)
		{
			pressed = true;
			base.OnMouseDown(mevent);
		}
		protected override void OnMouseEnter(System.EventArgs e)
		{
			hover = true;
			base.OnMouseEnter(e);
		}
		protected override void OnMouseLeave(System.EventArgs e)
		{
			hover = false;
			base.OnMouseLeave(e);
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			Color backEnd = Color.FromArgb(237,237,237);
			Color backStart = Color.FromArgb(202,202,202);

			Color disabledBackEnd = Color.FromArgb(240,240,240);
			Color disabledBackStart = Color.FromArgb(246,246,246);

			// Down
			Color downBackEnd = Color.FromArgb(152,243,236);
			Color downBackStart = Color.FromArgb(21,182,178);
			
			Color hotBackEnd = Color.FromArgb(216,243,241);
			Color hotBackStart = Color.FromArgb(160,224,220);
			
			Color borderOuter = Color.FromArgb(206,206,206);
			
			//Border color for Checked and hot
			Color hotBorder = Color.FromArgb(29,211,210);
			
			Color foreColor = Color.Black;

			// non-enabled text color
			Color disabledForeColor = Color.Gray;
			
			//start with default colors
			Color startColor = backStart;
			Color endColor = backEnd;
			Color outerBorderColor = borderOuter;
			Color foeColor = foreColor;

			//Color of border around button
			Color backBorder = Color.Black;

			Color innerBorderColor = Color.FromArgb(0,176,176);

			Color checkBorderColor = Color.FromArgb(182, 182, 182);
			Color textBorderColor = Color.FromArgb(158, 158, 158);


			//-----------------------------
			//Modify Colors based on state
			//-----------------------------
			if(Checked)
			{

				startColor = downBackStart;
				endColor = downBackEnd;
				outerBorderColor = Color.FromArgb(65,157,154);
				
			}
			// Focus and hover recolour only the knob outline, never the track.
			if (this.Focused)
			{
				textBorderColor = Color.FromArgb(65, 157, 154);
			}

			if(hover)
			{
				textBorderColor = Color.FromArgb(65, 157, 154);
			}

			// This runs after the checked, focus and hover changes, so a disabled control always
			// gets the grey fill and text even when checked.
			if(!Enabled)
			{
				foeColor = disabledForeColor;
				startColor = disabledBackStart;
				endColor = disabledBackEnd;
			}

			Graphics g = pevent.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			Color backColor = Color.White;
			if(Parent != null)
			{
				backColor = Color.FromArgb(255,Parent.BackColor.R,Parent.BackColor.G,Parent.BackColor.B);
			}
			// The surface is cleared to the parent's colour first because the base CheckBox
			// painting is not called.
			g.Clear(backColor);
			System.Drawing.Drawing2D.GraphicsPath gp=new System.Drawing.Drawing2D.GraphicsPath();
			//border gradient
			gp.StartFigure();
			// arc and radius
			int arc=13;
			// The knob is a 15 by 15 circle that starts over the left half of the 30 pixel track.
			Rectangle rarc = new Rectangle(0, 0, 15, 15);
			Rectangle r = new Rectangle(0, 0, 30, 15);
			// Two 13 pixel half-circles, one facing left at x 0 and one facing right at x 15,
			// close into a pill about 28 wide and 13 high.
			gp.AddArc(0, 1, arc, arc, 90f, 180f);
			gp.AddArc(15, 1, arc, arc, 270f, 180f);

            // The caption area begins at x 28, just right of the track, and keeps the full client
            // size.
            Rectangle textRect = new Rectangle(28, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
			GraphicsPath gf=null;

            // Border 
            Rectangle borderRect;
			
			if(this.Focused)
			{
				gf = new System.Drawing.Drawing2D.GraphicsPath();
				borderRect = new Rectangle(textRect.Location,textRect.Size);
				borderRect.Inflate(-2,-2);
				gf.AddArc(borderRect.Left,borderRect.Top,arc,arc,180,90);
				gf.AddArc(borderRect.Right-(arc+1),borderRect.Top,arc,arc,270,90);
				gf.AddArc(borderRect.Right-(arc+1),borderRect.Bottom-(arc+1),arc,arc,0,90);
				gf.AddArc(borderRect.Left,borderRect.Bottom-(arc+1),arc,arc,90,90);
				gf.CloseFigure();
			}
			
			gp.CloseFigure();
			g.SmoothingMode=SmoothingMode.AntiAlias;
			// The gradient spans the client rectangle top to bottom at 90 degrees, so the track
			// takes only the upper slice of it.
			using(LinearGradientBrush backBrush=
					  new LinearGradientBrush(ClientRectangle,startColor,endColor,90f))
			{
				g.FillPath(backBrush,gp);
			}
			using(Pen borderPen = new Pen(outerBorderColor,1f))
			{
				g.DrawPath(borderPen, gp);
			}
			using(SolidBrush textBrush = new SolidBrush(foeColor))
			{
				StringFormat sf;
				sf=new StringFormat();
				sf.Alignment=StringAlignment.Near;
				sf.LineAlignment=StringAlignment.Center;
				
				// not enough room for a border on text rect
				textRect.Offset(4,0);
				g.DrawString(Text, Font, textBrush, textRect, sf); 
				sf.Dispose();
			}
			gp.Dispose();
			if(gf != null)
				gf.Dispose();

			Color checkFill = Color.White;

			// Check CheckState
			if(Checked)
			{
				// Moving the knob by 15 puts it over the right half of the track, at x 15 to 30,
				// when checked.
				rarc.Offset(15, 0);
			}

			using(LinearGradientBrush checkBackground = new LinearGradientBrush(ClientRectangle, Color.White, Color.LightGray, 90f))
			{
				g.FillEllipse(checkBackground, rarc);
			}

			using(Pen borderPen = new Pen(textBorderColor,1f))
			{
				// Border
				g.DrawEllipse(borderPen, rarc);
			}
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// WelrevexToggleButton
			// 
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ResumeLayout(false);

		}

		protected override void OnKeyDown(KeyEventArgs kevent) 
		{
			if(kevent.KeyCode == Keys.Space)
			{
				pressed = true;
				
				Invalidate();
			}
			
			base.OnKeyDown(kevent);
		}

		protected override void OnKeyUp(KeyEventArgs kevent) 
		{
			if(pressed)
			{
				pressed = false;
				Invalidate();
			}
			
			base.OnKeyUp(kevent);
		}

		/// <summary>
		/// Force the control to refresh it's size
		/// when auto size is changed
		/// </summary>
		private void ResizeForAutoSize() 
		{
			if (AutoSize) 
			{
				// The current size is passed with the Size flag so the SetBoundsCore override
				// swaps in the measured size.
				SetBoundsCore(Left, Top, Width, Height, BoundsSpecified.Size);
			}
		}

		/// <summary>
		/// get the auto size based on the text and toggle needs
		/// </summary>
		private Size GetAutoSize() 
		{
			// Reading Handle creates the window handle if it does not exist yet.
			Graphics g = Graphics.FromHwnd(this.Handle);
			SizeF sizef = g.MeasureString(this.Text,this.Font);
			g.Dispose();
			//Size the control based on text space plus room for the toggle
			Size newSize = new Size((int)(sizef.Width + 32), (int)(sizef.Height + 5));
			return newSize;
		}

		/// <summary>
		/// Overrides the GetPreferredSize function to return the size
		/// needed for the text and the toggle
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize) 
		{
			//Figure our what the text size is
			return GetAutoSize();
		}

		/// <summary>
		/// Overrides the SetBoundsCore function to support auto size during
		/// resizes when AutoSize is true
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) 
		{
			//Check to see if we are in AutoSize mode
			if (AutoSize && (specified & BoundsSpecified.Size) != 0) 
			{
				//Figure out what the size has to be
				Size newSize = GetAutoSize();
				
				//Set the text with and height so we are reset
				width = newSize.Width;
				// Any requested width and height are ignored while AutoSize is on, and the
				// measured size is used instead.
				height = newSize.Height;
			}
			
			//Resize normally
			base.SetBoundsCore(x, y, width, height, specified);

		}

	}
}
