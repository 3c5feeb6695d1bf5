/*
 * Draws a scrollable, owner-painted list of items, taking its font from ComboBoxParent when one is
 * set. Each paint measures every item's text, sets the control's height from the total (capped at
 * DropDownHeight), and stacks the items top to bottom. It stores each item's rectangle in side
 * data kept by ObjectCollection and draws the items shifted by the scroll bar's translation. Mouse
 * handlers offer each event to the scroll bar first, then hit-test those stored rectangles with
 * the same shift, so hit testing only works after a paint has laid the items out. Clicks toggle an
 * item's flag, update the index and Text and raise SelectedIndexChanged; hovering sets the same
 * flags for highlighting, and key presses are passed on through RelayKeyPressed.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;


namespace AlraVio
{
    [Bindable(true)]
    [Browsable(false)]
    public class HelperListBox : UserControl
    {
        /// <summary>
        /// When set, its Font is used for every measurement and text draw in place of this
        /// control's own Font.
        /// </summary>
        public MaximComboBox ComboBoxParent { get; set; }

        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            // Setting the index also rewrites every item's selected flag to match, but raises no
            // SelectedIndexChanged; only a mouse click raises that.
            set
            {
                selectedIndex = value;
                SelectSingleItem(selectedIndex);
            }
        }


        void OnKeyPressed(object sender, KeyPressEventArgs e)
        {

            if (RelayKeyPressed != null)
            {
                RelayKeyPressed(sender, e);
            }

        }

        /// <summary>
        /// A public delegate field rather than an event, so outside code may assign it directly;
        /// every KeyPress on this control is forwarded to it with the original sender.
        /// </summary>
        public KeyPressEventHandler RelayKeyPressed;


        /// <summary>
        /// Clears every flag but the chosen index's. An index of -1 or past the end clears every
        /// flag.
        /// </summary>
        private void SelectSingleItem(int index)
        {


            // Items[i] feeds GetItemData, so an item with no side data yet gets a fresh entry here
            // rather than being skipped.
            for (int i = 0; i < this.Items.Count; i++)
            {
                ObjectCollection.ItemData data = Items.GetItemData(Items[i]);
                if (data != null)
                {
                    data.selected = false;
                    if (index == i)
                    {
                        data.selected = true;


                    }
                }


            }

        }

        public event EventHandler SelectedIndexChanged ;

        
        void OnSelectedIndexChanged()
        {

            if (SelectedIndexChanged != null)
            {

                EventArgs e = new EventArgs();

                SelectedIndexChanged(this, e);
            }
        }

    

        [Bindable(true)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedItem { get; set; }        



        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [MergableProperty(false)]
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        [Localizable(true)]
        public ObjectCollection Items
        {
            get
            {

                return items;
            }

        }

        /// <summary>
        /// Keeps the items in a plain list, plus a side table of per-item layout and state.
        /// Equality for Contains, IndexOf and Remove is by ToString text, so two distinct objects
        /// with the same text are treated as one, and a null argument throws when its ToString is
        /// called.
        /// </summary>
        public class ObjectCollection : IList
        {
            /// <summary>
            /// The side table is keyed by each item's GetHashCode value, not by the item itself,
            /// and holds an ItemData for each item that has been looked up.
            /// </summary>
            Dictionary<int, ItemData> hashMap = new Dictionary<int, ItemData>();

            /// <summary>
            /// Never returns null: on a miss it creates an empty ItemData, stores it under the hash
            /// and returns it, so the null checks made by callers never skip an item.
            /// </summary>
            public ItemData GetItemData(object obj)
            {
                if (hashMap.ContainsKey(obj.GetHashCode()))
                {
                    return hashMap[obj.GetHashCode()];
                }
                                
                ItemData id = new ItemData();
                hashMap.Add(obj.GetHashCode(), id);

                return id;
            }

            /// <summary>
            /// The rect is written during painting in unscrolled content coordinates. The selected
            /// flag is set both by hovering and by clicking, and it is what drives the light-blue
            /// fill.
            /// </summary>
            public class ItemData
            {
                public object obj;
                public RectangleF rect;
                public bool selected;
                public bool outlined;


            }

            List<object> items = new List<object>();


            /// <summary>
            /// Appends at the end and returns 0 whatever the item's position.
            /// </summary>
            public int Add(object value)
            {
               
                items.Add(value);
               
                
                return 0;


            }

            public void Clear()
            {
                items.Clear();
            }

            public bool Contains(object value)
            {
                foreach (object o in items)
                {
                    if (o.ToString() == value.ToString())
                    {
                        return true;
                    }
                    
                }

                return false;
                               
            }

            /// <summary>
            /// Returns the position of the first item whose text equals value's text; for example,
            /// with items "a", "b", "b", IndexOf("b") is 1.
            /// </summary>
            public int IndexOf(object value)
            {

                int count = 0;
                foreach (object o in items)
                {
                    if (o.ToString() == value.ToString())
                    {
                        return count;
                    }
                    count++;
                }

                return -1;                
            }

            public void Insert(int index, object value)
            {
                items.Insert(index, value);
            }

            public bool IsFixedSize
            {
                get { return false; }
            }       

            public bool IsReadOnly
            {
                get { return false; }
            }

            /// <summary>
            /// Removes only the first item whose text matches, and does nothing when none does;
            /// Remove leaves the item's side data in place.
            /// </summary>
            public void Remove(object value)
            {

                object rem = null;

                foreach (object o in items)
                {
                    if (o.ToString() == value.ToString())
                    {
                        rem = o;
                        break;
                    }
                  
                }

                if (rem != null)
                {
                    items.Remove(rem);
                }

            }

            public void RemoveAt(int index)
            {
                items.RemoveAt(index);
            }

            public object this[int index]
            {
                get
                {
                    return items[index];
                }
                set
                {
                    items[index] = value;
                }
            }

            public void CopyTo(Array array, int index)
            {
                ((ICollection)items).CopyTo(array, index);
            }

            public int Count
            {
                get { return items.Count; }
            }

            public bool IsSynchronized
            {
                get { return false; }
            }

            public object SyncRoot
            {
                get { return ((ICollection)items).SyncRoot; }
            }

            public System.Collections.IEnumerator GetEnumerator()
            {
                return items.GetEnumerator();
            }


            public void AddRange(object[] p)
            {
                foreach (object obj in p)
                {
                    items.Add(obj);
                }
            }
        }



        /// <summary>
        /// Public field that the Items property returns as it is.
        /// </summary>
        public ObjectCollection items = new ObjectCollection();
        /// <summary>
        /// Owns the scroll offset (scrollTranslation.WindowTranslation) that painting and hit
        /// testing both apply, so the two always use the same shift.
        /// </summary>
        MyScrollBar myScrollBar = new MyScrollBar(MyScrollBar.eLocation.eRight);

        public HorizontalAlignment TextAlign
        {
            get;
            set;
        }
       /// <summary>
       /// -1 means no item is chosen, which leaves every flag cleared.
       /// </summary>
       internal int selectedIndex = -1;

       public HelperListBox()
        {
            // Enables user painting with double buffering, so OnPaint draws everything and
            // WM_PAINT does no separate background erase.
            this.SetStyle(ControlStyles.UserPaint |
    ControlStyles.AllPaintingInWmPaint |
    ControlStyles.OptimizedDoubleBuffer, true);

            this.MouseWheel += new MouseEventHandler(MaximListView_MouseWheel);
            this.KeyPress += new KeyPressEventHandler(HelperListBox_KeyPress);

            this.MouseCaptureChanged += new EventHandler(HelperListBox_MouseCaptureChanged);


            // Cap on the computed height in pixels; a list whose text is taller than this is
            // clipped to 123 and scrolled instead.
            this.DropDownHeight = 123;

           

        }

        void HelperListBox_MouseCaptureChanged(object sender, EventArgs e)
        {
        }

        public int DropDownHeight
        {
            get;
            set;
        }

        void HelperListBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            OnKeyPressed(sender, e);
        }

        /// <summary>
        /// Guards against hooking Parent.Resize twice if InitLayout runs more than once; Parent
        /// must be non-null when it first runs.
        /// </summary>
        bool parentEvent = false;
        protected override void InitLayout()
        {
            if (!parentEvent)
            {
                this.Parent.Resize += new EventHandler(Parent_Resize);
                parentEvent = true;
            }
            base.InitLayout();
        }

        void Parent_Resize(object sender, EventArgs e)
        {

            // Repaints when the parent resizes, because the outline and the item widths come from
            // the current client area.
            Invalidate();
        }

        void MaximListView_MouseWheel(object sender, MouseEventArgs e)
        {


            // A negative Delta (wheel turned toward the user) calls ScrollContentUp, and a
            // positive one calls ScrollContentDown, each by 10.
            if (e.Delta < 0)
            {
                myScrollBar.scrollTranslation.ScrollContentUp(10);

            }
            else
            {
                myScrollBar.scrollTranslation.ScrollContentDown(10);
            }


            myScrollBar.scrollTranslation.ConsoleDebug();
            this.Invalidate();


        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            // Releases the capture that OnMouseDown takes when the scroll bar claims a press, then
            // lets the scroll bar finish its own handling.
            Capture = false;



            myScrollBar.OnMouseUp(mevent);

            pressed = false;

           
        }


        protected override void OnMouseLeave(EventArgs mevent)
        {
            myScrollBar.OnMouseLeave();
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {

            // If the scroll bar takes the press, the mouse is captured so its later moves reach
            // this control even off its edges, and no item is hit-tested.
            if (myScrollBar.OnMouseDown(mevent))
            {
                Capture = true;

                return;
            }

            if (this.ClientRectangle.Contains(mevent.Location))
            {


               

                pressed = true;

                mouseDeltaPoint = mevent.Location;

          





                // Because GetItemData never returns null, count goes up for every item and equals
                // that item's position in Items.
                int count = 0;
                foreach (object val in Items)
                {
                    ObjectCollection.ItemData data = Items.GetItemData(val);

                    if (data != null)
                    {



                        RectangleF rect = new RectangleF(data.rect.X, data.rect.Y, data.rect.Width, data.rect.Height);

                        // Stored rects are in unscrolled coordinates, so they are shifted by the
                        // same translation that painting used before being compared with the mouse
                        // point.
                        rect.Offset(0, myScrollBar.scrollTranslation.WindowTranslation);
                        if (rect.Contains(mevent.Location))
                        {

                            // Toggles rather than sets, so a second click on a selected item
                            // clears it. The index and Text change only when the item becomes
                            // selected, but the event fires either way.
                            data.selected = !data.selected;

                            if (data.selected)
                            {

                                selectedIndex = count;
                                Text = val.ToString();
                            }
                           
                            OnSelectedIndexChanged();


                        }


                        count++;
                    }

                }


                this.Invalidate();

            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // While the scroll bar handles the move (for example, dragging its handle), hover
            // highlighting is skipped.
            if (myScrollBar.OnMouseMove(e))
            {
                this.Invalidate();


                return;
            }


            bool needUpdate = false;

            // Each item's flag is made to match whether the pointer is over it, and needUpdate
            // records whether any flag changed so that repaints happen only on change.
            foreach (object val in Items)
            {
                ObjectCollection.ItemData data = Items.GetItemData(val);

                if (data != null)
                {

                    RectangleF rect = new RectangleF(data.rect.X, data.rect.Y,data.rect.Width,data.rect.Height);
                    rect.Offset(0, myScrollBar.scrollTranslation.WindowTranslation);
                    if (rect.Contains(e.Location))
                    {
                        if (!data.selected)
                        {
                            needUpdate = true;
                            data.selected = true;
                        }
                    }
                    else
                    {
                        if (data.selected)
                        {
                            needUpdate = true;
                            data.selected = false;
                        }
                    }
                }

            }


            if (needUpdate)
            {
                Invalidate();
                return;
            }
        }

       


        /// <summary>
        /// Sums the measured text height of every item and caps the sum at DropDownHeight. For
        /// example, 3 items of 15 px give 45, but 10 such items give 150, which is cut to 123 by
        /// default. An empty list uses the height of one measured sample line, so the outline still
        /// has a visible height.
        /// </summary>
        internal int CalculateHeight()
        {
            float height = 0;

            int ret = 0;

             ObjectCollection items = this.Items;

             // A temporary Graphics is needed because this is called outside painting; it is
             // disposed once measuring ends.
             Graphics g = this.CreateGraphics();

            if (items.Count  != 0)
            {
                foreach (object o in items)
                {
                    string text = o.ToString();
                    SizeF s = g.MeasureString(text,    this.ComboBoxParent != null ? this.ComboBoxParent.Font : this.Font);
                    height += s.Height;
                }

            }
            else
            {
                SizeF s = g.MeasureString("AAA",    this.ComboBoxParent != null ? this.ComboBoxParent.Font : this.Font);
                height += s.Height;
            }
            g.Dispose();


            int h = (int)height;
            if (h < DropDownHeight)
            {
                ret = h;
            }
            else
            {
                ret = DropDownHeight;
            }

            return ret;

        }
        /// <summary>
        /// Applies the computed height to the control, so the drop-down fits its items before it is
        /// first painted.
        /// </summary>
        internal void CalculateSize()
        {
            int size = CalculateHeight();
            this.Height = size;

        }

        bool pressed;
        Point mouseDeltaPoint;

        protected void DrawControl(Graphics graphics, Rectangle controlRectangle)
        {
            Color outlineColor = Color.FromArgb(206,206,206);
            Color borderColor = outlineColor;


            GraphicsPath path = new GraphicsPath();

            // Height is recomputed and set on every paint, so adding or removing items resizes the
            // control at the next repaint.
            int height = CalculateHeight();

            this.Height = height;

            // Only Bottom is read from this rectangle, and it equals the client area's bottom
            // edge.
            Rectangle scrollRect = new Rectangle(this.ClientRectangle.Right, this.ClientRectangle.Top, this.ClientRectangle.Right, this.ClientRectangle.Height);
            // r is the corner diameter for the rounded outline; the arcs at each corner are r by
            // r.
            int r = 10;
            path.StartFigure();
            path.AddArc(0, 0, r, r, 180, 90);
            path.AddLine(ClientRectangle.Left + r, ClientRectangle.Top, ClientRectangle.Right  , ClientRectangle.Top);
            path.AddArc(ClientRectangle.Right - (r + 1), ClientRectangle.Top, r, r, 270, 90);
            path.AddLine(ClientRectangle.Right, ClientRectangle.Top, ClientRectangle.Right, ClientRectangle.Bottom);
            path.AddLine(ClientRectangle.Right - 1, ClientRectangle.Top, ClientRectangle.Right - 1, scrollRect.Bottom - (r + 1));
            path.AddArc(ClientRectangle.Right - (r + 1), scrollRect.Bottom - (r + 1), r, r, 0, 90);
            path.AddArc(ClientRectangle.Left, scrollRect.Bottom - (r + 1), r, r, 90, 90);
            path.AddLine(ClientRectangle.Left, ClientRectangle.Top + 5, ClientRectangle.Left, scrollRect.Bottom - (r + 1));




            using (Pen borderPen = new Pen(borderColor, 1))
            {
                graphics.DrawPath(borderPen, path);
            }
            path.Dispose();


            // An empty list still gets its outline but no items and no scroll bar.
            if (Items.Count == 0)
            {
                return;
            }


            //scroll stuff, relies on height calculation above

            Matrix translateMatrix = new Matrix();
            // From here on, items are drawn in content coordinates, and the transform moves them
            // by the scroll offset.
            translateMatrix.Translate(0, myScrollBar.scrollTranslation.WindowTranslation);
            graphics.Transform = translateMatrix;
            translateMatrix.Dispose();


            float xline = 0;
            float yline = 0;


            float totalHeight = 0;

            foreach (object obj in Items)
            {
                string text = obj.ToString();

                SizeF stringSize = graphics.MeasureString(text, this.ComboBoxParent != null ? this.ComboBoxParent.Font : this.Font);

                ObjectCollection.ItemData data = Items.GetItemData(obj);

                if (data != null)
                {


                    // Every item spans the full control width and its own text height, stacked
                    // directly under the previous item; when the scroll bar shows, its width is
                    // taken off so hover and click regions stop short of it.
                    data.rect = new RectangleF(xline, yline, controlRectangle.Width, stringSize.Height);

                    if (myScrollBar.Visible)
                    {
                        data.rect.Width -= myScrollBar.ScrollBarWidth;
                    }



                    Color backColor = this.BackColor;

                    if (data.selected)
                    { 

                        backColor = Color.LightBlue;

                        using (Brush b = new SolidBrush(backColor))
                        {
                            graphics.FillRectangle(b, data.rect);
                    }
                }

                 


                    float stExtra = 0;
                    float stBackExtra = 0;

                    // Centre-alignment offset, from the control's own width. Left and Right
                    // alignment add no offset.
                    float x = (this.Width + stBackExtra * 2 - 1 * 27 + 0) / 2 - 0;

                    switch (this.TextAlign)
                    {


                        case HorizontalAlignment.Center:
                            stExtra = x - stringSize.Width / 2;
                            break;
                        case HorizontalAlignment.Left:
                            break;
                        case HorizontalAlignment.Right:
                            break;

                    }



                    Color col = System.Drawing.Color.Black;

                    // Text turns light gray when the parent is disabled, so Parent must be
                    // non-null while painting.
                    if (!Parent.Enabled)
                    {
                        col = System.Drawing.Color.LightGray;
                    }
                    using (Brush textBrush = new SolidBrush(col))
                    {

                        // Text starts 3 px in from the left edge of its row, plus any centring
                        // offset.
                        graphics.DrawString(text, this.ComboBoxParent != null ? this.ComboBoxParent.Font : this.Font, textBrush, xline + 3 + stExtra, yline);


                    }
                    yline += stringSize.Height;
                    totalHeight += stringSize.Height;
                }
            }


            // The transform is cleared so the scroll bar is drawn fixed in client coordinates and
            // does not scroll with the content.
            graphics.ResetTransform();
            graphics.ResetClip();


            {
                // The content rectangle has the full unclipped item height, and it is passed with
                // the client area so the scroll bar can size its handle from the two.
                Rectangle rekt = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, (int)totalHeight);
                myScrollBar.SizeScrollBarHandleNode(ClientRectangle, rekt);
                myScrollBar.Draw(graphics, ClientRectangle);
            }
            


        }


        protected override void OnClientSizeChanged(EventArgs e)
        {
            // The scroll bar is given the new client area before the base class raises
            // ClientSizeChanged.
            myScrollBar.Resize(ClientRectangle);
            base.OnClientSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics graphics = pevent.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;



            Color bgcol = Color.White;
            // Fills the whole area with white each paint; only selected rows get their own fill on
            // top.
            graphics.Clear(bgcol);

            DrawControl(graphics, this.ClientRectangle);
        }

        /// <summary>
        /// Has the same effect as SelectSingleItem(-1), but it leaves selectedIndex unchanged.
        /// </summary>
        internal void ClearAllSelected()
        {


            for (int i = 0; i < this.Items.Count; i++)
            {
                ObjectCollection.ItemData data = Items.GetItemData(Items[i]);
                if (data != null)
                {
                    data.selected = false;
                    
                }
            }
        }
    }
}
