/*
 * A button that draws itself: the mouse and key overrides keep hover and pressed flags, and
 * OnPaint picks gradient and outline colours from those flags, Focused and Enabled on every paint.
 * OnPaint clears the client area to the parent's colour, then fills and outlines a rounded
 * rectangle covering the whole control. It draws the text centred with each '&' removed. When an
 * '&' is followed by a letter, that letter's bounds are measured with MeasureCharacterRanges and a
 * line is drawn under it. Pressing Space shows the pressed colours, and the next key release
 * raises Click through OnClick.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace AlraVio {
    [ToolboxBitmap(typeof(Button))]
	public class WelrevexButton : Button {
        /// <summary>
        /// Set on mouse enter and cleared on leave; it gives the hover gradient.
        /// </summary>
        private bool hover = false;
        /// <summary>
        /// Set by mouse down or the Space key and cleared by mouse up or key up; it gives the
        /// pressed gradient.
        /// </summary>
        private bool pressed = false;
        private Font fontUnderline;
        public WelrevexButton()
            : base() {
            // UserPaint hands all drawing to OnPaint.
            SetStyle(ControlStyles.UserPaint, true);
            KeyUp += new KeyEventHandler(MaximButton_KeyUp);
        }

        private void MaximButton_KeyUp(object sender, KeyEventArgs e) {
        }

        public override Font Font {
            get {
                return base.Font;
            }
            set {
                base.Font = value;
            }
        }

        protected override void OnClick(EventArgs e) {
            base.OnClick(e);
        }
        /// <summary>
        /// Clearing pressed before base handling means the next paint drops the pressed gradient.
        /// </summary>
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
		/// Colours are chosen from state first; then background, shape, text and underline are
		/// drawn in that order, each later step painting over the earlier ones.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pevent) {
            Color colorStart = System.Drawing.Color.FromArgb(237, 237, 237);
            Color colorEnd = Color.FromArgb(202, 202, 202);
            Color colorDarkGrayDisabledStart = System.Drawing.Color.FromArgb(240, 240, 240);
            Color colorDarkGrayDisabledEnd = Color.FromArgb(246, 246, 246);
            Color colorPressedStart = System.Drawing.Color.FromArgb(152, 243, 236);
            Color colorPressedEnd = System.Drawing.Color.FromArgb(29, 211, 210);
            Color colorHoverStart = System.Drawing.Color.FromArgb(216, 243, 241);
            Color colorHoverEnd = System.Drawing.Color.FromArgb(160, 224, 220);
            Color colorOutlineNormal = System.Drawing.Color.FromArgb(206, 206, 206);
            Color colorOutlineFocus = System.Drawing.Color.FromArgb(29, 211, 210);
            Color colorTextEnabled = System.Drawing.Color.Black;
            Color colorTextDisabled = System.Drawing.Color.Gray;


            // Later checks override earlier ones, so disabled beats pressed, which beats hover: a
            // hovered and pressed button shows the pressed gradient. Focus changes only the
            // outline.
            Color startCurrent = colorStart;
            Color endCurrent = colorEnd;
            Color textCurrent = colorTextEnabled;
            Color outlineCurrent = colorOutlineNormal;

            Color blackColor = Color.Black;



            if (Focused) {
                outlineCurrent = colorOutlineFocus;
            }
            if (hover) {
                startCurrent = colorHoverStart;
                endCurrent = colorHoverEnd;
            }
            if (pressed) {
                startCurrent = colorPressedStart;
                endCurrent = colorPressedEnd;
            }
            if (!Enabled) {
                textCurrent = colorTextDisabled;
                startCurrent = colorDarkGrayDisabledStart;
                endCurrent = colorDarkGrayDisabledEnd;
            }



            Graphics g = pevent.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
			Color color = Color.White;
			if(this.Parent != null) {
				// The parent's colour is rebuilt with alpha 255, so even a transparent parent
				// colour clears to an opaque colour; with no parent the background is white.
				color = Color.FromArgb(255, this.Parent.BackColor.R, this.Parent.BackColor.G, this.Parent.BackColor.B);
			}
			// The whole client area is cleared to the parent's colour before the rounded shape is
			// drawn, so the corners outside the arcs show the parent.
			g.Clear(color);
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




            // A rounded rectangle over the full client area with 10-pixel corners. The right and
            // bottom arcs sit cornerSize + 1 in from the edge, so on a 75-pixel-wide button the
            // top-right arc spans x 64 to 74 and the outline stays inside the control.
            int cornerSize = 10;
            p.AddArc(0, 0, cornerSize, cornerSize, 180, 90);
            p.AddArc(ClientRectangle.Right - (cornerSize + 1), ClientRectangle.Top, cornerSize, cornerSize, 270, 90);
            p.AddArc(ClientRectangle.Right - (cornerSize + 1), ClientRectangle.Bottom - (cornerSize + 1), cornerSize, cornerSize, 0, 90);
            p.AddArc(ClientRectangle.Left, ClientRectangle.Bottom - (cornerSize + 1), cornerSize, cornerSize, 90, 90);

            GraphicsPath dash = null;
			if(Focused) {
				dash = new GraphicsPath();
				Rectangle rect = this.ClientRectangle;
				rect.Inflate(-2, -2);
                dash.AddArc(rect.Left, rect.Top, cornerSize, cornerSize, 180, 90);
                dash.AddArc(rect.Right - (cornerSize + 1), rect.Top, cornerSize, cornerSize, 270, 90);
                dash.AddArc(rect.Right - (cornerSize + 1), rect.Bottom - (cornerSize + 1), cornerSize, cornerSize, 0, 90);
                dash.AddArc(rect.Left, rect.Bottom - (cornerSize + 1), cornerSize, cornerSize, 90, 90);
				dash.CloseFigure(); 
			}
			p.CloseFigure();
            g.SmoothingMode = SmoothingMode.AntiAlias;
			// A vertical gradient, top to bottom, over the whole client area.
			using(LinearGradientBrush b = new LinearGradientBrush(this.ClientRectangle, startCurrent, endCurrent, 90))
				g.FillPath(b, p);
			using(Pen pen = new Pen(outlineCurrent, 1f))
				g.DrawPath(pen, p);
			p.Dispose();
			if(dash != null)
				dash.Dispose();
	


			Color forecolor = this.ForeColor;
			// Text is drawn black, or gray when disabled; ForeColor is used only by the underline
			// pen below.
			if(!this.Enabled)
				blackColor = Color.Gray;
			using(SolidBrush brush = new SolidBrush(blackColor)) {
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				List<StringChunks> strChunksList = new List<StringChunks>();
				StringChunks strChunks = new StringChunks();
				StringBuilder sb = new StringBuilder();
				int keyIndex = -1;
				int index = -1;
				// Every '&' is dropped from the drawn text and keyIndex keeps the position in the
				// drawn text that follows the last one. For "&Save", sb is "Save" and keyIndex is
				// 0, so 'S' is the letter underlined; a trailing '&' underlines nothing.
				foreach(char ch in Text) {
					index++;
					if(ch == '&') {
						keyIndex = sb.Length;
						if(strChunks.sb.Length != 0) {
							strChunksList.Add(strChunks);
							strChunks = null;
						}
					} else {
						sb.Append(ch);
					}
				}
				if(strChunks != null && strChunks.sb.Length != 0)
					strChunksList.Add(strChunks);

				// Centres the stripped text: on a 100×30 button with text measuring 40×14, it is
				// drawn at (30, 8).
				SizeF strSize = g.MeasureString(sb.ToString(), this.Font);
				float x = (this.ClientRectangle.Width / 2f) - (strSize.Width / 2);
				float y = (this.ClientRectangle.Height / 2f) - (strSize.Height / 2);
				// With no key letter, the text is drawn once and no ranges are measured.
				if(keyIndex == -1 || keyIndex == sb.Length)
					g.DrawString(sb.ToString(), this.Font, brush, x, y);
				else {
					Color c = Color.Red;
					Color c2 = Color.Blue;
					Color c3 = Color.Green; 
					Color c4 = Color.Yellow;
					Color c13 = Color.Black;
					// Splits the text into the parts before, at and after the underlined letter,
					// and rangeIndex picks the part holding that letter. For Save with keyIndex 0
					// the ranges are (0,1) and (1,3), index 0; keyIndex 3 gives (0,3) and (3,1),
					// index 1. For Open with keyIndex 1 they are (0,1), (1,1) and (2,2), index 1.
					List<CharacterRange> ranges = new List<CharacterRange>();
					int rangeIndex = -1;
					if(keyIndex == 0) {
						rangeIndex = 0;
						ranges.Add(new CharacterRange(0, 1));
						ranges.Add(new CharacterRange(keyIndex + 1, sb.ToString().Length - keyIndex - 1));
					}
					else if(keyIndex == sb.ToString().Length -  1) {
						rangeIndex = 1;
						ranges.Add(new CharacterRange(0, sb.ToString().Length - 1));
						ranges.Add(new CharacterRange(sb.ToString().Length - 1, 1));
					}
					else {
						rangeIndex = 1;
						ranges.Add(new CharacterRange(0, keyIndex));
						ranges.Add(new CharacterRange(keyIndex, 1));
						ranges.Add(new CharacterRange(keyIndex + 1, sb.ToString().Length - keyIndex - 1));
					}

					// NoClip keeps the measured regions from being clipped. The bounds come back
					// relative to the client area's top-left corner, which is why the underline
					// adds x and y to them.
					StringFormat strFormat = new StringFormat();
					strFormat.FormatFlags = StringFormatFlags.NoClip;
					strFormat.SetMeasurableCharacterRanges(ranges.ToArray());
					Region[] regionsOfStr = g.MeasureCharacterRanges(sb.ToString(), this.Font,
						this.ClientRectangle, strFormat);

					// The whole string is drawn in one call, and the underline is added on top
					// afterwards.
					g.DrawString(sb.ToString(), this.Font, brush, x, y);

					// The underline uses ForeColor, or gray when disabled.
					Color c6 = this.ForeColor;
					if(!this.Enabled)
						c6 = Color.Gray;
					using(Pen pen = new Pen(c6)) {
						// The underline sits one twelfth of the letter's box height above the
						// box's bottom, shifted by the text origin; a box 18 pixels tall raises it
						// by 1.5 pixels.
						RectangleF bounds = regionsOfStr[rangeIndex].GetBounds(g);
						float maxHeight = bounds.Height / 12.0f;

						g.DrawLine(pen, bounds.Left + x, bounds.Bottom + y - maxHeight,
							bounds.Right + x, bounds.Bottom + y - maxHeight);
					}
				}
			}
		}

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // WelrevexButton
            // 
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Space sets pressed and repaints, so the pressed gradient shows while the key is held.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs kevent) {
            if (kevent.KeyCode == Keys.Space) {
                pressed = true;
                Invalidate();
            }
            base.OnKeyDown(kevent);
        }

        /// <summary>
        /// Releasing any key while pressed clears the flag and raises Click once through OnClick
        /// before base handling runs. A key release while pressed is false does nothing here.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs kevent) {
            if (pressed) {
                pressed = false;
                OnClick(new EventArgs());
                Invalidate();
            }
            base.OnKeyUp(kevent);
        }

        class StringChunks {
            public bool underline;
            public Rectangle specs;
            public StringBuilder sb = new StringBuilder();
        }
    }
}
