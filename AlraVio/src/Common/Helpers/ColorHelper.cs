/*
 * Returns adjusted copies of a color: SetSaturation moves each channel toward or away from a
 * weighted gray level, and SetContrast adds one offset, taken from the square of a factor, to
 * every channel and clamps the result to 0–255.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Schema;

#endregion

namespace AlraVio.Common.Helpers
{
    class ColorHelper
    {
        /// <summary>
        /// Red, green and blue weights that sum to 1, so the gray level stays within 0–255.
        /// </summary>
        static double Pr = .299;
        static double Pg = .587;
        static double Pb = .114;

        internal static Color SetSaturation(float factor, Color inputColor)
        {
            double m_int = Math.Sqrt((inputColor.R * inputColor.R * Pr) + (inputColor.G * inputColor.G * Pg) + (inputColor.B * inputColor.B * Pb));

            // Factor 0 gives the gray level and 1 gives the input; pure red at .5 has gray level
            // 139.4 and becomes (197, 69, 69).
            Color m_col = Color.FromArgb(
                (int)(m_int + (inputColor.R - m_int) * factor),
                (int)(m_int + (inputColor.G - m_int) * factor),
                (int)(m_int + (inputColor.B - m_int) * factor));
            return m_col;
        }

        internal static Color SetContrast(float factor, Color inputColor)
        {
            double c;
            int nR;
            c = Math.Pow(factor, 2);

            // Factor .55 adds 177.9 to every channel, so 0 becomes 177 and 255 is clamped to 255.
            nR = (int)(((inputColor.R / 255.0 + (1 - c)) * 255));
            if (nR < 0)
                nR = 0;
            if (nR > 255)
                nR = 255;

            int nG;
            nG = (int)(((inputColor.G / 255.0 + (1 - c)) * 255));
            if (nG < 0)
                nG = 0;
            if (nG > 255)
                nG = 255;

            int nB;
            nB = (int)(((inputColor.B / 255.0 + (1 - c)) * 255));
            if (nB < 0)
                nB = 0;
            if (nB > 255)
                nB = 255;

            Color newColor = Color.FromArgb(nR, nG, nB);
            return newColor;
        }
    }
}
