/*
 * Draws and drives a vertical scroll bar on the right edge of a host's client area, while
 * ScrollTranslation2 does the arithmetic. Resize must run first: it places the track, and the
 * handle's X is copied from it. SizeScrollBarHandleNode then passes the content and window heights
 * to the translation, decides whether the bar is visible and builds the handle rectangle from the
 * stored offset and length. The mouse handlers change only that offset, by dragging or by paging,
 * and set a flag that the host reads through ShouldInvalidateHost. The handle rectangle is rebuilt
 * only by SizeScrollBarHandleNode, so it must be called again before Draw can show the new
 * position.
 */
using System;




using System.Drawing;
using System.Xml.XPath;

using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace AlraVio
{
    class MyScrollBar
    {
        public eLocation location;
        public enum eLocation { eTop, eBottom, eLeft, eRight };

        private bool visible;
        public bool Visible { get { return visible; } }
        public int ScrollBarWidth { get { return scrollBarWidth; } }

        /// <summary>
        /// A single width is used both for the track and for the handle.
        /// </summary>
        private int scrollBarWidth = 15;

        public ScrollTranslation2 scrollTranslation = new ScrollTranslation2();

        private bool hover;

        private System.Drawing.Rectangle clientRectangle;

        private System.Drawing.Rectangle scrollBarRectangle;

        private System.Drawing.Rectangle handleRectangle;

        private System.Drawing.Color colorPressed = System.Drawing.Color.FromArgb(29, 211, 210);
        private System.Drawing.Color colorHover = System.Drawing.Color.FromArgb(160, 224, 220);
        private bool pressed;
        private System.Drawing.Point mouseDeltaPoint;
        /// <summary>
        /// Set by the mouse-down and drag handlers; cleared only by a mouse move made while not
        /// dragging.
        /// </summary>
        private bool shouldInvalidateHost;

        public MyScrollBar(eLocation location)
        {
            hover = false;
            this.location = location;
        }
        /// <summary>
        /// For content 400 high in a window 100 high, the ratio is 0.25, giving a 25 px handle, 75
        /// px of handle travel and 300 px of content travel. An empty content size yields a 15×15
        /// square at the origin and leaves both the visibility and the translation untouched.
        /// </summary>
        public void SizeScrollBarHandleNode(System.Drawing.Rectangle windowRect, System.Drawing.Rectangle contentRect)
        {
            if (contentRect.Size == Size.Empty)
            {
                handleRectangle = new System.Drawing.Rectangle(0, 0, ScrollBarWidth, ScrollBarWidth);
                return;
            }

            // The window height is passed as the track length as well, so the track is as tall as
            // the window.
            scrollTranslation.SetParameters(contentRect.Height, windowRect.Height, windowRect.Height);
            visible = scrollTranslation.IsScrollNeeded();

            int rectLeft = 0;
            int rectTop = 0;
            int rectWidth = 0;
            int rectHeight = 0;

            eLocation loc = this.location;

            if (loc == eLocation.eRight)
            {
                rectLeft = this.scrollBarRectangle.X;
                // The handle's top is the raw offset; the track's own Top is not added to it.
                rectTop = this.scrollTranslation.ScrollBarHandleOffset;
                rectWidth = ScrollBarWidth;
                rectHeight = this.scrollTranslation.ScrollBarHandleLength;
            }
            else
            {
                throw new Exception("tbd");
            }

            handleRectangle = new System.Drawing.Rectangle(rectLeft, rectTop, rectWidth, rectHeight);

        }

        /// <summary>
        /// Builds a capsule from a top half-circle (180 to 360 degrees) and a bottom half-circle (0
        /// to 180), joined when the figure is closed; the diameter is width - 1 so the outline fits
        /// inside the handle.
        /// </summary>
        private void DrawCurvedScrollBarHandle(Graphics graphics, Rectangle controlRectangle)
        {
            System.Drawing.Rectangle recScrollbar = new Rectangle(this.handleRectangle.Location, this.handleRectangle.Size);
            GraphicsPath gp = new GraphicsPath();
            gp.StartFigure();
            gp.AddArc(recScrollbar.Left, recScrollbar.Top, recScrollbar.Width - 1, recScrollbar.Width - 1, 180, 180);
            gp.AddArc(recScrollbar.Left, recScrollbar.Bottom - recScrollbar.Width, recScrollbar.Width - 1, recScrollbar.Width - 1, 0, 180);
            gp.CloseFigure();
            // Pressed beats hover, and hover beats the dark-grey default, because of the order of
            // the checks.
            Color pen_col = Color.DarkGray;
            if (hover == true)
            {
                pen_col = colorHover;
            }
            if (pressed == true)
            {
                pen_col = colorPressed;
            }
            // At angle 0 the gradient runs from left to right, white to light grey, across the
            // full track rectangle.
            using (LinearGradientBrush Backbrush = new LinearGradientBrush(this.scrollBarRectangle, Color.White, Color.LightGray, 0F))
            {
                graphics.FillPath(Backbrush, gp);
            }
            using (Pen pen = new Pen(pen_col, 1F))
            {
                graphics.DrawPath(pen, gp);
            }
            gp.Dispose();
        }

        /// <summary>
        /// Fills the handle as a flat rectangle, using the same colour priority as the curved
        /// version.
        /// </summary>
        private void DrawScrollBarHandle(Graphics graphics, Rectangle controlRectangle)
        {

            Color col = Color.DarkGray;
            if (hover == true)
            {
                col = colorHover;
            }
            if (pressed == true)
            {
                col = colorPressed;
            }

            using (SolidBrush brush = new SolidBrush(col))
            {
                graphics.FillRectangle(brush, this.handleRectangle);
            }

        }

        private void DrawFrame(Graphics graphics, Rectangle controlRectangle)
        {

            using (SolidBrush brush = new SolidBrush(Color.LightGray))
            {
                graphics.FillRectangle(brush, this.scrollBarRectangle);       
           }

        }





        /// <summary>
        /// Nothing is drawn while the content fits; otherwise the track is drawn first, with the
        /// handle on top of it.
        /// </summary>
        public void Draw(System.Drawing.Graphics graphics, Rectangle controlRectangle)
        {

            
            if (this.visible == false)
            {
                return;
            }


            DrawFrame(graphics , controlRectangle);
            DrawCurvedScrollBarHandle(graphics, controlRectangle);

        }



        /// <summary>
        /// The track is scrollBarWidth wide against the right edge, at full height: a client area
        /// 200 wide gives a track from x=185 to x=200.
        /// </summary>
        public void Resize(Rectangle clientRectangle)
        {

            this.clientRectangle = clientRectangle;



            int rectLeft = 0;
            int rectRight = 0;
            int rectTop = 0;
            int rectBottom = 0;


            eLocation loc = this.location;
            if (loc == eLocation.eRight)
            {
                rectLeft = clientRectangle.Right - this.scrollBarWidth;
                rectRight = clientRectangle.Right;
                rectTop = clientRectangle.Top;
                rectBottom = clientRectangle.Bottom;
            }
            else
            {
                throw new Exception("tbd");

            }
            scrollBarRectangle = Rectangle.FromLTRB(rectLeft, rectTop, rectRight, rectBottom);
        }

        internal void OnMouseUp(MouseEventArgs mevent)
        {
            this.pressed = false;
        }

        /// <summary>
        /// A hit on the handle starts a drag, records the start point and returns true. A hit
        /// elsewhere on the track pages by one handle length, up if above the handle and down
        /// otherwise, and returns false. A click outside the track changes nothing.
        /// </summary>
        internal bool OnMouseDown(MouseEventArgs mevent)
        {
            if (handleRectangle.Contains(mevent.Location))
            {
                this.pressed = true;

                this.mouseDeltaPoint = mevent.Location;
                return true;
            }

            if (this.scrollBarRectangle.Contains(mevent.Location))
            {
                if (mevent.Location.Y < this.handleRectangle.Top)
                {
                    this.scrollTranslation.ScrollDelta(-handleRectangle.Height);

                    shouldInvalidateHost = true;

                }
                else
                {
                    this.scrollTranslation.ScrollDelta(handleRectangle.Height);
                    shouldInvalidateHost = true;
                }
            }

            return false;
        }

        internal bool ShouldInvalidateHost()
        {
            return shouldInvalidateHost;
        }

        /// <summary>
        /// Hover simply follows whether the pointer is over the handle. While dragging, the method
        /// returns true and each move shifts the offset by exactly the vertical pixels moved.
        /// </summary>
        internal bool OnMouseMove(MouseEventArgs e)
        {
            if (this.handleRectangle.Contains(e.Location))
            {

                this.hover = true;
            }
            else
            {
                this.hover = false;
            }

            if (pressed == true)
            {
                // Every drag move counts, even one that leaves the handle's vertical span.
                {
                    int dy = e.Location.Y - this.mouseDeltaPoint.Y;

                    // The reference point is moved on every step, so each dy is measured from the
                    // previous move and not from where the drag started.
                    this.mouseDeltaPoint = e.Location;
                    this.scrollTranslation.ScrollDelta(dy);

                    this.shouldInvalidateHost = true;
                }
                shouldInvalidateHost = true;
                return true;
            }
            this.shouldInvalidateHost = false;
            return false;
        }

        /// <summary>
        /// Hover is kept during a drag so the handle stays highlighted even when the pointer leaves
        /// the control.
        /// </summary>
        internal void OnMouseLeave()
        {
            if (pressed == false)
            {
                this.hover = false;
            }
        }
    }

    /// <summary>
    /// Maps the handle's pixel offset along the track to a content translation; the handle offset
    /// is the only scroll position it stores.
    /// </summary>
    class ScrollTranslation2
    {

        public void SetParameters(int contentSize, int windowSize, int scrollBarSize)
        {
            this.contentSize = contentSize;
            this.windowSize = windowSize;
            this.scrollBarSize = scrollBarSize;

            // Zero content gives float infinity instead of an exception, and the clamp below then
            // turns it into 1, meaning no scroll.
            this.windowToContentScrollRatio = (float)windowSize / (float)contentSize;

            this.maxWindowTranslation = 0;
            if (this.windowToContentScrollRatio > 1)
            {
                this.windowToContentScrollRatio = 1;
                // When content fits, the offset resets; otherwise it is kept within the new limit
                // below.
                scrollBarHandleOffset = 0;
            }
            else
            {
                // When the ratio is exactly 1 it keeps the offset, but the content travel is still
                // 0, so WindowTranslation stays 0.
                maxWindowTranslation = contentSize - windowSize;
            }



            // The cast truncates: a ratio of 0.33 on a 100 px track gives a 33 px handle.
            this.scrollBarHandleLength = (int)(windowToContentScrollRatio * scrollBarSize);

            // The handle never gets shorter than 15 pixels; its travel is what the track leaves
            // beside it, so a clamped handle still ends at the track end.
            if (scrollBarHandleLength < 15)
            {
                scrollBarHandleLength = 15;
            }

            this.maxScrollBarTranslation = scrollBarSize - scrollBarHandleLength;
            if (scrollBarHandleOffset > maxScrollBarTranslation)
            {
                scrollBarHandleOffset = maxScrollBarTranslation;
            }
        }

        public bool IsScrollNeeded()
        {
            // This is an exact float comparison; it is 1 only through the clamp above or when
            // content equals window exactly.
            if (windowToContentScrollRatio == 1)
            {
                return false;
            }
            return true;
            
        }

        private int contentSize;
        private int windowSize;
        private int scrollBarSize;

        private float windowToContentScrollRatio;

        private int maxScrollBarTranslation;
        private int maxWindowTranslation;

        private int scrollBarHandleOffset;
        private int scrollBarHandleLength;
        /// <summary>
        /// Scales the handle's share of its travel to the content travel, as a negative shift,
        /// truncated toward zero. Offset 30 of 75 with 300 of content travel gives 0.4 × -300 =
        /// -120. Zero handle travel returns 0 and so avoids a division by zero.
        /// </summary>
        public int WindowTranslation
        {
            get
            {
                if (maxScrollBarTranslation == 0)
                {
                    return 0;
                }

                float dWindowTranslation;
                {
                    float dBoxTranslationRatio;
                    dBoxTranslationRatio = (float)scrollBarHandleOffset / (float)maxScrollBarTranslation;
                    dWindowTranslation = -maxWindowTranslation * dBoxTranslationRatio;
                    return (int)(dWindowTranslation);
                }

            }
        }

        public int ScrollBarHandleOffset
        {
            get
            {
                return this.scrollBarHandleOffset;
            }
        }



        public int ScrollBarHandleLength
        {
            get
            {
                return scrollBarHandleLength;
            }
        }

        /// <summary>
        /// Increases the offset and caps it at the maximum handle travel; when no scroll is needed
        /// the offset is reset to 0.
        /// </summary>
        public void ScrollContentUp(int deltaTranslationPixels)
        {
            if (IsScrollNeeded() == false)
            {
                scrollBarHandleOffset = 0;
                return;
            }

            scrollBarHandleOffset = scrollBarHandleOffset + deltaTranslationPixels;
            if (scrollBarHandleOffset > maxScrollBarTranslation)
            {
                scrollBarHandleOffset = maxScrollBarTranslation;
            }
        }

        /// <summary>
        /// Decreases the offset and floors it at 0; unlike ScrollContentUp, it leaves the offset
        /// alone when no scroll is needed.
        /// </summary>
        public void ScrollContentDown(int deltaTranslationPixels)
        {
            if (IsScrollNeeded() == false)
            {
                return;
            }

            scrollBarHandleOffset = scrollBarHandleOffset - deltaTranslationPixels;
            if (scrollBarHandleOffset < 0)
            {
                scrollBarHandleOffset = 0;
            }
        }

        /// <summary>
        /// Dispatches on sign, so a delta of 0 goes to ScrollContentDown with 0 and changes
        /// nothing.
        /// </summary>
        public void ScrollDelta(int deltaTranslationPixels)
        {
            if (IsScrollNeeded() == false)
            {
                scrollBarHandleOffset = 0;
                return;
            }

            if (deltaTranslationPixels > 0)
            {
                ScrollContentUp(deltaTranslationPixels);
            }
            else
            {
                ScrollContentDown(-deltaTranslationPixels);
            }

        }

        /// <summary>
        /// Writes the current translation, offset and both limits to the console on one line.
        /// </summary>
        internal void ConsoleDebug()
        {
            Console.WriteLine("WindowTranslation = " + this.WindowTranslation + "   scrollBarHandleOffset = " + this.scrollBarHandleOffset + "   maxScrollBarTranslation = " + this.maxScrollBarTranslation + "   maxWindowTranslation = " + this.maxWindowTranslation);

        }
    }


}
