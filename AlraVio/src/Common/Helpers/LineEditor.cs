/*
 * Edits and paints a single line of numeric text inside a host control, keeping the text, an
 * insertion index and a blink state. StartEditing starts the shared timer, each timer_Tick call
 * flips the blink state, and changes raise invalidateHost so the host can repaint through OnPaint.
 * OnPaint centers a text rectangle in the parent's client area, measures each character's box,
 * draws the text, and then draws the cursor line while editing. ExtendedKeyPressed moves the
 * cursor, deletes characters, filters and inserts characters by the ValueClass type, or hands Up
 * and Down to the parent. Return parses the text into valueClass through EndEditing and then
 * raises editingDone.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlraVio.Common.Helpers;

#endregion

namespace AlraVio.Common.Helpers
{
    class LineEditor
    {
        #region Classes

        /// <summary>
        /// Bounds and text of one character, as measured by Update.
        /// </summary>
        class CharacterAttribute
        {
            public RectangleF rect;
            public string value;
        }

        class SelectedRange
        {
            public int begin;
            public int end;
        }

        #endregion

        #region Enums

        // Cursor can be On or Off
        enum sBlinkState
        {
            eOff,
            eOn
        };

        #endregion

        #region Variables

        /// <summary>
        /// Insertion index into stringValue, from 0 (before the first character) to its Length
        /// (after the last); the key handling clamps it to that range.
        /// </summary>
        private int cursorCharacterPosition = 0;

        /// <summary>
        /// Blink half-period in milliseconds, given to the timer as its interval.
        /// </summary>
        private int CURSORBLINKRATE = 500;

        // The client bounds
        Rectangle clientRectangle;

        // The rectangle that text is drawn into
        RectangleF textRectangle;

        // The string currently displayed in the editor
        public string stringValue;

        Color highlightColor = Color.FromArgb(51, 153, 255);

        SelectedRange selectedRange = new SelectedRange();

        /// <summary>
        /// Rebuilt on every Update, with one entry per character of stringValue in string order.
        /// </summary>
        List<CharacterAttribute> characterAttributesList = new List<CharacterAttribute>();

        /// <summary>
        /// Shared with the host; StartEditing sets its interval and starts it, and EndEditing stops
        /// it.
        /// </summary>
        System.Windows.Forms.Timer externalTimer;

        public bool keyboardEditMode = false;

        /// <summary>
        /// Raised after each state change that alters what OnPaint draws.
        /// </summary>
        public EventHandler invalidateHost;

        /// <summary>
        /// Raised on Return, after EndEditing has already written the text into valueClass.
        /// </summary>
        public EventHandler editingDone;

        // The state of the cursor.
        sBlinkState cursorBlink_OnState;

        // Keyboard events are consumed by LineEditor, but value changes
        // are done on the MaximNumericUpDown parent.
        MaximNumericUpDown parent;

        /// <summary>
        /// Parses the edited text in EndEditing; its ValueType decides which characters
        /// ProcessInputCharacters accepts.
        /// </summary>
        public ValueClass valueClass = new ValueClass();


        #endregion

        #region External Parameters

        public System.Windows.Forms.Timer ExternalTimer
        {
            set
            {
                this.externalTimer = value;
            }
        }

        public Rectangle ClientRectangle
        {
            get
            {
                return this.clientRectangle;
            }

            set
            {
                this.clientRectangle = value;
            }
        }
        
        #endregion

        #region Get Set Methods

        public bool KeyboardEditMode
        {
            get{return this.keyboardEditMode;}
        }

        #endregion

        #region Methods

        public void StartEditing()
        {
            this.keyboardEditMode = true;   // After double click user can now modify text.
            // Places the cursor after the last character, so stringValue must not be null here.
            this.cursorCharacterPosition = this.stringValue.Length;

            // Start the cursor blinking (updates do not happen until the Draw function
            // runs, so we must force Draw to run externally with the timer control).
            this.cursorBlink_OnState = sBlinkState.eOn;
            // externalTimer must be non-null here, set either by the constructor or by the
            // ExternalTimer setter.
            this.externalTimer.Interval = CURSORBLINKRATE;
            this.externalTimer.Start();
            this.InvalidateHost();
        }

        public void EndEditing()
        {
            // Parsing runs first, so the value is clamped to the valueClass bounds before editing
            // mode is left; stringValue itself keeps the typed text.
            this.valueClass.ToValue(this.stringValue);

            this.keyboardEditMode = false;  // Stop editing.
            this.externalTimer.Stop();      // Stop the cursor blinking.
            this.cursorBlink_OnState = sBlinkState.eOff;  // Default it off.
            this.InvalidateHost();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Blink starts On, but no cursor is drawn until StartEditing sets keyboardEditMode.
        /// </summary>
        public LineEditor(RectangleF textRectangle, System.Windows.Forms.Timer externalTimer, string stringValue, MaximNumericUpDown parent)
        {
            this.parent = parent;
            this.stringValue = stringValue;
            this.textRectangle = textRectangle;
            this.externalTimer = externalTimer;

            this.cursorBlink_OnState = sBlinkState.eOn;
        }
        #endregion

        #region Event Handlers

        internal void OnMouseMove(MouseEventArgs e)
        {
        }

        internal void OnMouseDown(MouseEventArgs mevent)
        {
        }

        internal void OnMouseUp(MouseEventArgs mevent)
        {
        }

        internal void OnKeyDown(KeyEventArgs e)
        {
        }

        internal void OnKeyUp(KeyEventArgs e)
        {
        }

        internal void OnKeyPress(KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Centers a box for str on the parent's client area; the +4 in the width moves the center
        /// 2 pixels right. With a 100x20 client at (0,0) and text measuring 30x14, the center is
        /// (52, 10) and the box is (37, 3, 30, 14); Inflate then widens it to (35, 3, 34, 14).
        /// </summary>
        private Rectangle CalculateTextRectangle(Graphics graphics, Font font, string str)
        {
            float x = this.parent.ClientRectangle.Left + (this.parent.ClientRectangle.Width + 4) / (float)2;
            float y = this.parent.ClientRectangle.Top + (this.parent.ClientRectangle.Height) / (float)2;

            Rectangle rec = Rectangle.Empty;
            SizeF siz = SizeF.Empty;

            if (!string.IsNullOrEmpty(str))
            {
                siz = graphics.MeasureString(str, font);

                float halfWidth = siz.Width / (float)2;
                float halfHeight = siz.Height / (float)2;

                rec = new Rectangle((int)(x - halfWidth), (int)(y - halfHeight), (int)(siz.Width), (int)siz.Height);
                rec.Inflate(2, 0);
            }
            else
            {
                // Empty text gets a 2-pixel-wide box at the exact center, given the height of a
                // measured digit so the cursor still has a line height.
                x = this.parent.ClientRectangle.Left + (this.parent.ClientRectangle.Width) / (float)2;
                y = this.parent.ClientRectangle.Top + (this.parent.ClientRectangle.Height) / (float)2;

                siz = graphics.MeasureString("8", font);

                float halfHeight = siz.Height / (float)2;

                rec = new Rectangle((int)(x), (int)(y - halfHeight), (int)2, (int)siz.Height);
                rec.Inflate(2, 0);
            }
            
            return rec;
        }

        /// <summary>
        /// Returns a zero-width rectangle that describes the vertical cursor line. Its x is
        /// textRectangle.Left plus the measured width of the text before the position, minus 3, and
        /// its height is that text's measured height.
        /// </summary>
        private RectangleF CalculateCursorPoint(Graphics graphics, Font font, int characterPosition)
        {
            // Positions past the end are pulled back to the end of the text before measuring.
            if (characterPosition > this.stringValue.Length)
                characterPosition = this.stringValue.Length;

            PointF point;
            SizeF siz;
            if (characterPosition != 0)
            {
                string left;
                left = this.stringValue.Substring(0, characterPosition);

                siz = graphics.MeasureString(left, font);
            }
            else
            {
                // At position 0 the width is forced to 3, so the -3 below puts the line exactly at
                // textRectangle.Left; the digit only supplies the height.
                siz = graphics.MeasureString("8", font);
                siz.Width = 3;
            }

            point = new PointF(this.textRectangle.Left + siz.Width - 3, this.textRectangle.Top);
            float height = siz.Height;

            RectangleF lineRectangle = RectangleF.FromLTRB(point.X, point.Y, point.X, point.Y + height);
            return lineRectangle;
        }

        /// <summary>
        /// Measures each character's box within textRectangle and stores the boxes in
        /// characterAttributesList; textRectangle must already be set for the current paint.
        /// </summary>
        public void Update(Graphics graphics, Font font)
        {
            List<CharacterRange> ranges = new List<CharacterRange>();

            for (int i = 0; i < this.stringValue.Length; i++)
            {
                CharacterRange cr = new CharacterRange(i, 1);
                ranges.Add(cr);
            }

            StringFormat fmt = new StringFormat();
            fmt.Alignment = StringAlignment.Near;
            fmt.LineAlignment = StringAlignment.Near;

            // GDI+ limits measurable ranges to 32 per call, so longer strings are measured 32
            // characters at a time.
            List<Region> list = new List<Region>();
            for (int first = 0; first < ranges.Count; first += 32)
            {
                fmt.SetMeasurableCharacterRanges(ranges.GetRange(first, Math.Min(32, ranges.Count - first)).ToArray());
                // Regions come back in range order and each batch is appended in turn, so list[i]
                // is the box of character i.
                list.AddRange(graphics.MeasureCharacterRanges(this.stringValue, font, this.textRectangle, fmt));
            }

            this.characterAttributesList.Clear();
            for (int i = 0; i < this.stringValue.Length; i++)
            {
                string str = this.stringValue.Substring(i, 1);

                RectangleF box = list[i].GetBounds(graphics);

                CharacterAttribute ca = new CharacterAttribute();
                ca.rect = box;
                ca.value = str;
                this.characterAttributesList.Add(ca);
            }
        }

        internal void OnPaint(Graphics graphics, Font font, Control model)
        {
            // The rectangle is recomputed first because Update and CalculateCursorPoint both read
            // it.
            textRectangle = this.CalculateTextRectangle(graphics, font, stringValue);

            this.Update(graphics, font);

            // A disabled control passes .55 to SetContrast, which lightens each channel by about
            // 178 (0.6975 × 255); an enabled one passes 1, which leaves the color unchanged.
            float brightness = 1f;
            if (model.Enabled == false)
            {
                brightness = .55f;
            }
            Color tColor = ColorHelper.SetContrast(brightness, this.parent.ForeColor);

            using (SolidBrush textBrush = new SolidBrush(tColor))
            {
                using (StringFormat format = new StringFormat())
                {
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Near;

                    //draw the string
                    graphics.DrawString(this.stringValue, font, textBrush, this.textRectangle);
                }

                // The cursor line appears only while editing and during the On half of the blink
                // cycle.
                if (this.keyboardEditMode == true && this.cursorBlink_OnState == sBlinkState.eOn)
                    using (Pen cursorPen = new Pen(Color.Black))
                    {
                        RectangleF cursorPointList = this.CalculateCursorPoint(graphics, font, this.cursorCharacterPosition);
                        graphics.DrawLine(cursorPen, cursorPointList.Left, cursorPointList.Top, cursorPointList.Right, cursorPointList.Bottom);
                    }
            }
        }

        /// <summary>
        /// Each call while editing flips the blink state and requests a repaint; called at every
        /// tick of the 500 ms timer, this shows the cursor for 500 ms and then hides it for 500 ms.
        /// </summary>
        public void timer_Tick(object sender, EventArgs e)
        {
            // Do nothing if user has not double clicked in the UpDown box.
            if (KeyboardEditMode == false)
                return;

            if (this.cursorBlink_OnState == sBlinkState.eOn)
                this.cursorBlink_OnState = sBlinkState.eOff;
            else
                this.cursorBlink_OnState = sBlinkState.eOn;
            this.InvalidateHost();
        }

        /// <summary>
        /// Used for keys that carry no character, passing 0 as the character.
        /// </summary>
        internal bool ExtendedKeyPressed(eExtendedKey extendedKey)
        {
            return ExtendedKeyPressed(extendedKey, 0);
        }

        /// <summary>
        /// Applies one key to the editor and returns whether it was handled; a repaint is requested
        /// afterwards for every key, handled or not.
        /// </summary>
        internal bool ExtendedKeyPressed(eExtendedKey extendedKey, int character)
        {
            bool processed = true;
            switch (extendedKey)
            {
                case eExtendedKey.eKey_Up:
                    // Up and Down change the value on the parent rather than the edited text.
                    parent.ValueIncrement();
                    break;

                case eExtendedKey.eKey_Down:
                    parent.ValueDecrement();
                    break;

                case eExtendedKey.eKey_Left:
                    {
                        this.cursorCharacterPosition--;

                        if (this.cursorCharacterPosition < 0)
                            this.cursorCharacterPosition = 0;
                        break;
                    }
                case eExtendedKey.eKey_Right:
                    {
                        this.cursorCharacterPosition++;

                        if (this.cursorCharacterPosition > this.stringValue.Length)
                            this.cursorCharacterPosition = this.stringValue.Length;
                        break;
                    }
                case eExtendedKey.eKey_BackSpace:
                    {
                        // Removes the character just left of the cursor and steps the cursor back
                        // onto that index; at position 0 nothing changes.
                        if (this.cursorCharacterPosition != 0)
                        {
                            int p = this.cursorCharacterPosition - 1;
                            stringValue = stringValue.Remove(p, 1);
                            this.cursorCharacterPosition--;

                            if (this.cursorCharacterPosition < 0)
                                this.cursorCharacterPosition = 0;
                        }
                        break;
                    }
                case eExtendedKey.eKey_Character:
                    {
                        // Returns false when the character is not allowed for the current value
                        // type, and the text is then left unchanged.
                        processed = this.ProcessInputCharacters((char)character);
                    }
                    break;
                case eExtendedKey.eKey_Return:
                    {
                        // EndEditing runs first, so editingDone handlers see valueClass already
                        // holding the parsed and clamped value.
                        this.EndEditing();
                        this.OnEditingDone();
                        break;
                    }
                default:
                    // Keys not listed above are reported as unhandled.
                    processed = false;
                    break;
            }
            this.InvalidateHost();
            return processed;
        }

        /// <summary>
        /// Decides whether a character fits valueClass.ValueType, converting some key codes to
        /// their text, and inserts it at the cursor if it fits. Codes are compared with Keys
        /// values: D0–D9 equal '0'–'9', and A–F equal 'A'–'F'.
        /// </summary>
        bool ProcessInputCharacters(char character)
        {
            bool processed = false;
            switch (valueClass.ValueType)
            {
                case eValueType.Float:
                    // The OemPeriod and Decimal key codes are turned into '.'.
                    if (character == (int)Keys.OemPeriod || character == (int)Keys.Decimal)
                    {
                        character = '.';
                        processed = true;
                    }

                    // A minus sign is accepted at any position; the parse in EndEditing decides
                    // whether the final text is a number.
                    if (character == '-')
                    {
                        processed = true;
                        break;
                    }

                    if (character >= (int)Keys.D0 && character <= (int)Keys.D9)
                        processed = true;

                    break;
                case eValueType.Binary:
                    if (character == '0' || character == '1')
                        processed = true;
                    break;
                case eValueType.Hex:
                    // Uppercasing lets 'a'–'f' pass the A–F check, and they are inserted as
                    // capitals.
                    character = Char.ToUpper(character);
                    if (character >= (int)Keys.D0 && character <= (int)Keys.D9)
                        processed = true;

                    if (character >= (int)Keys.A && character <= (int)Keys.F)
                        processed = true;
                    break;
                case eValueType.Integer:
                    // The comma and period key codes become ',' and '.'. ValueClass.ToValue drops
                    // both when it parses Integer text, so 1.000 reads as 1000.
                    if (character == (int)Keys.Oemcomma || character == (int)Keys.OemPeriod)
                    {
                        switch ((Keys)character)
                        {
                            case Keys.Oemcomma:
                                character = ',';
                                break;
                            case Keys.OemPeriod:
                                character = '.';
                                break;
                        }
                        processed = true;
                        
                        break;
                    }

                    if (character == '-')
                    {
                        processed = true;
                        break;
                    }

                    character = Char.ToUpper(character);
                    if (character >= (int)Keys.D0 && character <= (int)Keys.D9)
                        processed = true;
                    break;
            }

            // An accepted character goes in at the cursor, which then moves past it; a rejected
            // one leaves both text and cursor untouched.
            if (processed)
            {
                stringValue = stringValue.Insert(cursorCharacterPosition, character.ToString());
                cursorCharacterPosition++;
            }

            return processed;
        }

        #endregion

        #region Trigger Events

        /// <summary>
        /// Raises editingDone with the editor as sender, if anything is subscribed.
        /// </summary>
        internal void OnEditingDone()
        {
            if (this.editingDone != null)
            {
                EventArgs e = new EventArgs();
                this.editingDone(this, e);
            }
        }

        /// <summary>
        /// With no subscriber the state still changes, but nothing asks the host to repaint.
        /// </summary>
        internal void InvalidateHost()
        {
            if (this.invalidateHost != null)
            {
                EventArgs e = new EventArgs();
                this.invalidateHost(this, e);
            }
        }

        #endregion

        /// <summary>
        /// Reads the raw text as a plain integer and returns -1 when it does not parse, for example
        /// with separators as in 1,000 or with hex letters.
        /// </summary>
        internal int ToValue()
        {
            int value;
            if (int.TryParse(this.stringValue, out value))
            {
                return value;
            }

            return -1;
        }
    }
}
