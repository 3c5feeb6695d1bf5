/*
 * Holds a fixed set of colours as static members of a struct, in two layers: base colours kept in
 * private static fields behind read-only properties, and role names such as Warning, GoOK and
 * Error whose getters return one of those fields, so a role and its base colour give equal values.
 * The other roles build their colour in the getter or are public fields.
 */
using System.Drawing;

namespace AlraVio
{
    public struct IxlaVan
    {
        public static Color Teal
        {
            get { return teal; }
        }
        /// <summary>
        /// FromArgb with three arguments gives a fully opaque colour, and each of these static
        /// fields is set once, before any getter reads it.
        /// </summary>
        private static Color teal = Color.FromArgb(0x00, 0xB2, 0xA9);

        public static Color Purple
        {
            get { return purple; }
        }
        private static Color purple = Color.FromArgb(0x6E, 0x25, 0x85);

        public static Color Green
        {
            get { return green; }
        }
        private static Color green = Color.FromArgb(0x99, 0xC6, 0x4C);

        public static Color Red
        {
            get { return red; }
        }
        private static Color red = Color.FromArgb(0xFF, 0x00, 0x00);

        public static Color Yellow
        {
            get { return yellow; }
        }
        private static Color yellow = Color.FromArgb(0xFF, 0xC2, 0x20);

        public static Color LightBlue
        {
            get { return lightBlue; }
        }
        private static Color lightBlue = Color.FromArgb(0x93, 0xC3, 0xDE);

        public static Color Orange
        {
            get { return orange; }
        }
        private static Color orange = Color.FromArgb(0xF1, 0x5C, 0x22);

        /// <summary>
        /// These two are public fields rather than getters, so code elsewhere can assign a new
        /// colour, and every later reader sees it.
        /// </summary>
        public static Color Borders = Color.FromArgb(0x6C, 0x6F, 0x70);
        public static Color MainText = Color.Black;

        /// <summary>
        /// Builds a new but equal Color value on each read instead of storing one.
        /// </summary>
        public static Color Background
        {
            get { return Color.White; }
        }
        public static Color AlternateBackground
        {
            get { return Color.FromArgb(0xDD, 0xDD, 0xDD); }
        }
        public static Color Outline
        {
            get { return Color.FromArgb(0xCE, 0xCE, 0xCE); }
        }
        public static Color InactiveSection
        {
            get { return Color.FromArgb(0xAD, 0xAD, 0xAD); }
        }
		
        /// <summary>
        /// This is an instance property, so it is read through a IxlaVan value, which a struct
        /// always allows, e.g. new IxlaVan().Links, and it returns the same colour as Teal.
        /// </summary>
        public Color Links
        {
            get { return teal; }
        }
        /// <summary>
        /// Reads the purple field, while Links reads the teal one.
        /// </summary>
        public static Color MouseoverLinkActiveElements
        {
            get { return purple; }
        }
        public static Color FollowedLink
        {
            get { return Color.FromArgb(0x96, 0x96, 0x96); }
        }
        public static Color Warning
        {
            get { return yellow; }
        }
        public static Color GoOK
        {
            get { return green; }
        }
        public static Color Error
        {
            get { return red; }
        }
    }
}
