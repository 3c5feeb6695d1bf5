/*
 * Shows one register as a diagram of bit fields and lets the user edit those fields.
 * DisplayRegister loads a register, gets its value through the read callback and unpacks it into
 * the BitInfo fields with ValueToBits. OnPaint draws the title, the 8-bit rows of fields and an
 * optional description table into an off-screen bitmap, and records each field's value box for
 * hit-testing. The mouse handlers shift those boxes by the scroll offset saved during painting,
 * then use them to highlight a field, toggle it or open a TextBox over it.
 * CheckForFinishEditingValue commits that TextBox: it parses the text, packs the fields with
 * BitsToValue, writes and reads back through the callbacks, and unpacks again. Scrolling, loading
 * another register, leaving the control and left-clicking all commit an open edit first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

namespace AlraVio
{
	public class RegisterControl : UserControl
	{
		/// <summary>
		/// Off-screen image that OnPaint draws into and then copies to the screen.
		/// CreateMemoryBitmap recreates it whenever the control's size changes.
		/// </summary>
		private Bitmap memBitmap;
		public VScrollBar scrollBar;
		private int SCROLLBAR_WIDTH;
		Font bitNumberFont;
		Font bitValueFont;
		Font bitNameFont;
		Font bitDescFont;
		Font bitFormatHintFont;
		SolidBrush brushText;
		SolidBrush brushDescBackground;
		SolidBrush brushFullBackground;
		SolidBrush valueFormatHintBrush;
		/// <summary>
		/// Bottom of the drawn content in unscrolled coordinates. It stays 0 until the first paint,
		/// so that first paint applies no scroll translation.
		/// </summary>
		int totalHeight;
		/// <summary>
		/// Vertical shift applied during the last paint. Stored value boxes are in unscrolled
		/// coordinates, and the mouse handlers offset them by this to compare them with mouse
		/// positions.
		/// </summary>
		int scrollYOffset;

		Register currentRegister;
		Font largeFont;
		Font mediumFont;
		Color frameColor;
		Pen framePen;
		SolidBrush valueNormalBackground;
		SolidBrush valueSelectedBackground;
		Color titleBackgroundColor;
		SolidBrush titleBackgroundBrush;
		SolidBrush bitNumberBackgroundBrush;
		Color mouseHoverColor;
		TextBox textBox;
		/// <summary>
		/// Field whose value is open in the TextBox, or null when no edit is in progress.
		/// </summary>
		BitInfo bitInfoEditing;
		/// <summary>
		/// Field under the cursor at the last right-click, which the format menu items change.
		/// </summary>
		BitInfo bitInfoRightClick;
		private WriteRegisterCB _WriteRegister;
		private ReadRegisterCB _ReadRegister;
		private IContainer components;
		private ContextMenuStrip contextMenuStrip2;
		private ToolStripMenuItem hexMenuItem;
		private ToolStripMenuItem BinaryMenuItem;
		private ToolStripMenuItem decimalMenuItem;

		public WriteRegisterCB WriteRegisterCallback
		{
			get
			{
				return _WriteRegister;
			}
			set
			{
				_WriteRegister = value;
			}
		}

		public ReadRegisterCB ReadRegisterCallback
		{
			get
			{
				return _ReadRegister;
			}
			set
			{
				_ReadRegister = value;
			}
		}

		public RegisterControl()
		{
			// Together with drawing into memBitmap, these styles keep repaints from flickering.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			InitializeComponent();
			brushText = new SolidBrush(this.ForeColor);
			frameColor = SystemColors.InactiveBorder;
			framePen = new Pen(frameColor, 2);
			titleBackgroundColor = SystemColors.Control;
			titleBackgroundBrush = new SolidBrush(titleBackgroundColor);
			brushFullBackground = new SolidBrush(SystemColors.Window);
			brushDescBackground = new SolidBrush(SystemColors.Info);
			bitNumberBackgroundBrush = new SolidBrush(SystemColors.ControlDark);
			valueNormalBackground = new SolidBrush(SystemColors.Window);
			valueSelectedBackground = new SolidBrush(SystemColors.ActiveBorder);
			valueFormatHintBrush = new SolidBrush(SystemColors.ActiveBorder);
			largeFont = new Font("Microsoft Sans Serif", 12, FontStyle.Regular); 
			mediumFont = new Font("Microsoft Sans Serif", 10, FontStyle.Italic);
			bitNameFont = new Font("Microsoft Sans Serif", 8, FontStyle.Regular);
			bitDescFont = new Font("Microsoft Sans Serif", 6.5f, FontStyle.Regular);
			bitNumberFont = new Font("Microsoft Sans Serif", 8, FontStyle.Regular);
			bitValueFont = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
			bitFormatHintFont = new Font("Microsoft Sans Serif", 7, FontStyle.Regular);
			SCROLLBAR_WIDTH = 14;
			scrollBar = new VScrollBar();
			scrollBar.Value = 0;
			scrollBar.Minimum = 0;
			scrollBar.Maximum = 100;
			// The scrollbar is a child control laid out by hand. CreateMemoryBitmap places it
			// along the right edge.
			scrollBar.ValueChanged += new EventHandler(scrollBar_ValueChanged);
			this.Controls.Add(scrollBar);
			totalHeight = 0;
			mouseHoverColor = Color.FromArgb(173, 245, 173);
		}

		/// <summary>
		/// Scrolling moves the fields but not the TextBox, so any open edit is committed before the
		/// repaint.
		/// </summary>
		void scrollBar_ValueChanged(object sender, EventArgs e)
		{
			CheckForFinishEditingValue();
			this.Invalidate();
		}

		/// <summary>
		/// Writes the low span bits of val as '0'/'1' characters, most significant bit first. The
		/// mask stays fixed on bit span-1 while val shifts left. For example, val 5 with span 4
		/// reads 0101 and gives "0101".
		/// </summary>
		string HexToBinaryAscii(uint val, int span)
		{
			StringBuilder sb = new StringBuilder();
			uint bitmask = (uint)1 << (span - 1);
			for (int i = 0; i < span; i++)
			{
				if ((val & bitmask) == bitmask)
				{
					sb.Append('1');
				}
				else
				{
					sb.Append('0');
				}
				val = val << 1;
			}
			return sb.ToString();
		}

		/// <summary>
		/// numDigits is the span rounded up to whole hex digits, so span 6 gives 2 and 0x2A prints
		/// as "2Ah" in hex or "42d" in decimal. Binary output has exactly span characters.
		/// omitTypeCharacter drops the suffix so that text placed in the edit box parses back
		/// without it.
		/// </summary>
		string FormatValue(uint value, int span, eBitFormat bitFormat, bool omitTypeCharacter)
		{
			int numDigits = span/4;
			if (span % 4 != 0)
			{
				numDigits++;
			}
			switch (bitFormat)
			{
				case eBitFormat.eBinary:
					return HexToBinaryAscii(value, span) + (omitTypeCharacter ? "" : "b");
				case eBitFormat.eDec:
					return value.ToString("D" + numDigits.ToString()) + (omitTypeCharacter ? "" : "d");
				default:
					return value.ToString("X" + numDigits.ToString()) + (omitTypeCharacter ? "" : "h");
			}
		}

		/// <summary>
		/// Reads the string right to left, so each character adds the next higher bit. Any
		/// character other than '0' or '1' makes it return false. An empty string returns true with
		/// value 0.
		/// </summary>
		bool BinaryAsciiToHex(string str, out uint value)
		{
			value = 0;
			int exp = 0;
			for (int index = str.Length - 1; index >= 0; index--)
			{
				switch(str[index])
				{
					case '0':
						exp += 1;
						break;
					case '1':
						value |= (uint)1 << exp;
						exp += 1;
						break;
					default:
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The text must match the field's current format, with no suffix and, for hex, no prefix.
		/// On a parse failure a message box is shown and 0 is returned, so a bad entry writes 0 to
		/// the field. Empty text gives 0 without a message in binary but shows an error in decimal
		/// and hex.
		/// </summary>
		uint ParseFormat(string str, int span, eBitFormat bitFormat)
		{
			uint ret;
			switch (bitFormat)
			{
				case eBitFormat.eBinary:
					if(!BinaryAsciiToHex(str, out ret))
					{
						MessageBox.Show("'" + str + "' is an Invalid Binary Number");
						return 0;
					}
					return ret;
				case eBitFormat.eDec:
					if (!uint.TryParse(str, out ret))
					{
						MessageBox.Show("'" + str + "' is an Invalid Decimal Number");
						return 0;
					}
					return ret;
				case eBitFormat.eHex:
					if (!uint.TryParse(str, System.Globalization.NumberStyles.HexNumber, null, out ret))
					{
						MessageBox.Show("'" + str + "' is an Invalid Hex Number");
						return 0;
					}
					return ret;
			}
			return 0;
		}

		/// <summary>
		/// Splits Value into the fields. The fields are walked in list order, with the first field
		/// taking the most significant bits of an 8-, 16- or 32-bit register (any other length is
		/// treated as 32). Example: for an 8-bit register holding 0xB4 (10110100) with spans 3 then
		/// 5, the first field gets 101 = 5 and the second gets 10100 = 20.
		/// </summary>
		public static void ValueToBits(Register currentRegister)
		{
			uint registerValue = currentRegister.Value;
			uint regBitMask = 0x80000000;
			if (currentRegister.BitLength == 8)
			{
				regBitMask = 0x80;
			}
			if (currentRegister.BitLength == 16)
			{
				regBitMask = 0x8000;
			}
			foreach(BitInfo info in currentRegister.BitInfo)
			{
				uint bitmask = (uint)1 << (info.Span - 1);
				info.Value = 0;
				for (int i = 0; i < info.Span; i++)
				{
					if ((registerValue & regBitMask) == regBitMask)
					{
						info.Value |= bitmask;
					}
					bitmask >>= 1;
					regBitMask >>= 1;
				}
			}
		}

		/// <summary>
		/// Inverse of ValueToBits. Each field's low Span bits are placed into the register from the
		/// top bit down, in list order, so fields 5 and 20 with spans 3 and 5 rebuild 0xB4. Bits of
		/// a field value above its Span are ignored.
		/// </summary>
		public static void BitsToValue(Register currentRegister)
		{
			uint registerValue = 0;
			uint regBitMask = 0x80000000;
			if (currentRegister.BitLength == 8)
			{
				regBitMask = 0x80;
			}
			if (currentRegister.BitLength == 16)
			{
				regBitMask = 0x8000;
			}
			foreach(BitInfo info in currentRegister.BitInfo)
			{
				uint bitmask = (uint)1 << (info.Span - 1);
				for (int i = 0; i < info.Span; i++)
				{
					if ((info.Value & bitmask) == bitmask)
					{
						registerValue |= regBitMask;
					}
					bitmask >>= 1;
					regBitMask >>= 1;
				}
			}
			currentRegister.Value = registerValue;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (currentRegister == null)
			{
				return;
			}
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			// Width left after the 15-pixel left margin, the scrollbar and a 10-pixel right
			// margin. For a 650-pixel control this is 611, so each bit column is 611/8 = 76 pixels
			// wide.
			int fullWidth = this.Width - 15 - SCROLLBAR_WIDTH - 10;
			int bitSpanWidth = fullWidth / 8;
			int numberHeight = 15;
			int nameHeight = 45;
			int valueHeight = 30;
			SizeF sizeF;
			string str;
			RectangleF rectf;
			int left;

			StringFormat sf = new StringFormat();
			sf.LineAlignment = StringAlignment.Near;
			sf.Alignment = StringAlignment.Near;
			Point point = new Point();

			Graphics g = Graphics.FromImage(CreateMemoryBitmap());

			rectf = new RectangleF(0, 0, this.Width, this.Height);
			g.FillRectangle(brushFullBackground, rectf);

			if (totalHeight != 0)
			{
				// Content is drawn in unscrolled coordinates and shifted up by the scroll
				// position, so the stored rectangles stay independent of scrolling.
				g.TranslateTransform(0, -scrollBar.Value);
				scrollYOffset = -scrollBar.Value;
			}

			Rectangle titleRect = new Rectangle(15, 10, fullWidth, 80);

			left = titleRect.Left;
			int bottom = titleRect.Bottom;
			g.FillRectangle(titleBackgroundBrush, titleRect);
			g.DrawRectangle(framePen, titleRect);

			sf.LineAlignment = StringAlignment.Near;
			sf.Alignment = StringAlignment.Near;
			point.Y = 45;
			str = currentRegister.Description;
			point.X = 35;
			sizeF = g.MeasureString(str, largeFont);
			rectf = new RectangleF(point.X, point.Y, sizeF.Width, sizeF.Height);
			g.DrawString(str, largeFont, brushText, rectf, sf);

			str = "Value: ";
			point.X = fullWidth - fullWidth/4;
			sizeF = g.MeasureString(str, largeFont);
			rectf = new RectangleF(point.X, point.Y, sizeF.Width, sizeF.Height);
			g.DrawString(str, largeFont, brushText, rectf, sf);

			int i;
			// Counts down across all rows, so the bit numbers run from BitLength-1 down to 0 and
			// the top row of a 32-bit register shows bits 31 to 24.
			int numBits = currentRegister.BitLength - 1;
			int numRows = 4;
			string valueStr = "X8";
			uint registerValue = currentRegister.Value;
			if (currentRegister.BitLength == 8)
			{
				numRows = 1;
				valueStr = "X2";
				registerValue &= 0xff;
			}
			if (currentRegister.BitLength == 16)
			{
				numRows = 2;
				valueStr = "X4";
				registerValue &= 0xffff;
			}
			// Pads the register value to 2, 4 or 8 hex digits to match its width.
			str = (registerValue).ToString(valueStr) + "h";
			point.X += (int)(sizeF.Width) + 1;
			sizeF = g.MeasureString(str, largeFont);
			rectf = new RectangleF(point.X, point.Y, sizeF.Width, sizeF.Height);
			g.DrawString(str, largeFont, brushText, rectf, sf);
			currentRegister.ValueRectangle = rectf;


			sf.LineAlignment = StringAlignment.Center;
			sf.Alignment = StringAlignment.Center;
			int y = bottom;
			int bitInfoIdx = 0;
			// Each row consumes fields from this array in order, so the list must begin at the
			// most significant bit and cover every bit of the register.
			BitInfo[] infoArray = currentRegister.BitInfo.ToArray();
			// numRows is the number of 8-bit rows: 1, 2 or 4 for 8-, 16- or 32-bit registers.
			for (int j = 0; j < numRows; j++)
			{
				int top = 0;
				int totalBitSpanSoFar = 0;
				int bottom2 = 0;

				for (i = 0; i < 8; i++)
				{
					Rectangle numberRect = new Rectangle(left + (i * bitSpanWidth), y, bitSpanWidth, numberHeight);
					totalBitSpanSoFar += numberRect.Width;
					if (i == 7)
					{
						// The integer division leaves a remainder, which is added to the last
						// bit-number cell so the row fills fullWidth. At 611 pixels the cells
						// cover 608 and the eighth cell is widened by 3.
						numberRect.Width += fullWidth - totalBitSpanSoFar;
					}

					g.FillRectangle(bitNumberBackgroundBrush, numberRect);
					g.DrawRectangle(framePen, numberRect);
					g.DrawString(numBits.ToString(), bitNumberFont, brushText, numberRect, sf);
					bottom2 = numberRect.Bottom;
					--numBits;
				}
				top = bottom2;
				int span;
				int bitLocationInRegister = 0;
				totalBitSpanSoFar = 0;
				// Advances by each field's Span until the row's 8 bits are used, so a field of
				// span 3 takes three bit columns.
				while (bitLocationInRegister < 8)
				{
					Rectangle nameRect = new Rectangle(left + (bitLocationInRegister * bitSpanWidth), top, bitSpanWidth * infoArray[bitInfoIdx].Span, nameHeight + valueHeight);
					totalBitSpanSoFar += (bitSpanWidth * infoArray[bitInfoIdx].Span);
					// A field ending within 60 pixels of the right edge has its frame drawn across
					// the whole row width. This lines it up with the widened last number cell.
					// With columns of 76 pixels, that is the field that reaches bit 0 of the row.
					if (totalBitSpanSoFar + 60 > fullWidth)
					{
						nameRect = new Rectangle(left, top, fullWidth, nameHeight + valueHeight);
					}
					g.DrawRectangle(framePen, nameRect);

					Rectangle nameRect2 = new Rectangle(left + (bitLocationInRegister * bitSpanWidth), top, bitSpanWidth * infoArray[bitInfoIdx].Span, nameHeight);
					nameRect2.Inflate(-5, -5);
					g.DrawString(infoArray[bitInfoIdx].Name, bitNameFont, brushText, nameRect2, sf);

					Rectangle valueRect = new Rectangle(left + (bitLocationInRegister * bitSpanWidth), (top + nameHeight), bitSpanWidth * infoArray[bitInfoIdx].Span, valueHeight);
					bottom2 = valueRect.Bottom;
					valueRect.Inflate(-5, -5);
					SolidBrush brushValueBackground;

					if (infoArray[bitInfoIdx].Highlight == true || infoArray[bitInfoIdx].Editing == true)
					{
						brushValueBackground = valueSelectedBackground;
						// The small format tag sits 12 pixels above the value box. The mouse
						// handlers invalidate 20 pixels above each box so the tag is redrawn or
						// erased.
						Rectangle formatRect = new Rectangle(valueRect.X, valueRect.Y - 12, 25, 12);
						g.FillRectangle(valueFormatHintBrush, formatRect);
						string hintStr = "Hex";
						if (infoArray[bitInfoIdx].bitFormat == eBitFormat.eBinary)
							hintStr = "Bin";
						if(infoArray[bitInfoIdx].bitFormat == eBitFormat.eDec)
							hintStr = "Dec";
						sf.LineAlignment = StringAlignment.Near;
						sf.Alignment = StringAlignment.Near;
						g.DrawString(hintStr, bitFormatHintFont, brushText, formatRect, sf);
						sf.LineAlignment = StringAlignment.Center;
						sf.Alignment = StringAlignment.Center;
						using (Pen borderPen = new Pen(SystemColors.ActiveBorder))
							g.DrawRectangle(borderPen, valueRect);
					}
					else
					{
						brushValueBackground = valueNormalBackground;
					}
					// The box is stored after the 5-pixel inset, and this inset box is the area
					// that mouse hover and clicks respond to.
					infoArray[bitInfoIdx].ValueRectangle = valueRect;

					g.FillRectangle(brushValueBackground, valueRect);
					g.DrawString(FormatValue(infoArray[bitInfoIdx].Value, infoArray[bitInfoIdx].Span, infoArray[bitInfoIdx].bitFormat, false), bitValueFont, brushText, valueRect, sf);

					span = infoArray[bitInfoIdx].Span;
					bitLocationInRegister += span;
					bitInfoIdx++;
				}
				y = bottom2;
			}

			if (currentRegister.BitDescriptions.Count != 0)
			{
				// The table is split into 13 parts: 2 for the index, 1 for the type, 3 for the
				// name, 1 for the reset value and 6 for the description.
				int indexSpan = (fullWidth * 2) / 13;
				int typeSpan = (fullWidth * 1) / 13 ;
				int nameSpan = (fullWidth * 3) / 13;
				int resetSpan = (fullWidth * 1) / 13;
				int descSpan = (fullWidth * 6) / 13;

				int tableHeight;
				int col;
				Rectangle rect;
				tableHeight = 50;
				y += tableHeight;
				col = left;

				Rectangle descHeaderRect = new Rectangle(col, y, indexSpan, tableHeight);
				col += indexSpan;
				g.FillRectangle(titleBackgroundBrush, descHeaderRect);
				g.DrawRectangle(framePen, descHeaderRect);
				g.DrawString("Index", mediumFont, brushText, descHeaderRect, sf);
				descHeaderRect = new Rectangle(col, y, typeSpan, tableHeight);
				col += typeSpan;
				g.FillRectangle(titleBackgroundBrush, descHeaderRect);
				g.DrawRectangle(framePen, descHeaderRect);
				g.DrawString("Type", mediumFont, brushText, descHeaderRect, sf);
				descHeaderRect = new Rectangle(col, y, nameSpan, tableHeight);
				col += nameSpan;
				g.FillRectangle(titleBackgroundBrush, descHeaderRect);
				g.DrawRectangle(framePen, descHeaderRect);
				g.DrawString("Name", mediumFont, brushText, descHeaderRect, sf);
				descHeaderRect = new Rectangle(col, y, resetSpan, tableHeight);
				col += resetSpan;
				g.FillRectangle(titleBackgroundBrush, descHeaderRect);
				g.DrawRectangle(framePen, descHeaderRect);
				g.DrawString("Reset", mediumFont, brushText, descHeaderRect, sf);
				descHeaderRect = new Rectangle(col, y, descSpan, tableHeight);
				col += descSpan;
				g.FillRectangle(titleBackgroundBrush, descHeaderRect);
				g.DrawRectangle(framePen, descHeaderRect);
				g.DrawString("Description", mediumFont, brushText, descHeaderRect, sf);

				y += tableHeight;

				string description;
				// Each description row is as tall as its description text wrapped to the
				// description column width, plus 50 pixels. nameHeight is reused to hold that row
				// height.
				foreach (var desc in currentRegister.BitDescriptions)
				{
					description = string.Empty;
					foreach (var tempStr in desc.Description)
					{
						if (description.Length > 0)
						{
							description += "\r\n";
						}
						description += "  " + tempStr;
					}

					Rectangle rect2 = new Rectangle(col, y, descSpan, nameHeight);
					sizeF = g.MeasureString(description, bitDescFont, rect2.Width);
					nameHeight = (int)(sizeF.Height) + tableHeight;

					col = left;
					sf.LineAlignment = StringAlignment.Center;
					sf.Alignment = StringAlignment.Center;
					rect = new Rectangle(col, y, indexSpan, nameHeight);
					col += indexSpan;
					g.FillRectangle(brushDescBackground, rect);
					g.DrawRectangle(framePen, rect);
					g.DrawString(desc.Index, bitNameFont, brushText, rect, sf);
					rect = new Rectangle(col, y, typeSpan, nameHeight);
					col += typeSpan;
					g.FillRectangle(brushDescBackground, rect);
					g.DrawRectangle(framePen, rect);
					g.DrawString(desc.Type, bitNameFont, brushText, rect, sf);
					rect = new Rectangle(col, y, nameSpan, nameHeight);
					col += nameSpan;
					g.FillRectangle(brushDescBackground, rect);
					g.DrawRectangle(framePen, rect);
					g.DrawString(desc.Name, bitNameFont, brushText, rect, sf);
					rect = new Rectangle(col, y, resetSpan, nameHeight);
					col += resetSpan;
					g.FillRectangle(brushDescBackground, rect);
					g.DrawRectangle(framePen, rect);
					g.DrawString(desc.ResetValue, bitNameFont, brushText, rect, sf);

					sf.LineAlignment = StringAlignment.Center;
					sf.Alignment = StringAlignment.Near;
					rect = new Rectangle(col, y, descSpan, nameHeight);
					col += descSpan;
					g.FillRectangle(brushDescBackground, rect);
					g.DrawRectangle(framePen, rect);
					g.DrawString(description, bitDescFont, brushText, rect, sf);

					y += nameHeight;
				}
			}
			// The scroll range equals the full content height. The page and line steps are a tenth
			// and a twentieth of it.
			totalHeight = y;
			scrollBar.Maximum = totalHeight;
			scrollBar.LargeChange = scrollBar.Maximum / 10;
			scrollBar.SmallChange = scrollBar.Maximum / 20;
			e.Graphics.DrawImage(memBitmap, 0, 0);
			g.Dispose();
			sf.Dispose();
		}

		/// <summary>
		/// Keeps the bitmap the size of the control minus the scrollbar, and keeps the scrollbar on
		/// the right edge. It runs on every paint, so resizing is handled there.
		/// </summary>
		private Bitmap CreateMemoryBitmap()
		{
			if (memBitmap == null || memBitmap.Width != this.Width - SCROLLBAR_WIDTH || memBitmap.Height != this.Height)
			{
				if (memBitmap != null)
					memBitmap.Dispose();
				memBitmap = new Bitmap(this.Width - SCROLLBAR_WIDTH, this.Height);
				scrollBar.Left = this.Width - SCROLLBAR_WIDTH;
				scrollBar.Top = 0;
				scrollBar.Width = SCROLLBAR_WIDTH;
				scrollBar.Height = this.Height;
			}
			return memBitmap;
		}

		/// <summary>
		/// Ignored while an edit is open, so the highlight stays put. A repaint is requested only
		/// when a field's highlight state changes, not on every move.
		/// </summary>
		private void UserControl1_MouseMove(object sender, MouseEventArgs e)
		{
			if (currentRegister == null || bitInfoEditing != null)
			{
				return;
			}

			Rectangle valueRect;
			foreach (BitInfo info in currentRegister.BitInfo)
			{
				valueRect = info.ValueRectangle;
				valueRect.Offset(0, scrollYOffset);
				if (valueRect.Contains(e.Location))
				{
					Rectangle formatRect = new Rectangle(valueRect.X, valueRect.Y - 20, valueRect.Width, valueRect.Height + 20);
					if (info.Highlight == false)
						this.Invalidate(formatRect);
					info.Highlight = true;
				}
				else
				{
					Rectangle formatRect = new Rectangle(valueRect.X, valueRect.Y - 20, valueRect.Width, valueRect.Height + 20);
					if (info.Highlight == true)
						this.Invalidate(formatRect);
					info.Highlight = false;
				}
			}
		}

		/// <summary>
		/// _ReadRegister must be set before a register with a non-negative converted index is
		/// shown. Otherwise Value is set to 0xffffffff. All hover and edit flags are cleared,
		/// fields narrower than 8 bits are switched to binary, and the view scrolls to the top.
		/// </summary>
		public void DisplayRegister(Register reg)
		{
			// An edit still open belongs to the register shown so far, so it is committed there.
			CheckForFinishEditingValue();
			currentRegister = reg;
			if (ConvertRegIndex.Convert(reg.RegIndex) > -1)
			{
				currentRegister.Value = _ReadRegister(ConvertRegIndex.Convert(currentRegister.RegIndex));
			}
			else
			{
				currentRegister.Value = 0xffffffff;
			}
			ValueToBits(currentRegister);
			foreach (var info in reg.BitInfo)
			{
				info.Highlight = false;
				info.Editing = false;
				if (info.Span < 8)
					info.bitFormat = eBitFormat.eBinary;
			}
			scrollBar.Value = 0;
			this.Invalidate();
		}

		/// <summary>
		/// Editing is cleared before the repaint so the field is drawn without the edit styling.
		/// The register is written only when the converted index is not negative. The value is then
		/// read back and unpacked, so the display shows what the read callback returns rather than
		/// the text that was typed.
		/// </summary>
		private void CheckForFinishEditingValue()
		{
			if (bitInfoEditing != null)
			{
				string str = textBox.Text;
				bitInfoEditing.Editing = false;

				Rectangle valueRect = bitInfoEditing.ValueRectangle;
				valueRect.Offset(0, scrollYOffset);
				Rectangle formatRect = new Rectangle(valueRect.X, valueRect.Y - 20, valueRect.Width, valueRect.Height + 20);
				this.Invalidate(formatRect);
				bitInfoEditing.Value = ParseFormat(str, bitInfoEditing.Span, bitInfoEditing.bitFormat);
				BitsToValue(currentRegister);
				if (ConvertRegIndex.Convert(currentRegister.RegIndex) > -1)
				{
					_WriteRegister(ConvertRegIndex.Convert(currentRegister.RegIndex), currentRegister.Value);
					currentRegister.Value = _ReadRegister(ConvertRegIndex.Convert(currentRegister.RegIndex));
				}
				else
				{
					currentRegister.Value = 0xffffffff;
				}
				ValueToBits(currentRegister);
				this.Invalidate(Rectangle.Round(currentRegister.ValueRectangle));
				bitInfoEditing = null;

				if (textBox != null)
				{
					this.Controls.Remove(textBox);
					textBox.Dispose();
					textBox = null;
				}
			}
		}

		/// <summary>
		/// A right-click only picks the field for the format menu. A left-click commits any open
		/// edit, respects read-only flags on the register and the field, and then either toggles a
		/// single bit or opens an edit box over the value.
		/// </summary>
		private void MegaCellRegister_MouseClick(object sender, MouseEventArgs e)
		{
			if (currentRegister == null)
			{
				return;
			}
			Point point = e.Location;

			if (e.Button == MouseButtons.Right)
			{
				Point screenPoint = this.PointToScreen(point);
				foreach (BitInfo info in currentRegister.BitInfo)
				{
					Rectangle nameRect = info.ValueRectangle;
					nameRect.Offset(0, scrollYOffset);
					if (nameRect.Contains(point))
					{
						bitInfoRightClick = info;
						contextMenuStrip2.Show(screenPoint);
						break;
					}
				}
				return;
			}

			CheckForFinishEditingValue();

			//Don't allow editing
			if (currentRegister.ReadOnly != null && currentRegister.ReadOnly.ToUpper() == "YES")
			{
				return;
			}

			Rectangle valueRect;
			foreach (BitInfo info in currentRegister.BitInfo)
			{
				valueRect = info.ValueRectangle;
				valueRect.Offset(0, scrollYOffset);
				if (valueRect.Contains(point))
				{
					//Don't allow editing
					if (info.ReadOnly != null && info.ReadOnly.ToUpper() == "YES")
					{
						return;
					}

					if (info.Span == 1 && MaximRegisterViewParent.ToggleBitClick == true)
					{
						// Every bit is inverted, but BitsToValue uses only the lowest bit of a
						// span-1 field. A 0 therefore becomes a 1.
						info.Value = ~info.Value;
						BitsToValue(currentRegister);
						// As for an edit: only an accessible register is written, then read back.
						if (ConvertRegIndex.Convert(currentRegister.RegIndex) > -1)
						{
							_WriteRegister(ConvertRegIndex.Convert(currentRegister.RegIndex), currentRegister.Value);
							currentRegister.Value = _ReadRegister(ConvertRegIndex.Convert(currentRegister.RegIndex));
							ValueToBits(currentRegister);
						}
						Rectangle formatRect = new Rectangle(valueRect.X, valueRect.Y - 20, valueRect.Width, valueRect.Height + 20);
						this.Invalidate(formatRect);

						return;
					}

					// The TextBox is placed at the scrolled position, so it covers the value box
					// exactly as it appears on screen.
					Rectangle rectSaved = valueRect;
					bitInfoEditing = info;
					bitInfoEditing.Editing = true;
		
					Rectangle formatRect2 = new Rectangle(valueRect.X, valueRect.Y - 20, valueRect.Width, valueRect.Height + 20);
					this.Invalidate(formatRect2);

					textBox = new TextBox();
					textBox.Location = rectSaved.Location; 
					textBox.Multiline = false; 
					textBox.Name = "textBox"; 
					textBox.Size = rectSaved.Size;
					textBox.TextAlign = HorizontalAlignment.Center;
					textBox.Size = rectSaved.Size;
					textBox.TabIndex = 1; 
					textBox.Text = FormatValue(bitInfoEditing.Value, bitInfoEditing.Span, bitInfoEditing.bitFormat, true); 
					// Entry is limited to the width of the field's largest value in its format. For
					// example, a 4-bit binary field accepts at most 4 characters, an 8-bit decimal
					// one 3.
					textBox.MaxLength = FormatValue(uint.MaxValue >> (32 - bitInfoEditing.Span), bitInfoEditing.Span, bitInfoEditing.bitFormat, true).Length;
					textBox.BackColor = valueNormalBackground.Color;
					textBox.BorderStyle = BorderStyle.FixedSingle;
					textBox.Cursor = Cursors.Hand;

					// Enter commits the edit. Clicking elsewhere or leaving the control commits it
					// through the other paths.
					textBox.KeyPress += new KeyPressEventHandler(textBoxRegisterName_KeyPress);
					textBox.TextAlign = HorizontalAlignment.Center;
					this.Controls.Add(textBox);
					textBox.Focus();
					textBox.SelectionStart = 0;
					textBox.SelectionLength = textBox.Text.Length;
					textBox.Select();
				}
			}
		}

		private void textBoxRegisterName_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
				CheckForFinishEditingValue();
		}

		/// <summary>
		/// Commits an open edit when focus moves to another control.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{
			if (bitInfoEditing != null && bitInfoEditing.Editing == true)
				CheckForFinishEditingValue();

			base.OnLeave(e);
		}

		/// <summary>
		/// Changes the field's display format only. The stored value stays the same.
		/// </summary>
		private void hexMenuItem_Click(object sender, EventArgs e)
		{
			bitInfoRightClick.bitFormat = eBitFormat.eHex;
			this.Invalidate(bitInfoRightClick.ValueRectangle);
		}

		private void BinaryMenuItem_Click(object sender, EventArgs e)
		{
			bitInfoRightClick.bitFormat = eBitFormat.eBinary;
			this.Invalidate(bitInfoRightClick.ValueRectangle);
		}

		private void decimalMenuItem_Click(object sender, EventArgs e)
		{
			bitInfoRightClick.bitFormat = eBitFormat.eDec;
			this.Invalidate(bitInfoRightClick.ValueRectangle);
		}

        public MaximRegisterView MaximRegisterViewParent { get; set; }

		/// <summary>
		/// components owns the context menu, so disposing it also disposes the menu.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the Hex/Binary/Decimal context menu and connects the mouse move and click
		/// handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.contextMenuStrip2 = new ContextMenuStrip(this.components);
			this.hexMenuItem = new ToolStripMenuItem();
			this.BinaryMenuItem = new ToolStripMenuItem();
			this.decimalMenuItem = new ToolStripMenuItem();
			this.contextMenuStrip2.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStrip2
			// 
			this.contextMenuStrip2.Items.AddRange(new ToolStripItem[] {
				this.hexMenuItem,
				this.BinaryMenuItem,
				this.decimalMenuItem});
			this.contextMenuStrip2.Name = "contextMenuStrip2";
			this.contextMenuStrip2.Size = new Size(122, 70);
			// 
			// hexMenuItem
			// 
			this.hexMenuItem.Name = "hexMenuItem";
			this.hexMenuItem.Size = new Size(121, 22);
			this.hexMenuItem.Text = "Hex";
			this.hexMenuItem.Click += new EventHandler(this.hexMenuItem_Click);
			// 
			// BinaryMenuItem
			// 
			this.BinaryMenuItem.Name = "BinaryMenuItem";
			this.BinaryMenuItem.Size = new Size(121, 22);
			this.BinaryMenuItem.Text = "Binary";
			this.BinaryMenuItem.Click += new EventHandler(this.BinaryMenuItem_Click);
			// 
			// decimalMenuItem
			// 
			this.decimalMenuItem.Name = "decimalMenuItem";
			this.decimalMenuItem.Size = new Size(121, 22);
			this.decimalMenuItem.Text = "Decimal";
			this.decimalMenuItem.Click += new EventHandler(this.decimalMenuItem_Click);
			// 
			// RegisterControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Name = "MegaCellRegister";
			this.Size = new Size(650, 484);
			this.MouseMove += new MouseEventHandler(this.UserControl1_MouseMove);
			this.MouseClick += new MouseEventHandler(this.MegaCellRegister_MouseClick);
			this.contextMenuStrip2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
