/*
 * Holds one numeric value for an up-down control, as an int for the Integer, Hex and Binary types
 * and as a double for Float, along with bounds, a step and display settings. Text comes in either
 * at once through ToValue, which parses it by type and clamps the result, or lazily through the
 * ValueAsString setter. That setter only marks the text pending until ToValueInt, ToValueFloat,
 * IncValue or DecValue parses it. ToString formats the stored number by type, and the SetValue
 * overloads write the number directly and discard any pending text.
 */
using System;
using System.Text;

namespace AlraVio.Common.Helpers
{
    class ValueClass
    {
        /// <summary>
        /// Backing value for Integer, Hex and Binary; floatVal serves Float only.
        /// </summary>
        int intVal;
        public int intInc { get; set; }
        public int intMinimum { get; set; }
        public int intMaximum { get; set; }
        bool thousands;

        double floatVal;
        public double floatInc { get; set; }
        public double floatMinimum { get; set; }
        public double floatMaximum { get; set; }
        public int floatDecimalPlaces { get; set; }

        /// <summary>
        /// True while text set through ValueAsString has not yet been parsed; ToValueInt,
        /// ToValueFloat and SetValue clear it.
        /// </summary>
        bool valueNeedsToBeUpdatedFromString;

        public bool EnforceMultiple { get; set; }
        
        string valueAsString;
        public string ValueAsString
        {
            // Returns the formatted stored value, not the text just assigned, so a read straight
            // after a set shows the old number until something parses the text.
            get { return this.ToString(); }
            set
            {
                this.valueAsString = value;
                this.valueNeedsToBeUpdatedFromString = true;
            }
        }

        eValueType valueType;
        public eValueType ValueType
        {
            get { return this.valueType; }
            set { this.valueType = value; }
        }

        public bool Thousands 
        { 
            get { return thousands; }
            set { thousands = value; }
        }

        /// <summary>
        /// Defaults are a range of 0 to 5 for both kinds, steps of 1 and .5, and three decimal
        /// places.
        /// </summary>
        public ValueClass()
        {
            this.intVal = 0;
            this.intInc = 1;
            this.intMinimum = 0;
            this.intMaximum = 5;
            this.thousands = false;

            this.floatVal = 0.000f;
            this.floatInc = .5f;
            this.floatMinimum = 0.0f;
            this.floatMaximum = 5.0f;
            this.floatDecimalPlaces = 3;

            this.EnforceMultiple = false;
        }

        /// <summary>
        /// Float values are clamped to the float bounds; every other type uses the int bounds.
        /// </summary>
        private void EnforceValueBounds()
        {
            if (this.valueType == eValueType.Float)
            {
                EnforceValueBounds_float();
                return;
            }

            EnforceValueBounds_int();
        }

        private void EnforceValueBounds_float()
        {
            if (this.EnforceMultiple == true)
            {
                // Rounds to the nearest multiple of floatInc: 1.3 with step .5 becomes 1.5. This
                // runs before clamping, so the result stays inside the bounds.
                double t = floatVal / floatInc;
                int r = (int)Math.Round(t);
                floatVal = r * floatInc;
            }

            if (floatVal > floatMaximum)
                floatVal = floatMaximum;

            if (floatVal < floatMinimum)
                floatVal = floatMinimum;
        }

        private void EnforceValueBounds_int()
        {
            if (intVal > intMaximum)
                intVal = intMaximum;

            if (intVal < intMinimum)
                intVal = intMinimum;
        }

        public override string ToString()
        {
            string final = string.Empty;
            switch (valueType)
            {
                case eValueType.Float:
                    {
                        StringBuilder sb = new StringBuilder();
                        // Builds a composite format such as {0:0.000} for three places or {0:0}
                        // for none. With three places, 1.5 prints as 1.500, using the current
                        // culture's decimal separator.
                        sb.Append("{0:0");
                        for (int i = 0; i < floatDecimalPlaces; i++)
                        {
                            if (i == 0)
                                sb.Append(".");

                            sb.Append("0");
                        }
                        sb.Append("}");
                        final = string.Format(sb.ToString(),
                                floatVal);
                        break;
                    }
                case eValueType.Integer:
                    final = intVal.ToString();
                    if (thousands)
                    {
                        // N adds group separators and, in cultures with two decimal digits, a
                        // fraction, as in 12,345.00; dropping the last three characters leaves
                        // 12,345.
                        final = intVal.ToString("N");
                        final = final.Substring(0, final.Length - 3);
                    }
                    break;
                case eValueType.Hex:
                    {
                        // Hex digits are uppercase; negative values print in their 32-bit
                        // two's-complement form.
                        final = intVal.ToString("X");
                    }
                    break;
                case eValueType.Binary:
                    {
                        // Only the low 8 bits are shown.
                        final = HexToBinaryAscii((uint)intVal, 8);
                    }
                    break;
            }
            
           
            return final;
        }

