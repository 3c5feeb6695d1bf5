/*
 * A check box that paints itself. OnPaint clears the client area to the parent's background colour
 * and passes the text, font, client bounds, enabled state and checked state to DrawCheckBox.
 * DrawCheckBox draws an 11-pixel outlined box, the text to its right and, when checked, a
 * two-stroke tick. The mouse and Space key handlers keep a pressed flag, and the key handlers also
 * request a repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace AlraVio
{
    [ToolboxBitmap(typeof(CheckBox))]
    class MaximListCheckBox : CheckBox
    {
        /// <summary>
        /// Set on mouse-down and when Space goes down; cleared on mouse-up and on the next key
        /// release while set.
        /// </summary>
        private bool pressed = false;
        public MaximListCheckBox() : base()
        {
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
            base.OnMouseUp(mevent);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            pressed = true;
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics graphics = pevent.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;

            Color canvasColor = Color.White;
            if (Parent != null)
            {
                // The parent's colour, at full opacity; white without a parent.
                canvasColor = Color.FromArgb(255, Parent.BackColor.R, Parent.BackColor.G, Parent.BackColor.B);
            }

            graphics.Clear(canvasColor);

            DrawCheckBox(graphics, Text, Font, this.ClientRectangle, Enabled, Checked);
        }

        /// <summary>
        /// Draws from its parameters rather than the control's own properties, so a caller can
        /// paint any text and state onto any Graphics. The box is fixed at 11×11 at the top-left
        /// corner of bounds, whatever the bounds' size.
        /// </summary>
        internal void DrawCheckBox(Graphics graphics, string text, Font font, Rectangle bounds, bool isEnabled, bool isChecked)
        {
            Color colorFocus = Color.Black;
            Color colorDisabled = Color.Gray;
            Color colorCheck = Color.FromArgb(0, 176, 176);

            // Only the text colour depends on state: black when enabled, gray when disabled. The
            // box border stays light gray and the tick keeps one colour.
            Color colorNormal = colorFocus;
            if (!isEnabled)
                colorNormal = colorDisabled;
            

            var fontBoxRect = new Rectangle(bounds.X, bounds.Y, 11, 11);
            // The text area starts right after the box and, after the 4-pixel offset below, begins
            // at X+15. Its width is the bounds' width minus 16, so a 100-wide control gives the
            // text 84 pixels, ending at X+99.
            var textRect = new Rectangle(fontBoxRect.X + fontBoxRect.Width, fontBoxRect.Y, bounds.Width - 16, bounds.Height);

            using (Pen fontBorder = new Pen(Color.LightGray))
            {
                graphics.DrawRectangle(fontBorder, fontBoxRect);
            }
            using (SolidBrush textBrush = new SolidBrush(colorNormal))
            {
                var alignment = new StringFormat();
                alignment.Alignment = StringAlignment.Near;
                alignment.LineAlignment = StringAlignment.Near;
                textRect.Offset(4, 0);
                graphics.DrawString(text, font, textBrush, textRect, alignment);
                alignment.Dispose();
            }


            if (isChecked)
            {
                using (Pen fontCheck = new Pen(colorCheck, 2))
                {

                    // The tick is two 2-pixel strokes relative to the box's corner: down from
                    // (3,4) to (6,8), then up to (12,1).
                    graphics.DrawLine(fontCheck, fontBoxRect.X + 3, fontBoxRect.Y + 4, fontBoxRect.X + 6, fontBoxRect.Y + 8);
                    graphics.DrawLine(fontCheck, fontBoxRect.X + 6, fontBoxRect.Y + 8, fontBoxRect.X + 12, fontBoxRect.Y + 1);
                }
            }

        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CheckBox
            // 
            this.Font = new System.Drawing.Font("Arial", 7);
            this.ResumeLayout(false);

        }

        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            // Space marks the control pressed and repaints. OnKeyUp clears the flag when any key
            // is released.
            if (kevent.KeyCode == Keys.Space)
            {
                pressed = true;
                this.Invalidate();
            }
            base.OnKeyDown(kevent);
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
    }
}
