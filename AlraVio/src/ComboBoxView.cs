/*
 * Paints a combo box into the given Graphics and keeps the model's layout in step with the
 * control's current size. It chooses colours from the model's pressed, hover and dropped-down
 * flags and from the control's Enabled state. It then clears to the parent's colour and computes
 * the value area and the arrow-button area. Those rectangles are written back into the model and
 * into the line editor's ClientRectangle on every call, so they always match the last paint. Both
 * areas are filled and outlined as two paths, a triangle glyph is drawn, and the line editor
 * paints the text last, on top.
 */
using System;





using System.Drawing;
using System.Xml.XPath;

using System.Windows.Forms;
using System.Drawing.Drawing2D;

using AlraVio;

namespace AlraVio
{
    /// <summary>
    /// Keeps only the model, host control and line editor passed to the constructor; every colour
    /// and rectangle is recomputed inside Draw.
    /// </summary>
    class ComboBoxView
    {
        private AlraVio.ComboBoxModel model;
        private Control control;
        private HelperLineEditor lineEditor;
        public ComboBoxView(AlraVio.ComboBoxModel model, Control control, HelperLineEditor lineEditor)
        {
            this.model = model;
            this.control = control;
            this.lineEditor = lineEditor;
        }
        /// <summary>
        /// The rectangles must be computed before the paths, because the paths read them back from
        /// the model.
        /// </summary>
        public void Draw(System.Drawing.Graphics graphics)
        {
            Color FirstBackgroundColor = Color.FromArgb(253, 253, 253);
            Color SecondBackgroundColor = Color.FromArgb(218, 218, 218);

            Color FirstDisabledBackgroundColor = Color.FromArgb(240, 240, 240);
            Color SecondDisabledBackgroundColor = Color.FromArgb(246, 246, 246);

            Color FirstDownBackgroundColor = Color.FromArgb(152, 243, 236);

            Color FirstHoverBackgroundColor = Color.FromArgb(216, 243, 241);

            Color BorderStandardColor = Color.FromArgb(206, 206, 206);

            Color TextDisabledColor = Color.Gray;

            //declarations

            Color active_first_background_color = FirstBackgroundColor;

            Color active_second_background_color = SecondBackgroundColor;

            Color active_text_color = control.ForeColor;

            Color active_border_color = BorderStandardColor;

            Color down_background_color = Color.FromArgb(240, 240, 240);

            {
                {
                    // Pressed or dropped-down takes priority over hover; with neither flag set,
                    // the button keeps the light grey assigned above.
                    if (model.downArrowPressed == true || model.IsDroppedDown == true)
                    {
                        down_background_color = FirstDownBackgroundColor;
                    }
                    else if (model.downArrowHover == true)
                    {
                        down_background_color = FirstHoverBackgroundColor;
                    }
                }
            }
            // Disabled changes only the text and gradient colours; the arrow-button colour chosen
            // above is kept.
            if (control.Enabled == false)
            {
                active_text_color = TextDisabledColor;

                active_first_background_color = FirstDisabledBackgroundColor;
                active_second_background_color = SecondDisabledBackgroundColor;
            }
            //draw

            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Color col = Color.White;

            if (control.Parent != null)
            {
                // The parent's colour, at full opacity; white without a parent.
                col = Color.FromArgb(255, control.Parent.BackColor.R, control.Parent.BackColor.G, control.Parent.BackColor.B);
            }
            graphics.Clear(col);

            // Diameter in pixels of the corner arcs; round / 2 below is integer division, so it
            // gives 2.
            int round = 5; 

            // Two pixel rows at the bottom are left out: a 100×22 client gives rect 100×20,
            // valueRect 80×20, and downArrowRect from x=80 to x=100.
            Rectangle rect = new Rectangle(0, 0, control.ClientRectangle.Width, control.ClientRectangle.Height - 2);

            model.valueRect = new Rectangle(0, 0, control.ClientRectangle.Width - 20, control.ClientRectangle.Height - 2);
            model.downArrowRect = Rectangle.FromLTRB(rect.Right - 20, rect.Top, rect.Right, rect.Bottom);
            lineEditor.ClientRectangle = model.valueRect;
            GraphicsPath gp1 = new GraphicsPath();
            gp1.StartFigure();
            // The value outline starts with the rounded top-left corner and runs to the top-right
            // of the value area.
            gp1.AddArc(0, 0, round, round, 180, 90);
            gp1.AddLine(model.valueRect.Right, model.valueRect.Top, model.valueRect.Right, model.valueRect.Bottom);


            // When dropped down, the bottom-left corner stays square and the figure stays open;
            // DrawPath strokes it as left open, while FillPath fills it as if it were closed.
            if (model.IsDroppedDown == false)
            {
                gp1.AddArc(model.valueRect.Left, model.valueRect.Bottom - round, round, round, 90, 90);
                gp1.CloseFigure();
            }
            else
            {
                gp1.AddLine(model.valueRect.Left, model.valueRect.Bottom, model.valueRect.Left, model.valueRect.Top + round / 2);
            }
            GraphicsPath gp2 = new GraphicsPath();
            gp2.StartFigure();
            gp2.AddLine(model.downArrowRect.Left, model.downArrowRect.Bottom, model.downArrowRect.Left, model.valueRect.Top);
            // Starting the arc at Right - (round + 1) makes its right edge land at Right - 1,
            // inside the button rectangle, so the stroke is not clipped.
            gp2.AddArc(model.downArrowRect.Right - (round + 1), model.downArrowRect.Top, round, round, 270, 90);
            if (model.IsDroppedDown == false)
            {
                gp2.AddArc(model.downArrowRect.Right - (round + 1), model.downArrowRect.Bottom - round, round, round, 0, 90);
            }
            else
            {
                gp2.AddLine(model.downArrowRect.Right - 1, model.downArrowRect.Top + round, model.downArrowRect.Right - 1, model.downArrowRect.Bottom);
            }
            gp2.CloseFigure();
            // At 90 degrees the gradient runs from top to bottom across the whole client
            // rectangle, not just the value area.
            LinearGradientBrush brush1 = new System.Drawing.Drawing2D.LinearGradientBrush(control.ClientRectangle, active_first_background_color, active_second_background_color, 90);
            try
            {
                graphics.FillPath(brush1, gp1);
            }
            finally
            {
                if (brush1 != null) brush1.Dispose();
            }
            SolidBrush brush2 = new SolidBrush(down_background_color);
            try
            {
                graphics.FillPath(brush2, gp2);
            }
            finally
            {
                if (brush2 != null) brush2.Dispose();
            }
            Pen pen = new Pen(active_border_color, 1.0f);
            try
            {
                graphics.DrawPath(pen, gp1);
                graphics.DrawPath(pen, gp2);
            }
            finally
            {
                if (pen != null) pen.Dispose();
            }
            gp1.Dispose();
            gp2.Dispose();
            // Spans from the left edge to the arrow button's left edge, over the same rows as
            // rect.
            model.valueStringRect = Rectangle.FromLTRB(rect.Left, rect.Top, model.downArrowRect.Left, model.downArrowRect.Bottom);

            {//down arrow

                Rectangle rr = model.downArrowRect;

                // Moves the origin to the button's centre so the triangle points can be given
                // relative to it; ResetTransform below undoes this before the text is painted.
                graphics.TranslateTransform(rr.Left + (float)rr.Width / 2, rr.Top + (float)rr.Height / 2);

                GraphicsPath gp = new GraphicsPath();
                PointF[] pp = new PointF[3];
                // A downward-pointing triangle 6 px wide and 4.5 px tall, centred on the origin.
                pp[0] = new PointF(-3, -1.5F);
                pp[1] = new PointF(3, -1.5F);
                pp[2] = new PointF(0, 3.0F);

                gp.AddLine(pp[0], pp[1]);
                gp.AddLine(pp[1], pp[2]);
                gp.CloseFigure();
                graphics.RotateTransform(0);

                SolidBrush brush3 = new SolidBrush(control.Enabled ? Color.Gray : Color.Gainsboro);
                graphics.FillPath(brush3, gp);
                graphics.ResetTransform();
                brush3.Dispose();
                gp.Dispose();
            }

            // The text colour is handed over just before painting, so a change to the Enabled
            // state shows up on the next Draw.
            lineEditor.textColor = active_text_color;
            lineEditor.OnPaint(graphics, control.Font);
        }
    }
}