        /// <summary>
        /// Writes the lowest span bits of val, highest bit first: the mask starts at bit span-1 and
        /// val shifts left under it, so with span 8 the value 5 gives 00000101. The byte cast keeps
        /// val to 8 bits between steps, which matches the span of 8 that ToString passes.
        /// </summary>
        private string HexToBinaryAscii(uint val, int span)
        {
            StringBuilder str = new StringBuilder();

            uint mask = (uint)(1 << (span - 1));
            for (int i = 0; i < span; i++)
            {
                if ((val & mask) == mask)
                    str.Append('1');
                else
                    str.Append('0');

                val = (byte)(val << 1);
            }

            return str.ToString();
        }

        public void ToValue(string str)
        {
            double dValue = -1.0f;
            int iValue = 0;

            switch (this.ValueType)
            {
                case eValueType.Float:
                    {
                        // A failed parse leaves 0 in dValue, so unreadable text becomes 0 before
                        // clamping.
                        double.TryParse(str, out dValue);
                        floatVal = dValue;
                        break;
                    }
                case eValueType.Integer:
                    StringBuilder sbInt = new StringBuilder();
                    // Drops every '.' and ',', so 12,345 parses as 12345, and 1.5 likewise reads
                    // as 15.
                    foreach (char c in str)
                    {
                        if (c != '.' && c != ',')
                            sbInt.Append(c);
                    }

                    int.TryParse(sbInt.ToString(), out iValue);
                    intVal = iValue;

                    break;
                case eValueType.Hex:
                    // HexNumber accepts bare hex digits such as 1F; a failed parse gives 0.
                    int.TryParse(str, System.Globalization.NumberStyles.HexNumber, null, out iValue);
                    intVal = iValue;
                    break;
                case eValueType.Binary:
                    uint value;
                    // The success flag is not checked. On an unexpected character, value keeps the
                    // bits already read from the right, so 1x1 gives 1.
                    BinaryAsciiToHex(str, out value);
                    intVal = (int)value;
                    break;
            }
            // Every type is clamped after parsing, whatever the parse outcome.
            EnforceValueBounds();
        }

        /// <summary>
        /// Reads the string from its last character, which is bit 0, so 101 gives 5.
        /// </summary>
        private bool BinaryAsciiToHex(string str, out uint value)
        {
            value = 0;
            int bitCount = 0;
            for (int i = str.Length - 1; i >= 0; i--)
            {
                switch (str[i])
                {
                    case '0':
                        bitCount++;
                        break;
                    case '1':
                        value |= (uint)(1 << bitCount);
                        bitCount++;
                        break;
                    default:
                        return false;
                }
            }
            return true;
        }

        public void IncValue()
        {
            // Pending text is parsed first so the step applies to the typed value, and the result
            // is then clamped; with a maximum of 5, the value 5 plus 1 stays at 5.
            if (valueType == eValueType.Float)
            {
                ToValueFloat();
                floatVal += floatInc;
                EnforceValueBounds();

                return;
            }

            ToValueInt();
            intVal += intInc;
            EnforceValueBounds();
        }

        public void DecValue()
        {
            if (valueType == eValueType.Float)
            {
                ToValueFloat();
                floatVal -= floatInc;
                EnforceValueBounds();

                return;
            }

            ToValueInt();
            intVal -= intInc;
            EnforceValueBounds();
        }

        internal int ToValueInt()
        {
            // Null pending text is parsed as empty, which yields 0 for every type before clamping.
            if (this.valueNeedsToBeUpdatedFromString == true)
            {
                this.ToValue(this.valueAsString ?? string.Empty);
                this.valueNeedsToBeUpdatedFromString = false;
            }

            return this.intVal;
        }

        internal double ToValueFloat()
        {
            if (this.valueNeedsToBeUpdatedFromString == true)
            {
                this.ToValue(this.valueAsString ?? string.Empty);
                this.valueNeedsToBeUpdatedFromString = false;
            }

            return this.floatVal;
        }

        /// <summary>
        /// Setters bypass bounds checks; values are clamped only on the next parse or step. A
        /// value set here replaces any text still waiting to be parsed.
        /// </summary>
        internal void SetValue(int value)
        {
            intVal = value;
            valueNeedsToBeUpdatedFromString = false;
        }

        internal void SetValue(float value)
        {
            floatVal = value;
            valueNeedsToBeUpdatedFromString = false;
        }

        internal void SetValue(double value)
        {
            floatVal = value;
            valueNeedsToBeUpdatedFromString = false;
        }

    }
}
