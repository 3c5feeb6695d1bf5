/*
 * Data holders for a custom list view. An item carries its text, checked state, index, font,
 * colour and a list of sub-items. Each sub-item carries its own text, colours, font, bounds, name
 * and tag. A separate argument class bundles what an owner-draw handler needs for one sub-item:
 * graphics, bounds, item, sub-item, row and column indices, header and state. The properties only
 * store values; none of them validate or react to changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AlraVio
{
    public class MaximListViewItem
    {
        /// <summary>
        /// Public and created empty, so callers add sub-items to it directly. The item's
        /// constructors do not add to it or set the sub-items' owner.
        /// </summary>
        public List<MaximListViewSubItem> SubItems = new List<MaximListViewSubItem>();

        public class MaximListViewSubItem
        {
            /// <summary>
            /// Set only by the two constructors that take an owner; the others leave it null.
            /// </summary>
            MaximListViewItem owner;

            public MaximListViewSubItem()
            {

            }
            public MaximListViewSubItem(string text)
            {
                Text = text;
            }
            public MaximListViewSubItem(MaximListViewItem owner, string text)
            {
                this.owner = owner;
                this.Text = text;
            }
            /// <summary>
            /// Copies every argument as given, with no null checks on the font.
            /// </summary>
            public MaximListViewSubItem(MaximListViewItem owner, string text, Color foreColor,
                        Color backColor, Font font)
            {
                this.owner = owner;
                Text = text;
                BackColor = backColor;
                Font = font;
                ForeColor = foreColor;
            }

            public Color BackColor { get; set; }
            [System.ComponentModel.Browsable(false)]
            public Rectangle Bounds { get; set; }
            [System.ComponentModel.Localizable(true)]
            public Font Font { get; set; }
            public Color ForeColor { get; set; }
            [System.ComponentModel.Localizable(true)]
            public string Name { get; set; }
            [System.ComponentModel.DefaultValue("")]
            [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.StringConverter))]
            [System.ComponentModel.Localizable(false)]
            [System.ComponentModel.Bindable(true)]
            public object Tag { get; set; }
            [System.ComponentModel.Localizable(true)]
            public string Text { get; set; }
        }

        public MaximListViewItem()
        {
        }
        public MaximListViewItem(string text)
        {
            Text = text;
        }

        public bool Checked { get; set; }
        public string Text { get; set; }
        public int Index { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
    }

    internal class MaximDrawListViewSubItemEventArgs : EventArgs
    {
        /// <summary>
        /// itemState arrives as the Windows Forms ListViewItemStates and is cast to
        /// WelrevexListViewItemStates. An enum cast keeps the numeric value, so the flags carry
        /// across bit for bit.
        /// </summary>
        public MaximDrawListViewSubItemEventArgs(Graphics graphics, Rectangle bounds, MaximListViewItem item,
            MaximListViewItem.MaximListViewSubItem subItem, int itemIndex, int columnIndex, ColumnHeader header,
            ListViewItemStates itemState)
        {
            Graphics = graphics;
            Bounds = bounds;
            Item = item;
            SubItem = subItem;
            ItemIndex = itemIndex;
            ColumnIndex = columnIndex;
            Header = header;
            ItemState = (WelrevexListViewItemStates)itemState;
        }

        public Rectangle Bounds { get; set; }
        public int ColumnIndex { get; set; }
        /// <summary>
        /// The constructor does not set this, so it starts false.
        /// </summary>
        public bool DrawDefault { get; set; }
        public Graphics Graphics { get; set; }
        public ColumnHeader Header { get; set; }
        public MaximListViewItem Item { get; set; }
        public int ItemIndex { get; set; }
        public WelrevexListViewItemStates ItemState { get; set; }
        public MaximListViewItem.MaximListViewSubItem SubItem { get; set; }

        public void DrawBackground()
        {

        }
        public void DrawFocusRectangle(Rectangle bounds)
        {

        }
        public void DrawText()
        {

        }
        public void DrawText(TextFormatFlags flags)
        {

        }
    }
}
