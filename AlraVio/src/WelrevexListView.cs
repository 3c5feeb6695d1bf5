/*
 * Implements an owner-drawn list control that paints column headers across the top, one row per
 * item beneath them, and a vertical scroll bar at the right edge. DrawControl lays out the headers
 * first. It then clips to the area below them, shifts the rows by the scroll translation, and
 * draws each row's first cell followed by its sub-item cells. The nested scroll bar turns handle
 * drags into a handle offset, and the wheel handler steps that offset directly. ScrollTranslation
 * maps the offset to a content shift that the next paint applies. Painting also records each row's
 * first-column cell, which the mouse-down path hit-tests to toggle check boxes and raise
 * ItemCheckBox_Clicked. A host can drive the control through Resize and Paint instead of its own
 * paint cycle.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;


namespace AlraVio
{
    /// <summary>
    /// Bundles the graphics, item, cell bounds, row index and state handed to the item drawing
    /// routine for one row.
    /// </summary>
    class WelrevexDrawListViewItemEventArgs : EventArgs
    {

        public WelrevexDrawListViewItemEventArgs(Graphics graphics, MaximListViewItem item, System.Drawing.Rectangle bounds, int itemIndex, WelrevexListViewItemStates state)
        {
            this.Graphics = graphics;
            this.Item = item;
            this.Bounds = bounds;
            this.ItemIndex = itemIndex;
            this.State = state;
        }

        public void DrawBackground()
        {

        }

        public void DrawFocusRectangle()
        {

        }


        public void DrawText()
        {
        }

        public void DrawText(System.Windows.Forms.TextFormatFlags flags)
        {
        }


        #region Properties
        public Rectangle Bounds
        {
            get;
            set;
        }

        public bool DrawDefault
        {
            get;
            set;
        }

        public Graphics Graphics
        {
            get;
            set;
        }


        public MaximListViewItem Item
        {
            get;
            set;
        }

        public int ItemIndex
        {
            get;
            set;
        }


        public WelrevexListViewItemStates State
        {
            get;
            set;
        }
        #endregion
    }


    public class WelrevexListView : UserControl
    {

        /// <summary>
        /// Extra pixels added to each header's measured text width and height; rows reuse the
        /// resulting header height, so these also set the row height.
        /// </summary>
        const float textXPadding = 5F;
        const float textYPadding = 5F;
        /// <summary>
        /// Set on every mouse-down; drag scrolling relies on the scroll bar's own pressed flag
        /// instead.
        /// </summary>
        bool pressed;
        /// <summary>
        /// Drawing area given by a host through Resize; it stays the default empty rectangle at the
        /// origin until then.
        /// </summary>
        Rectangle controlRectangleFromHost;


        /// <summary>
        /// One hit-test target per row: the first-column cell in unscrolled coordinates, and the
        /// item that a click there toggles.
        /// </summary>
        private class CheckBoxDetails
        {
            public System.Drawing.Rectangle rect;
            public MaximListViewItem listViewItem;
        }
        /// <summary>
        /// Rebuilt on every DrawControl call, so it reflects only the rows of the latest paint;
        /// mouse-down hit-testing reads it.
        /// </summary>
        List<CheckBoxDetails> checkBoxDetails = new List<CheckBoxDetails>();


        /// <summary>
        /// Both public lists are read directly at paint time, so changes to them show after the
        /// next repaint.
        /// </summary>
        public List<MaximListViewItem> Items = new List<MaximListViewItem>();
        public List<ColumnHeader> Columns = new List<ColumnHeader>();





 
        /// <summary>
        /// Vertical scroll bar drawn inside the control's own rectangle; it owns the track and
        /// handle rectangles, the drag state, and the ScrollTranslation that holds the scroll
        /// position.
        /// </summary>
        class MyScrollBar
        {
            /// <summary>
            /// Track thickness in pixels; also used as the handle's width and as the side of the
            /// placeholder handle for empty content.
            /// </summary>
            int scrollBarWidth = 7;
            /// <summary>
            /// Shared with the list view, which reads WindowTranslation while painting and calls
            /// the wheel steps on it directly.
            /// </summary>
            public ScrollTranslation scrollTranslation = new ScrollTranslation();

            public MyScrollBar(eLocation location)
            {
                this.location = location;
            }

            /// <summary>
            /// Recomputes the handle from the current window and content heights, so it must run
            /// after the rows are laid out in each paint and before Draw. The track length passed
            /// in is the full window height, and the handle's Y is the raw offset without the
            /// window's Y added.
            /// </summary>
            public void SizeScrollBarHandleNode(Rectangle windowRect, Rectangle contentRect)
            {
                int minHandleLength = scrollBarWidth;
                // Empty content leaves a square placeholder handle at the origin and keeps the
                // previous visibility.
                if (contentRect.Size == Size.Empty)
                {
                    handleRectangle = new Rectangle(0, 0, minHandleLength, minHandleLength);
                    return;
                }
                scrollTranslation.SetParameters(contentRect.Height, windowRect.Height, windowRect.Height);
                // The bar is shown only while the content is taller than the window.
                visible = scrollTranslation.IsScrollNeeded();

                int x = 0;
                int y = 0;
                int width = 0;
                int height = 0;

                switch (location)
                {
                    case eLocation.eRight:
                        x = scrollBarRectangle.X;
                        y = scrollTranslation.ScrollBarHandleOffset;
                        width = minHandleLength;
                        height = scrollTranslation.ScrollBarHandleLength;
                        break;
                    // Only the right-hand layout is implemented; any other location throws.
                    default:
                        throw (new Exception("tbd"));

                }
                handleRectangle = new Rectangle(x, y, width, height);
            }





            void DrawScrollBarHandle(Graphics graphics, System.Drawing.Rectangle controlRectangle)
            {
                System.Drawing.Color color = System.Drawing.Color.DarkGray;
                using (SolidBrush brush = new SolidBrush(color))
                {
                    graphics.FillRectangle(brush, handleRectangle);
                }
            }

            void DrawFrame(Graphics graphics, System.Drawing.Rectangle controlRectangle)
            {
                System.Drawing.Color color = System.Drawing.Color.LightGray;
                using (SolidBrush brush = new SolidBrush(color))
                {
                    graphics.FillRectangle(brush, scrollBarRectangle);
                }
            }


            /// <summary>
            /// Paints the light gray track first and the dark gray handle over it; nothing is drawn
            /// while scrolling is not needed.
            /// </summary>
            public void Draw(Graphics graphics, System.Drawing.Rectangle controlRectangle)
            {
                if (visible == false)
                {
                    return;
                }
                DrawFrame(graphics, controlRectangle);
                DrawScrollBarHandle(graphics, controlRectangle);
            }



            /// <summary>
            /// Places the track as the rightmost scrollBarWidth pixels over the full height; for a
            /// client rectangle spanning X 0 to 200, the track spans 193 to 200.
            /// </summary>
            public void Resize(System.Drawing.Rectangle clientRectangle)
            {
                this.clientRectangle = clientRectangle;

                int left = 0;
                int right = 0;
                int top = 0;
                int bottom = 0;

                switch (location)
                {
                    case eLocation.eRight:
                        left = clientRectangle.Right - scrollBarWidth;
                        right = clientRectangle.Right;
                        top = clientRectangle.Top;
                        bottom = clientRectangle.Bottom;
                        break;
                    default:
                        throw (new Exception("tbd"));
                }
                scrollBarRectangle = System.Drawing.Rectangle.FromLTRB(left, top, right, bottom);
            }




            internal void OnMouseUp(MouseEventArgs mevent)
            {
                pressed = false;
            }

            /// <summary>
            /// A drag starts only when the press lands on the handle as last sized; the press point
            /// becomes the reference for the first move delta.
            /// </summary>
            internal void OnMouseDown(MouseEventArgs mevent)
            {
                if (handleRectangle.Contains(mevent.Location))
                {
                    this.pressed = true;
                    this.mouseDeltaPoint = mevent.Location;
                }
            }

            /// <summary>
            /// Returns true when it changed the scroll position, which tells the list view to
            /// repaint. A positive delta (mouse moving down) moves the handle down and the content
            /// up.
            /// </summary>
            internal bool OnMouseMove(MouseEventArgs e)
            {
                bool rVal = false;
                if (pressed == true)
                {
                    int deltaY;
                    // Every drag move counts, even one that leaves the handle's vertical span.
                    {
                        int deltaX = e.Location.X - mouseDeltaPoint.X;
                        deltaY = e.Location.Y - mouseDeltaPoint.Y;
                        // Resetting the reference on each move makes every delta incremental
                        // rather than measured from the original press.
                        mouseDeltaPoint = e.Location;
                        scrollTranslation.ScrollDelta(deltaY);
                        rVal = true;
                    }
                }

                return rVal;
            }



            private Rectangle clientRectangle;
            private Rectangle scrollBarRectangle;
            private Rectangle handleRectangle;
            private bool visible = false;
            private bool pressed;
            private Point mouseDeltaPoint;


            public eLocation location;

            public enum eLocation
            {
                eTop,
                eBottom,
                eLeft,
                eRight

            }

        }

        MyScrollBar myScrollBar = new MyScrollBar(MyScrollBar.eLocation.eRight);

 
        /// <summary>
        /// Holds the scroll position as a handle offset in track pixels and converts it to a
        /// content shift. Before the first SetParameters call every limit is zero, so scrolling
        /// calls leave the offset at zero.
        /// </summary>
        class ScrollTranslation
        {
            public void SetParameters(int contentSize, int windowSize, int scrollBarSize)
            {
                this.contentSize = contentSize;
                this.windowSize = windowSize;
                this.scrollBarSize = scrollBarSize;

                // Example: content 600, window 200 and track 200 give a ratio of 0.333, a content
                // travel of 400, a handle length of 66 and a handle travel of 133.
                windowToContentScrollRatio = (float)windowSize / (float)contentSize;
                maxWindowTranslation = 0;
                // Content shorter than the window clamps the ratio to 1. Then, as with equal
                // sizes, the handle fills the track, both travels are zero and the offset ends at
                // 0.
                if (windowToContentScrollRatio > 1)
                {
                    windowToContentScrollRatio = 1;
                    scrollBarHandleOffset = 0;

                }
                else
                {

                    maxWindowTranslation = contentSize - windowSize;

                }

                float contentToContainerSpaceRatio = 1F - windowToContentScrollRatio;

                scrollBarHandleLength = (int)(windowToContentScrollRatio * scrollBarSize);
                maxScrollBarTranslation = (int)(contentToContainerSpaceRatio * scrollBarSize);
                // A handle further along than the new travel allows is brought back to its end.
                if (scrollBarHandleOffset > maxScrollBarTranslation)
                    scrollBarHandleOffset = maxScrollBarTranslation;
            }


            /// <summary>
            /// After SetParameters, this is true exactly when the ratio is below 1, i.e. the
            /// content is taller than the window.
            /// </summary>
            public bool IsScrollNeeded()
            {
                if (windowToContentScrollRatio == 1F)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }


            /// <summary>
            /// Scales the handle's fraction of its travel onto the content travel and negates it so
            /// rows shift upward. With the example above, an offset of 66 gives 66/133 of 400,
            /// about 198.5, returned as -198. The zero check avoids dividing by zero when there is
            /// no travel.
            /// </summary>
            public int WindowTranslation
            {
                get
                {
                    if (maxScrollBarTranslation == 0)
                    {
                        return 0;
                    }
                    float translation;
                    float scrollBarHandleTranslationRatio = ((float)scrollBarHandleOffset / (float)maxScrollBarTranslation);
                    translation = -maxWindowTranslation * (scrollBarHandleTranslationRatio);
                    return (int)translation;
                }
            }

            public int ScrollBarHandleOffset
            {
                get { return scrollBarHandleOffset; }
            }

            public int ScrollBarHandleLength
            {
                get { return scrollBarHandleLength; }
            }
            /// <summary>
            /// Moves the handle down by the given track pixels, capped at its travel; when no
            /// scrolling is needed it resets the handle to the top.
            /// </summary>
            public void ScrollContentUp(int deltaTranslationPixels)
            {
                if (IsScrollNeeded() == false)
                {
                    scrollBarHandleOffset = 0;
                    return;
                }
                scrollBarHandleOffset += deltaTranslationPixels;
                if (scrollBarHandleOffset > maxScrollBarTranslation)
                {
                    scrollBarHandleOffset = maxScrollBarTranslation;
                }

            }
            /// <summary>
            /// Moves the handle up, floored at 0; when no scrolling is needed it leaves the offset
            /// as it is.
            /// </summary>
            public void ScrollContentDown(int deltaTranslationPixels)
            {
                if (IsScrollNeeded() == false)
                {
                    return;
                }
                scrollBarHandleOffset -= deltaTranslationPixels;
                if (scrollBarHandleOffset < 0)
                {
                    scrollBarHandleOffset = 0;
                }
            }



            /// <summary>
            /// Positive deltas go to ScrollContentUp; zero and negative deltas go to
            /// ScrollContentDown with the sign flipped, so a zero delta changes nothing.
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
            /// Writes the current scroll state to the console; the wheel handler calls it on every
            /// step.
            /// </summary>
            internal void ConsoleDebug()
            {
                Console.WriteLine("WindowTranslation = " + WindowTranslation.ToString() + "   scrollBarHandleOffset = " + scrollBarHandleOffset.ToString() + "   maxScrollBarTranslation = " + maxScrollBarTranslation.ToString() + "   maxWindowTranslation = " + maxWindowTranslation.ToString());
            }

            /// <summary>
            /// Handle position in track pixels, kept between 0 and maxScrollBarTranslation by the
            /// scroll methods and SetParameters.
            /// </summary>
            int scrollBarHandleOffset;
            float windowToContentScrollRatio;
            int contentSize;
            int windowSize;
            int scrollBarSize;
            int maxScrollBarTranslation;
            int maxWindowTranslation;
            int scrollBarHandleLength;
        }




 
        /// <summary>
        /// User painting with double buffering and repaint on resize lets OnPaint draw the whole
        /// control in one pass. The control starts with 20 checked sample items, each with one
        /// sub-item holding its number, and no columns, so nothing is drawn until columns are
        /// added.
        /// </summary>
        public WelrevexListView()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            Items.Clear();

            for (int i = 0; i < 20; i++)
            {
                MaximListViewItem welrevexListViewItem = new MaximListViewItem("Item " + i.ToString());
                welrevexListViewItem.Checked = true;
                MaximListViewItem.MaximListViewSubItem subItem = new MaximListViewItem.MaximListViewSubItem();
                subItem.Text = i.ToString();
                welrevexListViewItem.SubItems.Add(subItem);
                Items.Add(welrevexListViewItem);
            }

            this.MouseWheel += new MouseEventHandler(WelrevexListView_MouseWheel);

        }

        
        /// <summary>
        /// When true, each row's first cell draws a check box, and clicks in that cell toggle the
        /// item.
        /// </summary>
        public bool CheckBoxes { get; set; }


        /// <summary>
        /// Afterwards no columns exist, so DrawControl returns right after the header step and
        /// draws no rows, scroll bar or frame.
        /// </summary>
        public void Clear()
        {
            Columns.Clear();
            Items.Clear();
        }


        void WelrevexListView_MouseUp(object sender, MouseEventArgs e)
        {
            pressed = false;
        }




        /// <summary>
        /// A wheel turn toward the user (negative delta) scrolls the content up by moving the
        /// handle 10 track pixels, about 30 content pixels with the earlier example. The limits
        /// used are those from the last paint, since SetParameters runs only there.
        /// </summary>
        void WelrevexListView_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta < 0)
            {
                myScrollBar.scrollTranslation.ScrollContentUp(10);
            }
            else
            {

                myScrollBar.scrollTranslation.ScrollContentDown(10);
            }
            myScrollBar.scrollTranslation.ConsoleDebug();
            Invalidate();

        }

        /// <summary>
        /// Host-driven layout: stores the rectangle that Paint will draw into and lays out the
        /// scroll bar in it. Call it before Paint and whenever the host area changes.
        /// </summary>
        public void Resize(Rectangle controlRectangle)
        {

            this.controlRectangleFromHost = controlRectangle;
            myScrollBar.Resize(controlRectangleFromHost);
        }


        /// <summary>
        /// Keeps the scroll track on the right edge for the control's own paint path.
        /// </summary>
        protected override void OnClientSizeChanged(EventArgs e)
        {
            myScrollBar.Resize(ClientRectangle);
            base.OnClientSizeChanged(e);
        }


        /// <summary>
        /// Draws into the host-given rectangle on the host's Graphics without clearing it first,
        /// unlike OnPaint.
        /// </summary>
        public void Paint(Graphics graphics)
        {
            DrawControl(graphics, controlRectangleFromHost);
        }

        /// <summary>
        /// Clears to white and draws with anti-aliasing across the whole client area.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics graphics = pevent.Graphics;

            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            System.Drawing.Color CompleetWhiteBackgroundTest = System.Drawing.Color.White;
            graphics.Clear(CompleetWhiteBackgroundTest);

            DrawControl(graphics, this.ClientRectangle);

        }




        /// <summary>
        /// Fills the area with square cells of random gray, placed from the graphics origin. Cell
        /// size is a tenth of the shorter side, with a minimum of 10: 300 by 200 gives 20, while 50
        /// by 80 gives 5, which is raised to 10.
        /// </summary>
        void DrawMosaic(System.Drawing.Graphics graphics, Rectangle rect)
        {
            int xStepBase = 0;
            int yStepBase = 0;

            if (rect.Width < rect.Height)
            {
                xStepBase = (rect.Width / 10);
                yStepBase = xStepBase;
            }
            else
            {
                yStepBase = (rect.Height / 10);
                xStepBase = yStepBase;
            }
            if (xStepBase < 10)
            {
                xStepBase = yStepBase = 10;
            }

            System.Drawing.Color color;
            System.Random random = new Random();
            System.Drawing.Rectangle rect1 = new Rectangle();
            for (int x = 0; x < rect.Width; x += xStepBase)
            {
                for (int y = 0; y < rect.Height; y += yStepBase)
                {
                    int rValue = random.Next(255);
                    color = System.Drawing.Color.FromArgb(rValue, rValue, rValue);
                    rect1.X = x;
                    rect1.Y = y;
                    rect1.Width = xStepBase;
                    rect1.Height = yStepBase;
                    using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(color))
                    {
                        graphics.FillRectangle(brush, rect1);
                    }
                }
            }
        }

        /// <summary>
        /// Lays out and paints everything in one pass. The order matters: headers fix the column
        /// rectangles and row height, rows fix the content height, and only then can the scroll bar
        /// be sized and drawn.
        /// </summary>
        protected void DrawControl(System.Drawing.Graphics graphics, Rectangle controlRectangle)
        {
            int nContainerLeft = controlRectangle.Left;
            int nContainerRight = controlRectangle.Right;
            int nContainerToP = controlRectangle.Top;
            int nContainerBottom = controlRectangle.Bottom;
            int nX = 0;
            // Cleared here so hit-testing only sees rows from this paint.
            checkBoxDetails.Clear();

            List<Rectangle> rectangles = new List<Rectangle>();

            for (int i = 0; i < Columns.Count; i++)
            {
                ColumnHeader columnHeader = Columns[i];

                SizeF linfo = graphics.MeasureString(columnHeader.Text, Font);

                int width = (int)linfo.Width;
                // A header width of -2 sizes the column to its measured text; any other value is
                // used as given. Either way 5 pixels of padding are added, so text 40 wide becomes
                // 45.
                if (columnHeader.Width != -2)
                {
                    width = columnHeader.Width;
                }

                Rectangle rect = new Rectangle(nContainerLeft + nX, nContainerToP, (int)(width + textXPadding), (int)(linfo.Height + textYPadding));
                rectangles.Add(rect);

                DrawListViewColumnHeaderEventArgs c = new DrawListViewColumnHeaderEventArgs(graphics, rect, i, columnHeader, System.Windows.Forms.ListViewItemStates.Default, System.Drawing.Color.Blue, System.Drawing.Color.Red, Font);
                listView1_DrawColumnHeader(this, c);
                // Headers are placed left to right, each starting where the previous one ended.
                nX += rect.Width;

            }

            // With no columns there is no row height or cell layout, so nothing below the headers
            // is drawn.
            if (rectangles.Count == 0) return;


            Rectangle contentOnlyWindowRectagle = Rectangle.FromLTRB(nContainerLeft, nContainerToP + rectangles[0].Height, nContainerRight, nContainerBottom);

            // Rows are clipped to the area under the header row, so rows scrolled up disappear
            // behind it instead of drawing over the headers.
            System.Drawing.Region oldRegion = new System.Drawing.Region(contentOnlyWindowRectagle);
            graphics.Clip = oldRegion;

            System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();
            // WindowTranslation is zero or negative, shifting every row up by the scrolled amount
            // while the rectangles below stay in unscrolled coordinates.
            m.Translate(0, myScrollBar.scrollTranslation.WindowTranslation);
            graphics.Transform = m;

            if (rectangles.Count == 0) return;


            // Rows share the header row's height, and the first row starts right below the header.
            int height = rectangles[0].Height;
            int j = 0;
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    nX = 0;
                    j = 0;

                    SizeF linfo = graphics.MeasureString(Items[i].Text, Font);

                    // The first column holds the item text or check box; j then walks the
                    // remaining columns for the sub-items.
                    Rectangle rectangleMain = rectangles[j++];
                    Rectangle rect1 = new Rectangle(rectangleMain.X, nContainerToP + height, rectangleMain.Width, rectangleMain.Height);


                    nX += rect1.Width;
                    // The stored cell is unscrolled; Send_MouseDown adds the current translation
                    // before hit-testing it.
                    CheckBoxDetails m1 = new CheckBoxDetails();
                    m1.listViewItem = Items[i];
                    m1.rect = rect1;
                    checkBoxDetails.Add(m1);


                    // Every row is drawn with the Default state.
                    WelrevexDrawListViewItemEventArgs b = new WelrevexDrawListViewItemEventArgs(graphics, Items[i], rect1, i, WelrevexListViewItemStates.Default);
                    this.WelrevexListView_DrawItem(this, b);

                    nX = 0;
                    // Sub-item k takes column k's rectangle; sub-items past the last column are not
                    // drawn.
                    for (int k = 1; k < Items[i].SubItems.Count && j < rectangles.Count; k++)
                    {
                        Rectangle rectangleSub = rectangles[j++];
                        Rectangle recty = new Rectangle(rectangleSub.X, nContainerToP + height, rectangleSub.Width, rectangleSub.Height);
                        MaximDrawListViewSubItemEventArgs c = new MaximDrawListViewSubItemEventArgs(graphics, recty, Items[i], Items[i].SubItems[k], i, k, Columns[k], ListViewItemStates.Default);

                        // A CustomDrawSubItem handler replaces the default drawing and receives
                        // the sub-item arguments as its sender parameter, with EventArgs.Empty as
                        // the second argument.
                        if (CustomDrawSubItem != null)
                        {
                            CustomDrawSubItem(c, EventArgs.Empty);
                        }
                        else
                        {
                            this.WelrevexListView_DrawSubItem(this, c);
                        }
                    }
                    // height grows by one row on each pass, so after the loop it equals the header
                    // height plus all rows; for example, 20 items at 18 pixels give 378.
                    height += rect1.Height;
                }


                // Transform and clip are reset before the scroll bar is drawn, so it stays fixed
                // in place and can cover the header area.
                graphics.Transform = new System.Drawing.Drawing2D.Matrix();
                graphics.ResetClip();
                System.Drawing.Rectangle viewWindowRectangle = controlRectangle;
                // Content height includes the header row, and the window is the whole control
                // rectangle, so both sides of the ratio count the header.
                System.Drawing.Rectangle contentRectangle = new System.Drawing.Rectangle(viewWindowRectangle.X, controlRectangle.Y, controlRectangle.Width, height);

                myScrollBar.SizeScrollBarHandleNode(controlRectangle, contentRectangle);
                myScrollBar.Draw(graphics, controlRectangle);


                // Frame
                if (this.OutlineFrame)
                {
                    // When OutlineFrame is set, a 1-pixel light gray border is drawn last, over
                    // the rows and the scroll bar.
                    using (Pen pen = new Pen(System.Drawing.Color.LightGray, 1F))
                    {
                        graphics.DrawRectangle(pen, controlRectangle);
                    }
                }
            }
        }


        #region Draw Functions

        /// <summary>
        /// Header text is aligned by the column's TextAlign (left keeps the default near alignment)
        /// over a vertical gradient from white at the top to light gray at the bottom.
        /// </summary>
        private void listView1_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            using (System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat())
            {
                switch (e.Header.TextAlign)
                {
                    case System.Windows.Forms.HorizontalAlignment.Center:
                        stringFormat.Alignment = System.Drawing.StringAlignment.Center;
                        break;
                    case System.Windows.Forms.HorizontalAlignment.Right:
                        stringFormat.Alignment = System.Drawing.StringAlignment.Far;
                        break;
                }

                System.Drawing.Color start = System.Drawing.Color.FromArgb(255, 255, 255);
                System.Drawing.Color end = System.Drawing.Color.FromArgb(235, 235, 235);

                using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(e.Bounds, start, end, 90F))
                {
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }

                e.Graphics.DrawString(e.Header.Text, this.Font, System.Drawing.Brushes.Black, e.Bounds, stringFormat);
            }
        }





        /// <summary>
        /// Draws the row's first cell: a faint border, then either a check box with the item text
        /// inset by 2 pixels, or centered text. In the text branch, a Selected state highlights a
        /// band starting 4 pixels in and as wide as the measured text, and sets the item's
        /// ForeColor, which stays changed on the item; the text itself is drawn with a black brush.
        /// </summary>
        private void WelrevexListView_DrawItem(object sender, WelrevexDrawListViewItemEventArgs e)
        {
            using (System.Drawing.Pen borderPen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(240, 240, 240)))
            {
                e.Graphics.DrawRectangle(borderPen, e.Bounds);   /* shadow */
            }
            if (CheckBoxes == true)
            {
                MaximListCheckBox checkBox1 = new MaximListCheckBox();
                System.Drawing.Rectangle rect1 = System.Drawing.Rectangle.FromLTRB(e.Bounds.Left + 2, e.Bounds.Top + 2, e.Bounds.Right, e.Bounds.Bottom);
                checkBox1.DrawCheckBox(e.Graphics, e.Item.Text, Font, rect1, true, e.Item.Checked);
            }
            else
            {
                if ((e.State & WelrevexListViewItemStates.Selected) == WelrevexListViewItemStates.Selected)
                {
                    System.Drawing.Rectangle rect1 = new System.Drawing.Rectangle(e.Bounds.Left + 4, e.Bounds.Top, System.Windows.Forms.TextRenderer.MeasureText(e.Item.Text, e.Item.Font).Width, e.Bounds.Height);
                    e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Highlight, rect1);
                    e.Item.ForeColor = System.Drawing.SystemColors.HighlightText;
                }
                else
                {
                    e.Item.ForeColor = System.Drawing.SystemColors.WindowText;
                }

                using (System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat())
                {
                    stringFormat.Alignment = System.Drawing.StringAlignment.Center;
                    e.Graphics.DrawString(e.Item.Text, Font, System.Drawing.Brushes.Black, e.Bounds, stringFormat);
                }
            }


        }

        /// <summary>
        /// Sub-item cells get the same faint border and left-aligned text in the control's font.
        /// </summary>
        private void WelrevexListView_DrawSubItem(object sender, MaximDrawListViewSubItemEventArgs e)
        {
            using (System.Drawing.Pen borderPen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(240, 240, 240)))
            {
                e.Graphics.DrawRectangle(borderPen, e.Bounds);   /* shadow */
            }
            e.Graphics.DrawString(e.SubItem.Text, Font, System.Drawing.Brushes.Black, e.Bounds);
        }
        #endregion


        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WelrevexListView
            // 
            this.Font = new System.Drawing.Font("Arial", 7F);
            this.ResumeLayout(false);

        }


        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            // Releasing the mouse ends any scroll-handle drag.
            myScrollBar.OnMouseUp(mevent);
            base.OnMouseUp(mevent);
        }
        /// <summary>
        /// Each press goes through Send_MouseDown, which both starts a handle drag and tests check
        /// boxes, before the base class raises MouseDown.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            pressed = true;
            Send_MouseDown(this, mevent);
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {

            Send_MouseMove(this, e);

            // Repaints only when a handle drag actually moved the scroll position.
            if (myScrollBar.OnMouseMove(e))
            {

                Invalidate();
            }


        }




        public bool OutlineFrame { get; set; }
        public bool OutlineHeaders { get; set; }
        public bool ColumnGrid { get; set; }


        #region Event Send Functions

        /// <summary>
        /// If set, a check box toggle asks the host to repaint instead of invalidating this
        /// control; the handler is called with a null sender.
        /// </summary>
        public System.EventHandler InvalidateHost;


        /// <summary>
        /// Optional replacement for sub-item drawing; DrawControl shows how it is invoked.
        /// </summary>
        public System.EventHandler CustomDrawSubItem;
 

        /// <summary>
        /// Check box hits use the rectangles from the latest paint, so clicks made after items
        /// change but before a repaint are tested against the old layout.
        /// </summary>
        internal void Send_MouseDown(object sender, MouseEventArgs e)
        {
            myScrollBar.OnMouseDown(e);


            foreach (CheckBoxDetails m in checkBoxDetails)
            {

                Rectangle r = new Rectangle(m.rect.X, m.rect.Y, m.rect.Width, m.rect.Height);

                // The copied cell is shifted by the same translation the paint used; a cell at Y
                // 36 with a translation of -198 is tested at Y -162.
                r.Offset(0, myScrollBar.scrollTranslation.WindowTranslation);


                // Only check boxes that are shown count, and rows scrolled up under the header
                // (above where the first row starts unscrolled) are hidden.
                if (CheckBoxes && r.Contains(e.Location) && e.Y >= checkBoxDetails[0].rect.Top)
                {
                    // The item is toggled before listeners are told, so checkedState carries the
                    // new value.
                    m.listViewItem.Checked = !m.listViewItem.Checked;
                    if (InvalidateHost != null)
                    {
                        InvalidateHost(null, EventArgs.Empty);
                    }
                    else
                    {
                        Invalidate();
                    }

                    if (ItemCheckBox_Clicked != null)
                    {
                        CheckBoxClickedArg a = new CheckBoxClickedArg();
                        // checkIndexNumber comes from the item's own Index property, not from the
                        // loop position.
                        a.checkIndexNumber = m.listViewItem.Index;
                        a.checkedState = m.listViewItem.Checked;
                        ItemCheckBox_Clicked(this, a);
                    }

                }
            }
        }
        internal void Send_MouseWheel(object sender, MouseEventArgs e)
        {
        }



        internal void Send_MouseUp(object sender, MouseEventArgs e)
        {
        }


        internal void Send_MouseMove(object sender, MouseEventArgs e)
        {
        }



        #endregion

        /// <summary>
        /// Raised after a check box toggle, with the item's index and its new checked state.
        /// </summary>
        public event _ItemCheckBox_Clicked ItemCheckBox_Clicked;

        public delegate void _ItemCheckBox_Clicked(object sender, CheckBoxClickedArg args);

        public class CheckBoxClickedArg : EventArgs
        {
            public int checkIndexNumber;
            public bool checkedState;
        }
    }
}
