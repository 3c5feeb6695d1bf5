/*
 * A control that shows one fixed image, read once from an embedded assembly resource and drawn
 * unscaled at the top-left corner over a background matching the parent's color. Mouse and Space
 * key handlers keep hover and pressed flags, and Space presses and releases trigger repaints. The
 * rotation helpers and BuildMatrix compute point and matrix transforms around a center point or
 * offset.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.IO;




namespace AlraVio
{
    public class WelrevexLogoMedium : Control
    {
         private Image welrevexLogo;
         private bool hover;
         private bool pressed;
         private bool spacePressed;


         public WelrevexLogoMedium()
        {
            this.SetStyle(ControlStyles.UserPaint, true);


                        {
                Assembly assem = Assembly.GetAssembly(this.GetType());

                Stream stream = assem.GetManifestResourceStream("AlraVio.Resources.WelrevexLogoMedium.png");  // case sensitivity
                List<string> names = new List<string>(Assembly.GetAssembly(this.GetType()).GetManifestResourceNames());

                // Copying into a new Bitmap detaches the image from the stream, since GDI+ images
                // made by Image.FromStream need their stream kept open; this lets the stream be
                // disposed right after.
                using (Image image = Image.FromStream(stream))
                    welrevexLogo = new Bitmap(image);
                stream.Dispose();
            }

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
            hover = true;
            base.OnMouseEnter(e);
        }


        protected override void OnMouseLeave(EventArgs e)
        {
            hover = false;
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Rotates pt about mid by degrees, truncating each product to int separately before
        /// adding. Example: (10,0) about (0,0) by 90 degrees gives (0,10), which, with Y pointing
        /// down, is a clockwise turn on screen.
        /// </summary>
        private Point RotatePoint(Point pt, Point mid, double degrees)
        {
            Point tempPt = Point.Empty;
            tempPt.X = (int)((pt.X - mid.X) * Math.Cos(Math.PI / 180.0 * degrees)) - (int)((pt.Y - mid.Y) * Math.Sin(Math.PI / 180.0 * degrees));
            tempPt.Y = (int)((pt.Y - mid.Y) * Math.Cos(Math.PI / 180.0 * degrees)) + (int)((pt.X - mid.X) * Math.Sin(Math.PI / 180.0 * degrees));
            tempPt.X += mid.X;
            tempPt.Y += mid.Y;
            return tempPt;
        }


        /// <summary>
        /// Computes the same rotation about mid as RotatePoint, with the same per-term truncation.
        /// </summary>
        private Point TranslatePoint(Point pt, Point mid, double degrees)
        {
            Point rPt = new Point();
            rPt.X = (int)((pt.X - mid.X) * Math.Cos(Math.PI / 180.0 * degrees)) - (int)((pt.Y - mid.Y) * Math.Sin(Math.PI / 180.0 * degrees));
            rPt.Y = (int)((pt.Y - mid.Y) * Math.Cos(Math.PI / 180.0 * degrees)) + (int)((pt.X - mid.X) * Math.Sin(Math.PI / 180.0 * degrees));
            rPt.X += mid.X;
            rPt.Y += mid.Y;
            return rPt;
        }

        /// <summary>
        /// Multiply uses the default prepend order, so the resulting matrix translates a point by
        /// (x, y) first and then rotates it by degrees about the origin.
        /// </summary>
        private System.Drawing.Drawing2D.Matrix BuildMatrix(float degrees, float x, float y)
        {

            System.Drawing.Drawing2D.Matrix rotateMatrix = new System.Drawing.Drawing2D.Matrix();

            System.Drawing.Drawing2D.Matrix translateMatrix = new System.Drawing.Drawing2D.Matrix();
            translateMatrix.Translate(x, y); // translate the rectangle to the origin of osx,osy  
            rotateMatrix.Rotate(degrees);    //rotating the unit vectors  
            rotateMatrix.Multiply(translateMatrix);
            return rotateMatrix;
        }

        /// <summary>
        /// Clears to the parent's back color forced fully opaque, or to white with no parent, so
        /// the control blends with its container; the logo is then drawn at its own pixel size at
        /// 0,0 and is not scaled to the control.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            #region Color Declarations
            Color mouseoutblockborder = Color.FromArgb(237, 237, 237);
            Color mouseoutforeground = Color.FromArgb(202, 202, 202);
            Color foc1 = Color.FromArgb(240, 240, 240);
            Color focback = Color.FromArgb(246, 246, 246);
            Color hov1 = Color.FromArgb(152, 243, 236);
            Color hov2 = Color.FromArgb(29, 211, 210);
            Color holmosoutdenab = Color.FromArgb(216, 243, 241);
            Color foc2 = Color.FromArgb(160, 224, 220);
            Color pre1 = Color.FromArgb(206, 206, 206);
            Color pre2 = Color.FromArgb(29, 211, 210);
            Color p = Color.Black;
            Color g = Color.Gray;
            Color f = Color.Black;
            #endregion

            bool hover = this.hover;
            bool pressed = this.pressed;

            System.Drawing.Graphics graphics = pevent.Graphics;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Color clearColor = Color.White;
            if (Parent != null)
            {
                clearColor = Color.FromArgb(255, Parent.BackColor.R, Parent.BackColor.G, Parent.BackColor.B);
            }
            graphics.Clear(clearColor);


            graphics.DrawImageUnscaled(welrevexLogo, 0, 0);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WelrevexLogoMedium
            // 
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ResumeLayout(false);

        }






        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            // Space sets pressed and repaints, mirroring a mouse press.
            if (kevent.KeyCode == Keys.Space)
            {
                pressed = true;
                Invalidate();
            }

            base.OnKeyDown(kevent);
        }

        protected override void OnKeyUp(KeyEventArgs kevent)
        {
            // Releasing any key, not only Space, clears pressed and repaints.
            if (pressed == true)
            {
                pressed = false;
                Invalidate();
            }
            base.OnKeyUp(kevent);
        }





    }


}
