/*
 * A single-line value editor that a host control drives by forwarding paint, key, focus and timer
 * events, and that calls back through the invalidateHost, editingDone and TextChanged delegates.
 * Keys arrive through ProcessCmdKey, become eExtendedKey codes in ExtendedKeyPressed, and typed
 * characters are filtered by ProcessInputCharacters against ValueType before being inserted into
 * text at cursorCharacterPosition. StartEditing and EndEditing bracket an edit session: they start
 * and stop the blink timer, and on exit the text is normalized by a round trip through
 * StringToValue and ValueToString. OnPaint lays out the text rectangle, measures each character
 * and draws the text, plus the cursor while editing. The timer must be supplied before
 * StartEditing, and ValueType should be set before Value, because both conversions read it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;

//************************************************************************************
// Helper Objects
//************************************************************************************

namespace AlraVio
{
    public class HelperLineEditor
    {
        #region Private member data

        /// <summary>
        /// Index in text where the next character is inserted; it runs from 0 to text.Length, and
        /// the Left and Right keys clamp it to that range.
        /// </summary>
        private int cursorCharacterPosition;
        private Rectangle clientRectangle;
        /// <summary>
        /// Recomputed on every OnPaint by CalculateTextRectangle; CalculateCursorPoint and Update
        /// both measure against it, so they depend on the last paint.
        /// </summary>
        private RectangleF textRectangle;

        /// <summary>
        /// Drives cursor blinking. StartEditing calls Interval and Start on it and EndEditing calls
        /// Stop, so it must be non-null before either is called.
        /// </summary>
        private Timer externalTimer;

        /// <summary>
        /// Raised through InvalidateHost after any change that needs a repaint.
        /// </summary>
        public EventHandler invalidateHost;
        public EventHandler editingDone;
        /// <summary>
        /// Toggled by timer_Tick; OnPaint draws the cursor only in the eOn state.
        /// </summary>
        private sBlinkState cursorBlink_OnState;

        public Color textColor;

        public bool ReadOnly { get; set; }
        public HorizontalAlignment TextAlign { get; set; }
        public eValueType ValueType { get; set; }

        public Timer ExternalTimer { set { externalTimer = value; } }
        public Rectangle ClientRectangle { get { return clientRectangle; } set { clientRectangle = value; } }

        /// <summary>
        /// Converts between text and an int using the current ValueType, so changing ValueType
        /// changes how the same text is read.
        /// </summary>
        public int Value
        {
            get
            {
                // Reading the value of an empty editor also writes "0" back into text, so the
                // getter has a side effect.
                if (string.IsNullOrEmpty(text))
                    text = "0";
                int value = StringToValue(text);
                return value;
            }

            // Formats with the current ValueType; for Character or String, ValueToString has no
            // case and the text becomes empty.
            set { text = ValueToString(value); }
        }

        public string Text { get { return text; } set { text = value; } }
        public bool KeyboardEditMode { get { return keyboardEditMode; } }
        #endregion

        /// <summary>
        /// Win32 key-down message id, compared against Message.Msg in ProcessCmdKey.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;

        private string text = "";
        /// <summary>
        /// Blink interval in milliseconds, applied to the external timer by StartEditing.
        /// </summary>
        private int CURSORBLINKRATE = 500;
        private Color highlightColor = Color.FromArgb(51, 153, 255);
        private SelectedRange selectedRange = new SelectedRange();
        private List<CharacterAttribute> characterAttributesList = new List<CharacterAttribute>();

        object parent; // parent of line editor!
        #region enum

        public enum eTimerSpeed
        {
            eFast,
            eSlow
        }

        public enum eValueType
        {
            Decimal,
            Hex,
            Binary,
            Character,
            String
        }

        private enum sBlinkState
        {
            eOff,
            eOn
        }

        public enum eExtendedKey
        {
            eKey_Up,
            eKey_Down,
            eKey_Left,
            eKey_Right,
            eKey_BackSpace,
            eKey_Character,
            eKey_Return
        }

        #endregion

        #region constructors

        /// <summary>
        /// Starts with empty text, the cursor shown as on, editing allowed and centered alignment.
        /// </summary>
        public HelperLineEditor(RectangleF textRectangle, Timer externalTimer, object parent)
        {
            this.parent = parent;
            this.textRectangle = textRectangle;
            this.externalTimer = externalTimer;

            cursorBlink_OnState = sBlinkState.eOn;
            Thousands = false;
            ReadOnly = false;
            TextAlign = HorizontalAlignment.Center;
        }

        /// <summary>
        /// The Value setter runs with the default Decimal type, so the editor starts with the
        /// value as decimal text.
        /// </summary>
        public HelperLineEditor(RectangleF textRectangle, Timer externalTimer, int value, object parent)
        {
            this.parent = parent;
            this.text = "";
            Value = value;
            this.textRectangle = textRectangle;
            this.externalTimer = externalTimer;

            cursorBlink_OnState = sBlinkState.eOn;
            Thousands = false;
            ReadOnly = false;
        }
        #endregion

        #region Misc
        /// <summary>
        /// Writes the low span bits of val as '0'/'1' characters, most significant first. The mask
        /// stays fixed on bit span-1 while val shifts left, so each bit passes under the mask in
        /// turn; with val 5 and span 8 the result is "00000101".
        /// </summary>
        private string HexToBinaryAscii(uint val, int span)
        {
            StringBuilder sb = new StringBuilder();
            // With span 8 the mask is 0x80; span must be between 1 and 32 for the shift to make
            // sense.
            uint and = (uint) (1 << (span - 1));

            for (int i = 0; i < span; ++i)
            {
                if ((val & and) == and)
                    sb.Append('1');
                else
                    sb.Append('0');
                val <<= 1;
            }
            return sb.ToString();

        }


        public bool Thousands { get; set; }
        /// <summary>
        /// Renders val in the current ValueType: Decimal as plain digits (or grouped when Thousands
        /// is set), Hex in upper case without a prefix, Binary as exactly 8 bits. Character and
        /// String return an empty string.
        /// </summary>
        public string ValueToString(int val)
        {
            string ret = string.Empty;
            switch (ValueType)
            {
                case eValueType.Decimal:
                    ret = val.ToString();
                    if (Thousands)
                    {
                        // "N" adds group separators and two decimals, and the Substring drops the
                        // last three characters; under a culture with ',' groups and '.' decimals,
                        // 1234567 becomes "1,234,567.00" and then "1,234,567".
                        ret = val.ToString("N");
                        ret = ret.Substring(0, ret.Length - 3);
                    }

                    break;

                case eValueType.Hex:
                    ret = val.ToString("X");
                    break;

                case eValueType.Binary:
                    // Only the low 8 bits are shown, so 300 renders as "00101100".
                    ret = HexToBinaryAscii((uint) val, 8);
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Parses a '0'/'1' string from its rightmost character, so mask is the bit position of the
        /// current character; "101" gives 5. Any other character returns false, and value keeps the
        /// bits gathered up to that point.
        /// </summary>
        private bool BinaryAsciiToHex(string str, out uint value)
        {
            value = 0;
            int mask = 0;
            for (int j = str.Length - 1; j >= 0; j--)
            {
                switch (str[j])
                {
                    case '0':
                        mask++;
                        break;

                    case '1':
                        value |= ((uint) (1 << mask));
                        mask++;
                        break;

                    default:

                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Parses str according to ValueType. Decimal drops '.' and ',' before parsing, so "1,234"
        /// gives 1234.
        /// </summary>
        public int StringToValue(string str)
        {
            // int.TryParse sets val to 0 when it fails, so a failed Decimal or Hex parse yields 0;
            // -1 remains only for Character and String, which have no case.
            int val = -1;
            switch (ValueType)
            {
                case eValueType.Decimal:
                    StringBuilder sb = new StringBuilder();
                    foreach (char c in str)
                    {
                        if (c == '.' || c == ',')
                            continue;
                        sb.Append(c);
                    }
                    if (!int.TryParse(sb.ToString(), out val))
                        break;
                    break;

                case eValueType.Hex:
                    // Parses digits 0-9 and A-F without any "0x" prefix, so "FF" gives 255.
                    if (!int.TryParse(str, System.Globalization.NumberStyles.HexNumber, null, out val))
                        break;
                    break;

                case eValueType.Binary:
                    uint tmp = 0;
                    // The success flag is not checked; val takes whatever bits were accumulated.
                    BinaryAsciiToHex(str, out tmp);
                    val = (int) tmp;
                    break;
            }

            return val;
        }

        /// <summary>
        /// Places the measured text inside clientRectangle by TextAlign and centers it vertically.
        /// The result is widened by 2 pixels on each side.
        /// </summary>
        private Rectangle CalculateTextRectangle(Graphics graphics, Font font, string str)
        {
            // The +4 shifts the horizontal center 2 pixels to the right of the client center when
            // text is present.
            float centerX = clientRectangle.Left + ((clientRectangle.Width + 4) / 2.0f);
            float centerY = clientRectangle.Top + (clientRectangle.Height / 2.0f);

            Rectangle rectangle = Rectangle.Empty;
            SizeF sizef = SizeF.Empty;
            if (!string.IsNullOrEmpty(str))
            {
                sizef = graphics.MeasureString(str, font);

                float halfWidth = sizef.Width / 2.0f;
                float halfHeight = sizef.Height / 2.0f;

                rectangle = new Rectangle((int) (centerX - halfWidth), (int) (centerY - halfHeight), (int) sizef.Width, (int) sizef.Height);
                switch (TextAlign)
                {
                    case HorizontalAlignment.Left:
                        // Left alignment starts 5 pixels inside the client edge; Right alignment
                        // ends 2 pixels inside it.
                        rectangle = new Rectangle(clientRectangle.Left + 2 + 3, (int) (centerY - halfHeight), (int) sizef.Width, (int) sizef.Height);
                        break;

                    case HorizontalAlignment.Right:
                        rectangle = new Rectangle(clientRectangle.Right - ((int) sizef.Width) - 2, (int) (centerY - halfHeight), (int) sizef.Width,
                                                  (int) sizef.Height);
                        break;

                    case HorizontalAlignment.Center:
                        break;
                }
                rectangle.Inflate(2, 0);
            }

            else
            {
                // For empty text, a 2-pixel-wide box at the client center, sized to the height of
                // a digit and widened by Inflate to 6 pixels, keeps a place for the cursor.
                centerX = clientRectangle.Left + ((clientRectangle.Width) / 2.0f);
                centerY = clientRectangle.Top + (clientRectangle.Height / 2.0f);

                sizef = graphics.MeasureString("8", font);

                float halfHeight = sizef.Height / 2.0f;
                rectangle = new Rectangle((int) centerX, (int) (centerY - halfHeight), 2, (int) sizef.Height);
                rectangle.Inflate(2, 0);
            }

            return rectangle;
        }

        /// <summary>
        /// Returns a zero-width rectangle, a vertical line from the top of textRectangle down one
        /// line height, at the x position after the first characterPosition characters. Positions
        /// past the end are clamped to text.Length.
        /// </summary>
        private RectangleF CalculateCursorPoint(Graphics graphics, Font font, int characterPosition)
        {
            if (characterPosition > text.Length)
                characterPosition = text.Length;

            string l;
            SizeF sizef;
            if (characterPosition != 0)
            {
                l = text.Substring(0, characterPosition);

                sizef = graphics.MeasureString(l, font);
            }

            else
            {
                sizef = graphics.MeasureString("8", font);
                // At position 0 a width of 3 cancels the -3 below, so the cursor sits on the left
                // edge of textRectangle.
                sizef.Width = 3;
            }

            PointF point = new PointF(textRectangle.Left + sizef.Width - 3, textRectangle.Top);

            float height = sizef.Height;
            RectangleF rect = RectangleF.FromLTRB(point.X, point.Y, point.X, point.Y + height);

            return rect;
        }

        /// <summary>
        /// Rebuilds characterAttributesList with one measured rectangle per character. The text is
        /// processed in chunks of at most 20 characters, which keeps each StringFormat within the
        /// GDI+ limit of 32 measurable ranges.
        /// </summary>
        public void Update(Graphics graphics, Font font)
        {
            characterAttributesList.Clear();


            List<string> subs = new List<string>();
            string f = null;

            f = string.Copy(text);
            while (f.Length > 0)
            {
                // A 45-character text becomes chunks of 20, 20 and 5.
                int b = 20; // how many character to collect
                if (f.Length < 20)
                    b = f.Length; // ther's not many, so us them all  
                string d = f.Substring(0, b); // strip off this part...
                f = f.Remove(0, b); // get rid of used characters
                subs.Add(d); // put this chunk on the accumulated list
            }


            foreach (string x in subs)
            {
                List<CharacterRange> ranges = new List<CharacterRange>();

                for (int i = 0; i < x.Length; i++)
                {
                    CharacterRange cr = new CharacterRange(i, 1);

                    ranges.Add(cr);
                }

                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Near;
                format.SetMeasurableCharacterRanges(ranges.ToArray());

                // Each chunk is measured from the origin of textRectangle, so rectangles in later
                // chunks start again at its left edge.
                Region[] regions = graphics.MeasureCharacterRanges(x, font, textRectangle, format);
                format.Dispose();


                for (int y = 0; y < x.Length; y++)
                {
                    f = x.Substring(y, 1);
                    RectangleF r = regions[y].GetBounds(graphics);

                    CharacterAttribute ca = new CharacterAttribute { rect = r, value = f };
                    characterAttributesList.Add(ca);
                }
            }
        }


        /// <summary>
        /// Text rectangle layout comes first, because Update and the cursor placement both read
        /// textRectangle.
        /// </summary>
        internal void OnPaint(Graphics graphics, Font font)
        {
            textRectangle = CalculateTextRectangle(graphics, font, text);



            Update(graphics, font);

            // Draw Text
            using (var solidBrush = new SolidBrush(textColor))
            {
                StringFormat format;

                format = new StringFormat();
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Near;
                graphics.DrawString(text, font, solidBrush, textRectangle);



                // Draw Cursor
                if ((keyboardEditMode) && (cursorBlink_OnState == sBlinkState.eOn))
                {
                    // The cursor is drawn only while editing and during the on phase of the blink.
                    using (var p1 = new Pen(Color.Black))
                    {
                        RectangleF rectF = CalculateCursorPoint(graphics, font, cursorCharacterPosition);

                        graphics.DrawLine(p1, rectF.Left, rectF.Top, rectF.Right, rectF.Bottom);
                    }
                }
            }
        }

        /// <summary>
        /// Alternates the cursor between on and off on each tick and asks the host to repaint;
        /// outside edit mode it does nothing.
        /// </summary>
        public void timer_Tick(object sender, EventArgs e)
        {
            if (!KeyboardEditMode)
                return;

            if (cursorBlink_OnState == sBlinkState.eOn)
                cursorBlink_OnState = sBlinkState.eOff;

            else
                cursorBlink_OnState = sBlinkState.eOn;

            InvalidateHost();
        }

        internal bool ExtendedKeyPressed(eExtendedKey extendedKey)
        {
            return ExtendedKeyPressed(extendedKey, 0);
        }

        /// <summary>
        /// Applies one navigation, delete, confirm or character key and returns true when the key
        /// was handled. Up, Down and unknown codes fall to default and return false, but a repaint
        /// is still requested.
        /// </summary>
        internal bool ExtendedKeyPressed(eExtendedKey extendedKey, int character)
        {
            // A read-only editor consumes no keys and changes nothing.
            if (ReadOnly)
                return false;

            bool ret = true;

            switch (extendedKey)
            {
                // Arrow Key "Left"
                case eExtendedKey.eKey_Left:
                    cursorCharacterPosition--;
                    if (cursorCharacterPosition < 0)
                        cursorCharacterPosition = 0;
                    break;

                    // Arrow Key "Right"
                case eExtendedKey.eKey_Right:
                    cursorCharacterPosition++;

                    if (cursorCharacterPosition > text.Length)
                        cursorCharacterPosition = text.Length;

                    break;

                // Character Remove from back (backspace)
                case eExtendedKey.eKey_BackSpace:
                    {
                        // With the cursor at the start there is nothing before it to delete.
                        if (cursorCharacterPosition == 0)
                            break;

                        int removeIndex = cursorCharacterPosition - 1;

                        // Removes the character to the left of the cursor, then moves the cursor
                        // back onto the gap.
                        text = text.Remove(removeIndex, 1);


                        cursorCharacterPosition--;
                        if (cursorCharacterPosition < 0)
                            cursorCharacterPosition = 0;
                    }
                    break;


                case eExtendedKey.eKey_Character:
                    ret = ProcessInputCharacters((char)character);
                    break;

                case eExtendedKey.eKey_Return:
                    // EndEditing runs first so editingDone handlers see the normalized text and
                    // edit mode already off.
                    EndEditing();
                    OnEditingDone();
                    break;

                default:
                    ret = false;
                    break;
            }

            InvalidateHost();
            return ret;
        }

        /// <summary>
        /// Accepts a character only if it fits ValueType, inserts it at the cursor and advances the
        /// cursor. Binary takes 0/1, Hex takes 0-9 and A-F (lower case is raised), Decimal takes
        /// digits plus comma and period, and String takes nothing here.
        /// </summary>
        private bool ProcessInputCharacters(char character)
        {
            bool ret = false;

            switch (ValueType)
            {
                case eValueType.Binary:
                    if (character == '0' || character == '1')
                        ret = true;
                    break;

                case eValueType.Hex:
                    character = char.ToUpper(character);

                    if (character >= '0' && character <= '9')
                        ret = true;

                    if (character >= 'A' && character <= 'F')
                        ret = true;
                    break;

                case eValueType.Decimal:
                    // ProcessCmdKey passes Keys.Oemcomma (188) and Keys.OemPeriod (190) unchanged;
                    // as chars these are '¼' and '¾', which the inner switch maps to ',' and '.'.
                    if (character == 188 || character == 190)
                    {
                        switch (character)
                        {
                            case '¼':
                                character = ',';
                                break;

                            case '¾':
                                character = '.';
                                break;
                        }

                        ret = true;
                    }

                    else
                    {
                        character = char.ToUpper(character);

                        if (character >= '0' && character <= '9')
                            ret = true;
                    }
                    break;

                // String input goes through OnKeyPress instead.
                case eValueType.String:
                    ret = false;
                    break;
            }
            if (ret)
            {
                text = text.Insert(cursorCharacterPosition, character.ToString());
                cursorCharacterPosition++;
            }

            return ret;
        }

        /// <summary>
        /// For String editors only, inserts the typed KeyChar at the cursor without filtering;
        /// other types receive characters through ProcessCmdKey.
        /// </summary>
        public void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            switch (ValueType)
            {
                case eValueType.String:
                    text = text.Insert(cursorCharacterPosition, e.KeyChar.ToString());
                    cursorCharacterPosition++;
                    break;
            }
        }

        /// <summary>
        /// Raised after Return has ended editing.
        /// </summary>
        internal void OnEditingDone()
        {
            if (editingDone != null)
            {
                var args = new EventArgs();
                editingDone(this, args);
            }
        }

        internal void InvalidateHost()
        {
            if (invalidateHost != null)
            {
                var args = new EventArgs();
                invalidateHost(this, args);
            }
        }

        /// <summary>
        /// Always parses text as decimal, whatever ValueType is, and returns -1 when parsing fails.
        /// </summary>
        internal int ToValue()
        {
            int val;
            if (int.TryParse(text, out val))
                return val;

            return -1;
        }

        internal bool ProcessCmdKey(Message msg, Keys keyData)
        {
            // Maps key-down virtual-key codes to editor keys. NumPad codes are shifted onto ASCII
            // digits, so NumPad7 (103) becomes 103 - 96 + 48 = 55, which is '7'. D0-D9 and A-F
            // already equal their ASCII characters and are passed through, as are the OEM comma
            // and period codes. Any other message or key returns false so the host can process it.
            if (msg.Msg == WM_KEYDOWN)
            {
                if (msg.WParam.ToInt32() == (int) Keys.Right)
                    return ExtendedKeyPressed(eExtendedKey.eKey_Right);

                if (msg.WParam.ToInt32() == (int) Keys.Left)
                    return ExtendedKeyPressed(eExtendedKey.eKey_Left);

                if (msg.WParam.ToInt32() == (int) Keys.Up)
                    return ExtendedKeyPressed(eExtendedKey.eKey_Up);


                if (msg.WParam.ToInt32() == (int) Keys.Down)
                    return ExtendedKeyPressed(eExtendedKey.eKey_Down);


                if (msg.WParam.ToInt32() == (int) Keys.Back)
                    return ExtendedKeyPressed(eExtendedKey.eKey_BackSpace);

                if (msg.WParam.ToInt32() == (int) Keys.Enter)
                    return ExtendedKeyPressed(eExtendedKey.eKey_Return);

                // KEYPAD
                if (msg.WParam.ToInt32() >= (int) Keys.NumPad0 && msg.WParam.ToInt32() <= (int) Keys.NumPad9)
                    return ExtendedKeyPressed(eExtendedKey.eKey_Character, msg.WParam.ToInt32() - (int) Keys.NumPad0 + 48);

                // NUmer
                if (msg.WParam.ToInt32() >= (int) Keys.D0 && msg.WParam.ToInt32() <= (int) Keys.D9)
                    return ExtendedKeyPressed(eExtendedKey.eKey_Character, msg.WParam.ToInt32());

                if (msg.WParam.ToInt32() == (int) Keys.Oemcomma || msg.WParam.ToInt32() == (int) Keys.OemPeriod)
                    return ExtendedKeyPressed(eExtendedKey.eKey_Character, msg.WParam.ToInt32());

                if (msg.WParam.ToInt32() >= (int) Keys.A && msg.WParam.ToInt32() <= (int) Keys.F)
                    return ExtendedKeyPressed(eExtendedKey.eKey_Character, msg.WParam.ToInt32());
            }
            return false;
        }

        /// <summary>
        /// Ends an active session when focus leaves; outside edit mode nothing happens.
        /// </summary>
        internal void LostFocus()
        {
            if (keyboardEditMode)
            {
                EndEditing();
            }
        }

        #endregion

        #region Inner Class - Cluster
        //***********************************************************************
        // Helper Classes
        //***********************************************************************
        private class CharacterAttribute
        {
            public RectangleF rect;
            public string value;
        }

        private class SelectedRange
        {
            public int begin;
            public int end;
        }

        #endregion

        #region Accessors
        private bool keyboardEditMode;

        public void KeyDown(object sender, KeyEventArgs e)
        {
            if (KeyboardEditMode == false)
                return;
        }

        public System.EventHandler TextChanged { get; set; }
        private void OnTextChanged()
        {
            if (TextChanged != null)
                TextChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Begins an edit session unless ReadOnly. It records the starting text for the change
        /// check in EndEditing, puts the cursor at the end, shows the cursor and starts the blink
        /// timer.
        /// </summary>
        public void StartEditing()
        {
            if (ReadOnly)
            {
                return;
            }


            beginningString = text;
            keyboardEditMode = true;
            cursorCharacterPosition = text.Length;
            cursorBlink_OnState = sBlinkState.eOn;

            externalTimer.Interval = CURSORBLINKRATE;
            externalTimer.Start();

            InvalidateHost();
        }

        private string beginningString;

        /// <summary>
        /// Leaves edit mode, stops blinking and repaints. TextChanged is raised only when the final
        /// text differs from the text recorded at StartEditing.
        /// </summary>
        public void EndEditing()
        {

            // Numeric text is normalized by parsing and reformatting; in Decimal, "007" becomes
            // "7" and empty text becomes "0".
            if (ValueType != eValueType.String && ValueType != eValueType.Character)
                text = ValueToString(Value);

            keyboardEditMode = false;
            externalTimer.Stop();
            cursorBlink_OnState = sBlinkState.eOff;

            InvalidateHost();

            // If StartEditing never ran, beginningString is null and any text counts as changed.
            if (beginningString != text)
            {
                this.OnTextChanged();
            }
        }

        #endregion
    }
}
