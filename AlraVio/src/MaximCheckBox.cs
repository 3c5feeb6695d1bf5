/*
 * A check box that draws itself: the mouse and key overrides keep hover and pressed flags, and
 * OnPaint rebuilds every colour from Checked, Focused, hover and Enabled on each paint. OnPaint
 * measures the text and places a 15-pixel rounded box from that measurement. It fills the box with
 * a vertical gradient, outlines it, draws the text beside it and, when checked, adds a two-stroke
 * tick. With CheckAlign set to MiddleRight the box and tick move to the right edge and the text
 * moves left.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace AlraVio {
    [ToolboxBitmap(typeof(CheckBox))]
	public class MaximCheckBox:CheckBox {
        /// <summary>
        /// Set on mouse enter and cleared on leave; OnPaint reads it to switch the outline to the
        /// focus colour.
        /// </summary>
        private bool hover = false;
        /// <summary>
        /// Set by a mouse press or the Space key, and cleared by mouse up or by any key up.
        /// </summary>
        private bool pressed = false;
        /// <summary>
        /// Overwritten from the measured text at the start of every paint, before they are read.
        /// </summary>
        private int controlWidth = 200;
        private int controlHeight = 25;
        private int last_width = 0;
        private int last_height = 0;

        /// <summary>
        /// Fixed palette; OnPaint copies from it into the working colours below.
        /// </summary>
        Color colorDarkGrayStart = System.Drawing.Color.FromArgb(237, 237, 237);
        Color colorDarkGrayEnd = System.Drawing.Color.FromArgb(202, 202, 202);
        Color colorDarkGrayDisabledStart = Color.FromArgb(240, 240, 240);
        Color colorDarkGrayDisabledEnd = System.Drawing.Color.FromArgb(246, 246, 246);
        Color colorPressedStart = System.Drawing.Color.FromArgb(152, 243, 236);
        Color colorPressedEnd = System.Drawing.Color.FromArgb(29, 211, 210);
        Color colorHoverStart = System.Drawing.Color.FromArgb(216, 243, 241);
        Color colorHoverEnd = System.Drawing.Color.FromArgb(160, 224, 220);
        Color colorOutlineNormal = System.Drawing.Color.FromArgb(206, 206, 206);
        Color colorOutlineFocus = System.Drawing.Color.FromArgb(29, 211, 210);
        Color colorTextEnabled = System.Drawing.Color.Black;
        Color colorTextDisabled = System.Drawing.Color.Gray;

        /// <summary>
        /// Working colours, reset to defaults at the start of each OnPaint and then overridden by
        /// the control's state, so nothing carries over between paints.
        /// </summary>
        Color colorStart;
        Color colorEnd;
        Color colorText;
        Color colorOutline;
        Color colorFocusedDash;
        Color colorChecked;
        Color colorNotChecked;
        Color checkColor;

		/// <summary>
		/// UserPaint makes the control draw itself through OnPaint instead of leaving the drawing
		/// to the system.
		/// </summary>
		public MaximCheckBox():base() {
			SetStyle(ControlStyles.UserPaint, true);
		}

 

        protected override void OnMouseUp(MouseEventArgs mevent) {
            pressed = false;
            base.OnMouseUp(mevent);
        }

        protected override void OnMouseDown(MouseEventArgs mevent) {
            pressed = true;
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseEnter(EventArgs e) {
            hover = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e) {
            hover = false;
            base.OnMouseLeave(e);
        }

        private Point RotatePoint(Point pt, Point mid, double degrees) {
            Point newP = Point.Empty;
            // Rotation center as mid:
            newP.X = (int)((pt.X - mid.X) * Math.Cos(Math.PI * 2.0 / 360 * degrees))
                        - (int)((pt.Y - mid.Y) * Math.Sin(Math.PI * 2 / 360 * degrees));
            newP.Y = (int)((pt.Y - mid.Y)
                         * Math.Cos(Math.PI * 2.0 / 360 * degrees))
                        + (int)((pt.X - mid.X)
                         * Math.Sin(Math.PI * 2 / 360 * degrees));
            // Turn back to original reference:
            newP.X += mid.X;
            newP.Y += mid.Y;
            return newP;
        }

        private Point TranslatePoint(Point pt, Point mid, double degrees) {
            Point newP = Point.Empty;
            // Rotation center as mid:
            newP.X = (int)((pt.X - mid.X) * Math.Cos(Math.PI * 2.0 / 360 * degrees))
                        - (int)((pt.Y - mid.Y) * Math.Sin(Math.PI * 2 / 360 * degrees));
            newP.Y = (int)((pt.Y - mid.Y)
                         * Math.Cos(Math.PI * 2.0 / 360 * degrees))
                        + (int)((pt.X - mid.X)
                         * Math.Sin(Math.PI * 2 / 360 * degrees));
            // Turn back to original reference:
            newP.X += mid.X;
            newP.Y += mid.Y;
            return newP;
        }

        private Matrix BuildMatrix(float degrees, float x, float y) {
            Matrix matrix = new Matrix();
            Matrix tmpMatrix = new Matrix();
            tmpMatrix.Translate(x, y);
            matrix.Rotate(degrees);
            matrix.Multiply(tmpMatrix);
            tmpMatrix.Dispose();
            return matrix;
        }

		/// <summary>
		/// Colours are chosen first, then the background, box, text and tick are drawn in that
		/// order, each later step painting over the earlier ones.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pevent) {
			Graphics g = pevent.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			// Width is the text width plus 17 for the box and gap, and height is the text height,
			// raised to 17 when under 15. Text measuring 40×13 gives 57 and 17, while a height of
			// 15 or 16 stays as it is.
			SizeF sz = g.MeasureString(Text, Font);
			controlWidth = (int)sz.Width + 17;
			controlHeight = (int)sz.Height;
			if(controlHeight < 15)
				controlHeight = 17;

			int widthCheck = 2;
			// Top of the text within controlHeight. It is 0 when the text set the height; with
			// 13-pixel text bumped to 17 it is 8 - 6 = 2.
			int heightText = (controlHeight / 2) - ((int)sz.Height / 2);
			// Top of the 15-pixel box, so the box sits near the vertical middle: a height of 17
			// gives 1 and 25 gives 5.
			int heightCheck = (controlHeight / 2) - 7;

			// Defaults come first and the checks below override them in order. The Enabled check
			// runs last, so the disabled gradient and text win over the checked gradient, while
			// the tick keeps its checked colour.
			colorStart = colorDarkGrayStart;colorEnd = colorDarkGrayEnd;colorText = ForeColor;
			colorOutline = colorOutlineNormal;colorFocusedDash = Color.Black;
			colorChecked = Color.FromArgb(0, 176, 176);colorNotChecked = Color.FromArgb(182, 182, 182);checkColor = colorNotChecked;
			// Checked swaps the gradient ends, so the box shades from dark to light instead of
			// light to dark.
			if(Checked) {
				checkColor = colorChecked;
				colorStart = colorDarkGrayEnd;colorEnd = colorDarkGrayStart;
			}
			// Focus and hover each give the focus outline; neither changes the fill.
			if(Focused) {
				colorOutline = colorOutlineFocus;
			}
			if(hover)
				colorOutline = colorOutlineFocus;
			if(!Enabled) {
				colorText = colorTextDisabled;
				colorStart = colorDarkGrayDisabledStart;colorEnd = colorDarkGrayDisabledEnd;
			}
			// A transparent BackColor is painted as solid white.
			if(BackColor != Color.Transparent)
				g.Clear(BackColor);
			else
				g.Clear(Color.White);
            
			Rectangle buttonSpecs = this.ClientRectangle;
			buttonSpecs.Inflate(-5, -5);
            GraphicsPath p = new GraphicsPath();
            p.StartFigure();


            Matrix matrix15 = BuildMatrix(15, 0, 0);
            Matrix matrix90 = BuildMatrix(90, 0, 0);
            Matrix matrixTranslate = BuildMatrix(0, 5, 5);
            Point mid = new Point(0, 0);
            Point pt = new Point(-5, 0);
            PointF[] arrPoints = new PointF[6];  //declare 6 points
            PointF[] newPts;

            PointF[] pointArray = { pt };
            for (int i = 0; i < arrPoints.Length; i++) {
                matrix15.TransformPoints(pointArray); // rotate the point
                arrPoints[i] = new PointF(pointArray[0].X, pointArray[0].Y);// put it in the array

            }

            // making 4 lines
            PointF[] line1 = new List<PointF>(arrPoints).ToArray();
            Matrix matrix0Top = BuildMatrix(0, buttonSpecs.Left, buttonSpecs.Top);
            matrix0Top.TransformPoints(line1);

            PointF[] line2 = new List<PointF>(arrPoints).ToArray();
            Matrix matrix90Right = BuildMatrix(90, buttonSpecs.Right, buttonSpecs.Top);
            matrix90Right.TransformPoints(line2);

            PointF[] line3 = new List<PointF>(arrPoints).ToArray();
            Matrix matrix180Bottom = BuildMatrix(180, buttonSpecs.Right, buttonSpecs.Bottom);
            matrix180Bottom.TransformPoints(line3);

            PointF[] line4 = new List<PointF>(arrPoints).ToArray();
            Matrix matrix270Left = BuildMatrix(270, buttonSpecs.Left, buttonSpecs.Bottom);
            matrix270Left.TransformPoints(line4);

            // unify the 4 lines together in the List
            List<PointF> list = new List<PointF>();
            list.AddRange(line1);
            list.AddRange(line2);
            list.AddRange(line3);
            list.AddRange(line4);
            newPts = list.ToArray();
            foreach (Matrix used in new[] { matrix15, matrix90, matrixTranslate, matrix0Top, matrix90Right, matrix180Bottom, matrix270Left })
                used.Dispose();




            // Four 5-pixel corner arcs on a 15×15 square at (0, heightCheck); AddArc joins each
            // arc to the previous one with a straight edge, and CloseFigure adds the last edge.
            // The right and bottom arcs start cornerSize + 1 inside the edge, so the top-right arc
            // spans x 9 to 14.
            int cornerSize = 5;
            Rectangle rect = new Rectangle(0, heightCheck, 15, 15);
            p.AddArc(rect.Left, rect.Top, cornerSize, cornerSize, 180, 90);
            p.AddArc(rect.Right - (cornerSize + 1), rect.Top, cornerSize, cornerSize, 270, 90);
            p.AddArc(rect.Right - (cornerSize + 1), rect.Bottom - (cornerSize + 1), cornerSize, cornerSize, 0, 90);
            p.AddArc(rect.Left, rect.Bottom - (cornerSize + 1), cornerSize, cornerSize, 90, 90);

				Rectangle rectText = new Rectangle(15, 0, ClientRectangle.Width - 16,
					ClientRectangle.Height);
                GraphicsPath dash = null;

                if(Focused) {
                    dash = new GraphicsPath();
                    rect = new Rectangle(rectText.Location, rectText.Size);
                    rect.Inflate(-2, -2);
                    dash.AddArc(rect.Left, rect.Top, cornerSize, cornerSize, 180, 90);
                    dash.AddArc(rect.Right - (cornerSize + 1), rect.Top, cornerSize, cornerSize, 270, 90);
                    dash.AddArc(rect.Right - (cornerSize + 1), rect.Bottom - (cornerSize + 1), cornerSize, cornerSize, 0, 90);
                    dash.AddArc(rect.Left, rect.Bottom - (cornerSize + 1), cornerSize, cornerSize, 90, 90);
                    dash.CloseFigure();
            }

			// With the box on the right, widthHack moves the box and tick to x = Width - 15.
			// checkHack moves the text left by 16, its usual start, so the text begins at 0. A
			// 120-pixel control puts the box at x 105.
			int checkHack = 0;
			int widthHack = 0;
			if(CheckAlign == ContentAlignment.MiddleRight) {
				checkHack = -(widthCheck + 14);
				widthHack = ClientRectangle.Width - 15;
			}
            p.CloseFigure();
            g.SmoothingMode = SmoothingMode.AntiAlias;
			// The gradient spans the whole client area at 90 degrees, top to bottom, so the small
			// box shows only the band of colour at its own height.
			using(LinearGradientBrush b = new LinearGradientBrush(
				this.ClientRectangle, colorStart, colorEnd, 90)) {
				// The shift is for the right-aligned layout; resetting afterwards keeps it from
				// applying to the next drawing step.
				g.TranslateTransform(widthHack, 0);
				g.FillPath(b, p);
                g.ResetTransform();
			}
			using(Pen pen = new Pen(colorOutline, 1f)) {
				g.TranslateTransform(widthHack, 0);
				g.DrawPath(pen, p);
                g.ResetTransform();
			}
			p.Dispose();
			if(dash != null)
				dash.Dispose();
			

			// The text rectangle starts at x 16, just past the box, and is the measured width plus
			// 5 wide; near alignment keeps the text left and the line is centred vertically.
			using(SolidBrush brush = new SolidBrush(colorText)) {
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Near;
				sf.LineAlignment = StringAlignment.Center;
				Rectangle r = new Rectangle(widthCheck + 14, heightText, (int)sz.Width + 5, (int)sz.Height);
				g.TranslateTransform(checkHack, 0);
				g.DrawString(Text, Font, brush, r, sf);
				g.ResetTransform();
				sf.Dispose();
			}
			if(Checked) {
				// A 2-pixel pen draws the tick from (2, 7) down to (6, 11) and up to (11, 3), all
				// inside the 15-pixel box, shifted by widthHack just like the box.
				using(Pen pen = new Pen(checkColor, 2f)) {
					g.TranslateTransform(widthHack, 0);
					// The tick follows the box down by heightCheck.
					g.DrawLine(pen, 2, 7 + heightCheck, 6, 11 + heightCheck);
					g.DrawLine(pen, 6, 11 + heightCheck, 11, 3 + heightCheck);
					g.ResetTransform();
				}
			}
		}

		/// <summary>
		/// Space sets pressed and repaints before base handling runs.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs kevent) {
			if(kevent.KeyCode == Keys.Space) {
				pressed = true;
				Invalidate();
			}
			base.OnKeyDown(kevent);
		}

		/// <summary>
		/// Any key released while pressed clears the flag and repaints, whichever key it is.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs kevent) {
			if(pressed) {
				pressed = false;
				Invalidate();
			}
			base.OnKeyUp(kevent);
		}
	}
}
