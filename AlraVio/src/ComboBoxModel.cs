/*
 * Holds the state of a drop-down control as public fields only: hover, press and open flags,
 * layout rectangles, colours, a corner-radius object and size limits. It has no logic of its own,
 * so whatever reads and writes these fields must keep them consistent.
 */
using System.Windows.Forms;
using System.Drawing;
using AlraVio;

namespace AlraVio {
    internal class ComboBoxModel {
        public bool listIsDown;
        public bool hover = false;
        public bool downArrowHover = false;
        public bool downArrowPressed = false;
        public bool hovered = false;
        public bool pressed = false;
        public bool resize;

        public ComboBoxModel() {
        }


        public bool IsDroppedDown = false;
        public Rectangle valueRect;
        public Rectangle valueStringRect;
        public int _dropDownWidth;
        public Rectangle downArrowRect;

        public Color _backColor = Color.White;
        public Color _color1 = Color.White;
        public Color _color2 = Color.Gainsboro;
        public Color _color3 = Color.White;
        public Color _color4 = Color.PaleGoldenrod;

        public CustomRadius _radius = new CustomRadius();
        /// <summary>
        /// Defaults are a 200-pixel drop-down showing at most 8 items; nothing here ties the two
        /// values together.
        /// </summary>
        public int _dropDownHeight = 200;
        public int _maxDropDownItems = 8;

        public int _selectedIndex = -1;
        public ComboBoxStyle _dropDownStyle = ComboBoxStyle.DropDownList;
        public Rectangle rectBtn = new Rectangle(0, 0, 1, 1);
        public Rectangle rectContent = new Rectangle(0, 0, 1, 1);
    }
}
