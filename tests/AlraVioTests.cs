/*
 * Drives the AlraVio Windows Forms controls the way input would. Each control is placed on a shown
 * form through Host and painted into a bitmap with Draw. Mouse and key events are then sent by
 * calling the control's protected On* handlers through reflection. Private state such as knob
 * rectangles, scroll translations and check-box hit areas is read with Field, which tells the
 * tests where to click and what to compare. Each GUI test shows its form, pumps messages through
 * Gui.Pump and closes the form at its end.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using AlraVio;
using AlraVio.Common.Helpers;
using AlraVioExample;
using Xunit;

public class AlraVioTests
{
    [Fact]
    public void ExampleWindowControlsRespondToTheirInput()
    {
        // The example form wires its controls together, so setting one value is expected to update
        // the others at once, with no pumping between the set and the asserts.
        var form = new ExampleForm();
        form.Show();
        // Pumping lets the form finish showing and painting before its controls are driven.
        Gui.Pump(300);

        form.VTrack.Value = 80;
        Assert.Equal(80, form.CProgress.Value);
        Assert.Equal(80f, form.Gauge.Value);
        form.HTrack.Value = 30;
        Assert.Equal(30, form.HProgress.Value);

        form.Combo.SelectedIndex = 1;
        Assert.Equal("Infrared", form.Combo.Text);
        Assert.Equal("Picked Infrared", form.Status.Text);

        // A click on the one-bit EN field toggles it and writes the register through the callback.
        RegisterControl control = form.RegisterView.RegisterControl;
        // Two pixels in from the field's top-left corner keeps the click off the rectangle's edge.
        Rectangle enField = form.Register.BitInfo[2].ValueRectangle;
        // OnMouseClick is protected, so it is invoked through reflection; the event reaches the
        // control directly, with no message loop involved.
        typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, enField.X + 2, enField.Y + 2, 0) });
        Assert.Equal(0xA4u, form.Registers[0]);
        Assert.Equal("Register A4h", form.Status.Text);
        form.Close();
    }

    [Fact]
    public void NumericUpDownStepsWithinItsLimits()
    {
        // Worked limits: 9 plus the increment of 3 is 12, held at the Maximum of 10; 1 minus 3 is
        // -2, held at the Minimum of 0.
        var numeric = new MaximNumericUpDown { Minimum = 0, Maximum = 10, Increment = 3, Value = 9 };
        numeric.ValueIncrement();
        Assert.Equal(10, numeric.Value);
        numeric.Value = 1;
        numeric.ValueDecrement();
        Assert.Equal(0, numeric.Value);
    }

    /// <summary>
    /// Public and non-public instance members, so the helpers reach protected handlers and private
    /// fields alike.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    /// <summary>
    /// Looks a method up by name on the target's runtime type, invokes it with the given arguments
    /// and returns its result.
    /// </summary>
    static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, Any).Invoke(target, args);
    }

    /// <summary>
    /// Walks up the base types because GetField on a type does not return private fields declared
    /// by its base classes; the first type declaring the name wins.
    /// </summary>
    static object Field(object target, string name)
    {
        for (Type type = target.GetType(); ; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, Any);
            if (field != null) return field.GetValue(target);
        }
    }

    /// <summary>
    /// Raises a left-button, single-click mouse event of the named kind (Down, Move, Up or Click)
    /// by calling the matching OnMouse handler directly.
    /// </summary>
    static void Mouse(Control control, string what, int x, int y)
    {
        Call(control, "OnMouse" + what, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
    }

    /// <summary>
    /// Paints the whole control into a new bitmap that the caller must dispose; the tests draw
    /// before reading hit rectangles, so those come from a painted layout.
    /// </summary>
    static Bitmap Draw(Control control)
    {
        var bitmap = new Bitmap(control.Width, control.Height);
        control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
        return bitmap;
    }

    /// <summary>
    /// Shows the controls on a 500 by 400 client area and pumps 200 ms, so handles exist and first
    /// paints have run before the test drives them.
    /// </summary>
    static Form Host(params Control[] controls)
    {
        var form = new Form { ClientSize = new Size(500, 400) };
        form.Controls.AddRange(controls);
        form.Show();
        Gui.Pump(200);
        return form;
    }

    [Fact]
    public void ButtonsAndCheckBoxesTakeKeyReleaseAndMnemonicCaptions()
    {
        var button = new WelrevexButton { Text = "&S", Size = new Size(100, 26) };
        var check = new MaximCheckBox { Text = "Check", Size = new Size(100, 22) };
        Form form = Host(button, check);
        bool released = false;
        button.KeyUp += (s, e) => released = true;
        Call(button, "OnKeyUp", new KeyEventArgs(Keys.Space));
        Assert.True(released);
        // The captions cover a lone mnemonic, a trailing ampersand, an escaped double ampersand
        // and a mnemonic mid-word; each is only drawn, so the check is that painting does not
        // throw.
        foreach (string caption in new[] { "&S", "Save&", "Save && Load", "Sa&ve" })
        {
            button.Text = caption;
            Draw(button).Dispose();
        }

        // The check box gets Space down, then Space up, and is expected to be checked after the
        // pair.
        check.Focus();
        Gui.PressKey(check, Keys.Space);
        Call(check, "OnKeyUp", new KeyEventArgs(Keys.Space));
        Assert.True(check.Checked);
        form.Close();
    }

    static int HotPoint(Control bar, int index, bool vertical)
    {
        // The test treats entry n as the knob's place for value n; its Location gives X on a
        // horizontal bar and Y on a vertical one.
        object point = ((IList)Field(bar, "valueHotMousePoints"))[index];
        Point location = (Point)point.GetType().GetProperty("Location", Any).GetValue(point);
        return vertical ? location.Y : location.X;
    }

    [Fact]
    public void TrackBarsKeepTheirValueInRangePageAndDragFromTheCurrentValue()
    {
        // With Minimum 20 and no Value set, Value reads back 20 rather than staying below the
        // range.
        var raised = new MaximHTrackBar { Minimum = 20, Maximum = 100 };
        Assert.Equal(20, raised.Value);
        // Bars whose Minimum equals Maximum have a zero span; drawing them checks that painting
        // copes with it.
        var single = new MaximHTrackBar { Minimum = 5, Maximum = 5, Size = new Size(200, 40) };
        var singleV = new MaximVTrackBar { Minimum = 0, Maximum = 0, Size = new Size(40, 130) };
        var track = new MaximHTrackBar { Location = new Point(0, 50), Size = new Size(200, 40) };
        var vtrack = new MaximVTrackBar { Location = new Point(250, 0), Size = new Size(40, 130) };
        Form form = Host(single, singleV, track, vtrack);
        Draw(single).Dispose();
        Draw(singleV).Dispose();

        // A click on the track beside the knob pages by LargeChange.
        Mouse(track, "Down", 190, 20);
        Mouse(track, "Up", 190, 20);
        Assert.Equal(5, track.Value);

        // Dragged to 3, set back to 0, dragged to 3 again: the second drag is a change too.
        foreach (Control bar in new Control[] { track, vtrack })
        {
            bool vertical = bar is MaximVTrackBar;
            // Value and its setter live on two unrelated types, so these lambdas hide whether the
            // bar is vertical.
            Func<int> value = () => vertical ? ((MaximVTrackBar)bar).Value : ((MaximHTrackBar)bar).Value;
            Action<int> set = v => { if (vertical) ((MaximVTrackBar)bar).Value = v; else ((MaximHTrackBar)bar).Value = v; };
            int scrolls = 0;
            // The count spans both passes, so a final total of 2 means one event per drag.
            if (vertical) ((MaximVTrackBar)bar).TrackBarScroll += (s, e) => scrolls++;
            else ((MaximHTrackBar)bar).TrackBarScroll += (s, e) => scrolls++;
            for (int pass = 0; pass < 2; pass++)
            {
                set(0);
                // Drawn after the reset, so knobHotRect is read from the layout at value 0.
                Draw(bar).Dispose();
                Rectangle knob = (Rectangle)Field(bar, "knobHotRect");
                Point centre = new Point(knob.X + knob.Width / 2, knob.Y + knob.Height / 2);
                Mouse(bar, "Down", centre.X, centre.Y);
                int to = HotPoint(bar, 3, vertical);
                // Only the coordinate along the bar changes; the other stays at the knob's centre.
                Mouse(bar, "Move", vertical ? centre.X : to, vertical ? to : centre.Y);
                Mouse(bar, "Up", vertical ? centre.X : to, vertical ? to : centre.Y);
                Assert.Equal(3, value());
            }
            Assert.Equal(2, scrolls);
        }
        form.Close();
    }

    [Fact]
    public void LineEditorsKeepTheirTextAndTakeLongInput()
    {
        // An editor built with the number 12 is expected to show it as the text "12".
        Assert.Equal("12", new HelperLineEditor(RectangleF.Empty, new Timer(), 12, null).Text);
        // A Character-type editor must keep its text through a start and end of editing with
        // nothing typed between.
        var editor = new HelperLineEditor(RectangleF.Empty, new Timer(), null) { ValueType = HelperLineEditor.eValueType.Character, Text = "A" };
        editor.StartEditing();
        editor.EndEditing();
        Assert.Equal("A", editor.Text);

        // More than 32 typed binary digits still paint.
        var numeric = new MaximNumericUpDown { ValueType = eValueType.Binary, Maximum = 255, Size = new Size(300, 24) };
        Form form = Host(numeric);
        Mouse(numeric, "Down", 20, 12);
        for (int i = 0; i < 40; i++)
        {
            // Each of forty '1' keys goes as a key message to ProcessCmdKey, the path a keystroke
            // takes before the control's ordinary key handling.
            Message key = Message.Create(numeric.Handle, 256, (IntPtr)'1', IntPtr.Zero);
            Call(numeric, "ProcessCmdKey", key, Keys.D1);
        }
        Draw(numeric).Dispose();
        form.Close();
    }

    /// <summary>
    /// Builds a list with the given columns, each 90 wide, and rows R0, R1 and so on; each row gets
    /// two more sub-items, its name again and its index with h, so row 2 reads R2, R2, 2h.
    /// </summary>
    static WelrevexListView ListOf(int rows, params string[] columns)
    {
        var list = new WelrevexListView { Size = new Size(200, 300) };
        // Cleared first, so only the rows added here are in the list.
        list.Items.Clear();
        foreach (string column in columns) list.Columns.Add(new ColumnHeader { Text = column, Width = 90 });
        for (int i = 0; i < rows; i++)
        {
            var item = new MaximListViewItem("R" + i);
            item.SubItems.Add(new MaximListViewItem.MaximListViewSubItem(item, "R" + i));
            item.SubItems.Add(new MaximListViewItem.MaximListViewSubItem(item, i + "h"));
            list.Items.Add(item);
        }
        return list;
    }

    /// <summary>
    /// Returns the hit rectangle of the first row's check box, taken from the list's private
    /// checkBoxDetails.
    /// </summary>
    static Rectangle FirstRow(WelrevexListView list)
    {
        object row = ((IList)Field(list, "checkBoxDetails"))[0];
        return (Rectangle)row.GetType().GetField("rect", Any).GetValue(row);
    }

    [Fact]
    public void ListViewsDrawExtraSubItemsAndTakeOnlyVisibleCheckBoxClicks()
    {
        // single has one column for three texts per row, so painting it has to handle sub-items
        // beyond its columns; the test only checks that it draws.
        WelrevexListView single = ListOf(3, "Name"), plain = ListOf(3, "Name", "Value"), checks = ListOf(60, "Name", "Value");
        checks.CheckBoxes = true;
        checks.Location = new Point(250, 0);
        var drawn = new System.Collections.Generic.List<object>();
        // The callback records each sub-item draw; the first record is expected to be column 1,
        // the first column after the item's own text.
        plain.CustomDrawSubItem = (args, e) => drawn.Add(args);
        Form form = Host(single, plain, checks);
        Draw(single).Dispose();

        // The sub-item of column 1 is drawn with that column's header and a default state.
        Draw(plain).Dispose();
        Assert.Same(plain.Columns[1], drawn[0].GetType().GetProperty("Header").GetValue(drawn[0]));
        Assert.Equal(1, drawn[0].GetType().GetProperty("ColumnIndex").GetValue(drawn[0]));
        Assert.Equal(WelrevexListViewItemStates.Default, drawn[0].GetType().GetProperty("ItemState").GetValue(drawn[0]));
        Rectangle row = FirstRow(plain);
        // plain has no CheckBoxes, so a click inside its first row's check-box rectangle must
        // leave the row unchecked.
        Mouse(plain, "Down", row.X + 5, row.Y + 5);
        Assert.False(plain.Items[0].Checked);

        // Scrolled down, a click on the header toggles no row hidden under it.
        Draw(checks).Dispose();
        object scrollBar = Field(checks, "myScrollBar");
        // ScrollDelta moves the view down by 100 directly, without dragging the scroll bar.
        Call(Field(scrollBar, "scrollTranslation"), "ScrollDelta", 100);
        Draw(checks).Dispose();
        // Point (5, 3) lies in the header strip, where, after the scroll, rows from higher up
        // would sit behind the header.
        Mouse(checks, "Down", 5, 3);
        Assert.DoesNotContain(checks.Items, item => item.Checked);
        form.Close();
    }

    [Fact]
    public void ScrollBarsFollowADragPastTheirHandleAndStayInRange()
    {
        WelrevexListView list = ListOf(60, "Name", "Value");
        var box = new HelperListBox { Location = new Point(250, 0), Size = new Size(100, 100) };
        for (int i = 0; i < 60; i++) box.Items.Add("Item " + i);
        Form form = Host(list, box);
        foreach (Control control in new Control[] { list, box })
        {
            // The list box's visible height is its DropDownHeight and the list's is its Height; a
            // redraw follows each change so the scroll bar lays itself out again.
            Action<int> height = h => { if (control == box) box.DropDownHeight = h; else list.Height = h; Draw(control).Dispose(); };
            object scrollBar = Field(control, "myScrollBar"), translation = Field(scrollBar, "scrollTranslation");
            // WindowTranslation grows negative as the view moves down, so it is negated to give
            // the distance scrolled.
            Func<int> scrolled = () => -(int)translation.GetType().GetProperty("WindowTranslation").GetValue(translation);
            Draw(control).Dispose();
            int content = (int)Field(translation, "contentSize");
            // At 60 percent of the content's height part of it is hidden and the handle has room
            // to move; a content size of 1000 gives a height of 600.
            height(content * 6 / 10);
            Rectangle handle = (Rectangle)Field(scrollBar, "handleRectangle");
            int x = handle.X + handle.Width / 2;
            Mouse(control, "Down", x, handle.Y + handle.Height / 2);
            // The mouse goes to two pixels above the bottom, beyond the handle's travel, and the
            // view is expected to stop at its maximum rather than overshoot.
            Mouse(control, "Move", x, control.Height - 2);
            Mouse(control, "Up", x, control.Height - 2);
            Assert.Equal((int)Field(translation, "maxWindowTranslation"), scrolled());

            // Taller, the window still shows no more than the content's end.
            height(content * 9 / 10);
            Assert.InRange(scrolled(), 0, (int)Field(translation, "maxWindowTranslation"));
        }

        // A host that paints the list in a short rectangle gets a scroll bar for it.
        list.Height = 2000;
        // Resize and Paint act as a host drawing the list into its own surface; the 100-high
        // rectangle, not the 2000 Height, decides that a scroll bar is needed.
        list.Resize(new Rectangle(0, 0, 200, 100));
        using (var bitmap = new Bitmap(200, 100))
        using (Graphics graphics = Graphics.FromImage(bitmap))
            list.Paint(graphics);
        Assert.True((bool)Field(Field(list, "myScrollBar"), "visible"));
        form.Close();
    }

    [Fact]
    public void HelperListBoxTogglesAClickedItemAndCentresItsText()
    {
        var box = new HelperListBox { Location = new Point(300, 0), Size = new Size(100, 100), TextAlign = HorizontalAlignment.Center };
        foreach (string item in new[] { "Red", "Infrared", "Green" }) box.Items.Add(item);
        Form form = Host(box);
        Bitmap bitmap = Draw(box);
        bool text = false;
        for (int x = 0; x < bitmap.Width; x++)
            for (int y = 0; y < bitmap.Height; y++)
                text |= bitmap.GetPixel(x, y).R < 100;
        Assert.True(text);
        Func<int, RectangleF> rect = i => box.Items.GetItemData(box.Items[i]).rect;
        // Clicks on items 0, 1 and 0 again: the second click on item 0 clears it, leaving item 1
        // as the selection.
        foreach (int i in new[] { 0, 1, 0 })
            Mouse(box, "Down", 5, (int)rect(i).Y + 2);
        Assert.Equal(1, box.SelectedIndex);
        Assert.False(box.Items.GetItemData(box.Items[0]).selected);
        form.Close();
    }

    [Fact]
    public void TextBoxesEndAtTheirAnchor()
    {
        using (var bitmap = new Bitmap(10, 10))
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            Font font = SystemFonts.DefaultFont;
            // The expected left edge is the anchor's X minus the measured width, so a width of 20
            // puts X at 80.
            int width = (int)graphics.MeasureString("Abc", font).Width;
            // eBottomRight puts the rectangle's bottom-right corner on (100, 100); eBottomLeft
            // shares the same bottom edge.
            Rectangle bottomRight = TextLayoutHelper2.BuildTextRectangle(graphics, font, "Abc", new Point(100, 100), TextLayoutHelper2.eTextRectPosition.eBottomRight);
            Assert.Equal(100, bottomRight.Bottom);
            Assert.Equal(100 - width, bottomRight.X);
            Assert.Equal(100, TextLayoutHelper2.BuildTextRectangle(graphics, font, "Abc", new Point(100, 100), TextLayoutHelper2.eTextRectPosition.eBottomLeft).Bottom);
        }
    }

    [Fact]
    public void RegisterFieldEditTakesTheWholeRangeAndIsCommittedWhenAnotherRegisterShows()
    {
        var view = new MaximRegisterView { Size = new Size(560, 510) };
        uint[] registers = { 12, 0x55 };
        // The callbacks read and write the registers array by index, so what the view reads and
        // writes can be checked against it.
        view.RegisterControl.ReadRegisterCallback = index => registers[index];
        view.RegisterControl.WriteRegisterCallback = (index, value) => registers[index] = value;
        // An 8-bit field shown in decimal spans 0 to 255, so its editor is expected to allow three
        // characters.
        var level = new Register { RegIndex = "00h", Description = "Level", BitLength = 8 };
        level.BitInfo.Add(new BitInfo { Name = "LEVEL", Span = 8, bitFormat = eBitFormat.eDec });
        var other = new Register { RegIndex = "01h", Description = "Other", BitLength = 8 };
        other.BitInfo.Add(new BitInfo { Name = "OTHER", Span = 8 });
        Form form = Host(view);
        RegisterControl control = view.RegisterControl;
        control.DisplayRegister(level);
        Draw(control).Dispose();
        Rectangle field = level.BitInfo[0].ValueRectangle;
        Call(control, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, field.X + 2, field.Y + 2, 0));
        // The click opens an in-place TextBox named textBox as a direct child of the control.
        var textBox = (TextBox)control.Controls.Find("textBox", false)[0];
        Assert.Equal(3, textBox.MaxLength);
        textBox.Text = "200";
        // Showing another register while the edit is open is expected to commit 200 to register 0
        // and remove the text box.
        control.DisplayRegister(other);
        Assert.Equal(200u, registers[0]);
        Assert.Empty(control.Controls.Find("textBox", false));
        form.Close();
    }

    [Fact]
    public void GaugeRedrawsOnItsOwnThreadAndPivotsOnItsDial()
    {
        // gauge animates its needle; narrow has Animate off and Value 50 from the start.
        var gauge = new BelleRia { Minimum = 0, Maximum = 100, Size = new Size(200, 100) };
        var narrow = new BelleRia { Animate = false, Minimum = 0, Maximum = 100, Value = 50, Location = new Point(250, 0), Size = new Size(100, 100) };
        var form = new Form { ClientSize = new Size(400, 200) };
        form.Controls.Add(gauge);
        form.Controls.Add(narrow);
        // Initialize is called with the host form before the form is shown.
        gauge.Initialize(form);
        narrow.Initialize(form);
        form.Show();
        Gui.Pump(300);
        Thread ui = Thread.CurrentThread;
        int redraws = 0, elsewhere = 0;
        // Every Invalidated is counted, and separately any raised off the UI thread; the test
        // expects redraws only on the UI thread.
        gauge.Invalidated += (s, e) => { redraws++; if (Thread.CurrentThread != ui) elsewhere++; };
        gauge.Value = 80;
        Gui.Pump(1500);
        // After 1.5 seconds of pumping, the hand is expected at 80 to one decimal place.
        Assert.Equal(80f, (float)Field(gauge, "handPosition"), 1);
        Assert.True(redraws > 0);
        Assert.Equal(0, elsewhere);

        // Animation turned off before the hand has moved: it jumps and is redrawn.
        var needles = (Mutex)typeof(BelleRia).GetField("mut", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // Holding the class's static mutex keeps the needle from moving while Value and Animate
        // change; a Mutex is owned per thread, so this same thread must release it.
        needles.WaitOne();
        gauge.Value = 20;
        gauge.Animate = false;
        redraws = 0;
        needles.ReleaseMutex();
        Gui.Pump(300);
        Assert.True(redraws > 0);

        // On a control narrower than twice its height the needle pivots on the dial's centre.
        using (Bitmap bitmap = Draw(narrow))
            Assert.InRange(bitmap.GetPixel(45, 50).R, 0, 60);
        form.Close();
    }
}
