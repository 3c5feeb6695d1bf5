using System.Drawing;

namespace AlraVio
{
    /// <summary>
    /// Places a measured text box relative to an anchor point for DrawString.
    /// </summary>
    public class TextLayoutHelper2
    {
        public enum eTextRectPosition { eTopCenter, eTopLeft, eTopRight, eBottomCenter, eBottomLeft, eBottomRight };

        public static Rectangle BuildTextRectangle(Graphics graphics, Font font, string str, Point pt, eTextRectPosition position)
        {
            // Figure out where to put the line

            SizeF size = graphics.MeasureString(str, font);

            // Width gets 10 spare pixels so text is not wrapped, but centring below uses the
            // measured width only.
            Rectangle rect = new Rectangle(pt.X, pt.Y, (int)size.Width + 10, (int)(size.Height));

            switch (position)
            {
                case eTextRectPosition.eTopCenter:
                    rect.Offset(-(int)(size.Width / 2), 0);
                    break;

                case eTextRectPosition.eBottomCenter:
                    // Bottom centre: the anchor ends up under the middle of the text's lower edge.
                    rect.Offset(-(int)(size.Width / 2), -(int)(size.Height));
                    break;

                // Top-left leaves the box with its top-left corner at the anchor; right positions
                // end the text at the anchor, bottom positions put its lower edge there.
                case eTextRectPosition.eTopRight:
                    rect.Offset(-(int)(size.Width), 0);
                    break;

                case eTextRectPosition.eBottomLeft:
                    rect.Offset(0, -(int)(size.Height));
                    break;

                case eTextRectPosition.eBottomRight:
                    rect.Offset(-(int)(size.Width), -(int)(size.Height));
                    break;
            }

            return rect;
        }
    }
}
