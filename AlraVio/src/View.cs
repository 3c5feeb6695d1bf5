/*
 * Repaints the spinner from scratch on each call. It lays out a value area and two 12-pixel-wide
 * button rectangles stacked on the right. It stores these rectangles in fields that
 * MaximNumericUpDown uses for hit testing, and gives the value area to the LineEditor as its
 * client rectangle. Colours come from the control's press, hover and enabled state. After the
 * shapes and the plus and minus signs are drawn, the LineEditor paints the text last.
 */
using AlraVio;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AlraVio.Common.Helpers;

namespace AlraVio
{
	internal class View
	{
		/// <summary>
		/// These are set only by Draw, so they stay empty until the first paint.
		/// </summary>
		internal Rectangle valueRect;
		internal Rectangle plusRect;
		internal Rectangle minusRect;

		internal Rectangle valueStringRect;
		public void Draw(MaximNumericUpDown model, ValueClass valueClass,
			Graphics graphics, LineEditor lineEditor)
		{
			Color baseUpperColor = Color.FromArgb(253, 253, 253);
			Color baseLowerColor = Color.FromArgb(218, 218, 218);

			Color wellUpperColor = Color.FromArgb(240, 240, 240);
			Color wellLowerColor = Color.FromArgb(246, 246, 246);

			Color hilightColor = Color.FromArgb(152, 243, 236);
			Color hilighthoverColor = Color.FromArgb(29, 211, 210);

			Color mouseOverColor = Color.FromArgb(216, 243, 241);
			Color mouseOverhoverColor = Color.FromArgb(160, 224, 220);

			Color borderColor = Color.FromArgb(206, 206, 206);
			Color borderColorhover = Color.FromArgb(29, 211, 210);

			Color textColor = Color.Black;
			Color textColorDisable = Color.Gray;

			Color c1 = baseUpperColor;
			Color c2 = baseLowerColor;

			Color textColorF = model.ForeColor;

			Color borderColorF = borderColor;
			Color borderColorB = Color.Black;
			Color borderColorBMouseOver = Color.FromArgb(0, 176, 176);

			Color pressColor = Color.FromArgb(182, 182, 182);
			Color backColor = Color.FromArgb(240, 240, 240);
			Color backColorMinus = Color.FromArgb(240, 240, 240);

			bool focused = model.Focused;
			bool selected = model.hover;

			// For each button, pressed takes precedence over hover, and the default is flat grey.
			if (model.plusPressed)
			{
				backColor = hilightColor;
			}
			else if (model.plusHover)
			{
				backColor = mouseOverColor;
			}

			if (model.minusPressed)
			{
				backColorMinus = hilightColor;
			}
			else if (model.minusHover)
			{
				backColorMinus = mouseOverColor;
			}

			// A disabled control gets grey text and a flatter, lighter gradient.
			if (!model.Enabled)
			{
				textColorF = textColorDisable;
				c1 = wellUpperColor;
				c2 = wellLowerColor;
			}

			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			
			Color bgColor = Color.White;
			// The parent's colour, at full opacity; white without a parent.
			if (model.Parent != null)
				bgColor = Color.FromArgb(255, model.Parent.BackColor.R, model.Parent.BackColor.G, model.Parent.BackColor.B);
			graphics.Clear(bgColor);

			int pillRadius = 5;
			string str = model.valueClass.ToString();
			SizeF sz = graphics.MeasureString(str, model.Font);
			
			float x = sz.Width;
			
			// Layout for a 100x20 client area: coreRect is 100x19, valueRect is 88 wide, and the
			// button split is at 19/2 = 9, giving plus (88,0)-(100,9) and minus (88,9)-(100,19).
			Rectangle coreRect = new Rectangle(
				0,
				0,
				model.ClientRectangle.Width,
				model.ClientRectangle.Height - 1);

			valueRect = new Rectangle(0,0,
				model.ClientRectangle.Width-12,
				model.ClientRectangle.Height-1);

			plusRect = Rectangle.FromLTRB(coreRect.Right - 12, coreRect.Top,
				coreRect.Right, coreRect.Bottom / 2);
			minusRect = Rectangle.FromLTRB(coreRect.Right - 12, coreRect.Bottom / 2,
				coreRect.Right, coreRect.Bottom);
			lineEditor.ClientRectangle = valueRect;

			// The value area has its left corners rounded by arcs 5 pixels across, while its right
			// side is square where it meets the buttons.
			GraphicsPath path = new GraphicsPath();
			path.StartFigure(); path.AddArc(0, 0, pillRadius, pillRadius, 180, 90);
			path.AddLine(valueRect.Right, valueRect.Top, valueRect.Right, valueRect.Bottom);
			path.AddArc(valueRect.Left, valueRect.Bottom - pillRadius, pillRadius, pillRadius, 90, 90);
			path.CloseFigure();

			GraphicsPath plusPath = new GraphicsPath();
			plusPath.StartFigure();
			plusPath.AddLine(plusRect.Left,plusRect.Bottom,plusRect.Left,valueRect.Top);
			// Only the outer corner of each button is rounded: top-right for plus, bottom-right
			// for minus.
			plusPath.AddArc(plusRect.Right - (pillRadius+1), plusRect.Top, pillRadius, pillRadius, 270, 90);
			plusPath.AddLine(plusRect.Right-1, plusRect.Bottom, plusRect.Left, plusRect.Bottom);
			plusPath.CloseFigure();
			GraphicsPath minusPath = new GraphicsPath();
			minusPath.StartFigure();
			minusPath.AddLine(minusRect.Left, minusRect.Top, minusRect.Right - 1, minusRect.Top);
			minusPath.AddArc(minusRect.Right - (pillRadius+1), minusRect.Bottom - pillRadius, pillRadius, pillRadius, 0, 90);
			minusPath.AddLine(minusRect.Left, minusRect.Bottom, minusRect.Left, minusRect.Top);
			minusPath.CloseFigure();


			Rectangle holderRect = new Rectangle(15,
				0,
				model.ClientRectangle.Width - 16,
				model.ClientRectangle.Height);
			// At 90 degrees the gradient runs downward, from c2 at the top to c1 at the bottom.
			using (LinearGradientBrush lgb = new LinearGradientBrush(model.ClientRectangle,
				c2, c1,
				90))
			{
				graphics.FillPath(lgb, path);
			}

			using (SolidBrush b2 = new SolidBrush(backColor))
			{
				graphics.FillPath(b2, plusPath);
			}

			using (SolidBrush b3 = new SolidBrush(backColorMinus))
			{
				graphics.FillPath(b3, minusPath);
			}

			using (Pen borderPen = new Pen(borderColorF, 1))
			{
				graphics.DrawPath(borderPen, path);
				graphics.DrawPath(borderPen, plusPath);
				graphics.DrawPath(borderPen, minusPath);
			}
			path.Dispose();
			plusPath.Dispose();
			minusPath.Dispose();

			StringFormat format;
			using (SolidBrush sb_text = new SolidBrush(textColorF))
			{
				format = new StringFormat();
				format.Alignment = StringAlignment.Near;
				format.LineAlignment = StringAlignment.Center;
			}
			format.Dispose();

			valueStringRect= Rectangle.FromLTRB(coreRect.Left, coreRect.Top, plusRect.Left, minusRect.Bottom);
			using (Pen paintingPen = new Pen(borderColorF))
			{
				graphics.DrawLine(paintingPen, plusRect.Left, plusRect.Top, minusRect.Left, minusRect.Bottom-1);
				graphics.DrawLine(paintingPen, minusRect.Left, minusRect.Top, minusRect.Right, minusRect.Top);
			}
			graphics.SmoothingMode = SmoothingMode.None;

			// Signs are drawn at full contrast normally and at 0.55 when the control is disabled.
			float contrast = 1f;
			if (!model.Enabled)
			{
				contrast = 0.55f;
			}
			Color signColor = ColorHelper.SetContrast(contrast, Color.Black);
			using (Pen pen = new Pen(signColor))
			{
				// Each sign is centred in its button after a 1-pixel shift left. For plus at
				// (88,0)-(100,9), the centre is (93, 4.5), with arms reaching 2 pixels each way.
				int armLength = 2;
				RectangleF buttonRect = RectangleF.FromLTRB(plusRect.Left, plusRect.Top, plusRect.Right, plusRect.Bottom);
				buttonRect.Offset(-1f, 0f);
				float centerX = buttonRect.Left + buttonRect.Width / 2f;
				float centerY = buttonRect.Top + buttonRect.Height / 2f;
				graphics.DrawLine(pen, centerX, centerY - armLength, centerX, centerY + armLength);
				graphics.DrawLine(pen, centerX - armLength, centerY, centerX + armLength, centerY);
				buttonRect = RectangleF.FromLTRB(minusRect.Left, minusRect.Top, minusRect.Right, minusRect.Bottom);
				buttonRect.Offset(-1f, 0f);
				centerX = buttonRect.Left + buttonRect.Width / 2f;
				centerY = buttonRect.Top + buttonRect.Height / 2f;				
				graphics.DrawLine(pen, centerX - armLength, centerY, centerX + armLength, centerY);
			}
			// Outside editing, the editor text is resynced from valueClass on every paint, so
			// changes made without updating the editor still show.
			if (lineEditor.KeyboardEditMode == false)
			{
				lineEditor.stringValue = valueClass.ToString();
			}
			lineEditor.OnPaint(graphics, model.Font, model);
			return;
		}
	}
}
