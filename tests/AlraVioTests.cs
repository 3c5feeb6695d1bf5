using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using AlraVio;
using AlraVioExample;
using Xunit;

public class AlraVioTests
{
    [Fact]
    public void ExampleWindowControlsRespondToTheirInput()
    {
        var form = new ExampleForm();
        form.Show();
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
        Rectangle enField = form.Register.BitInfo[2].ValueRectangle;
        typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, enField.X + 2, enField.Y + 2, 0) });
        Assert.Equal(0xA4u, form.Registers[0]);
        Assert.Equal("Register A4h", form.Status.Text);
        form.Close();
    }

    [Fact]
    public void NumericUpDownStepsWithinItsLimits()
    {
        var numeric = new MaximNumericUpDown { Minimum = 0, Maximum = 10, Increment = 3, Value = 9 };
        numeric.ValueIncrement();
        Assert.Equal(10, numeric.Value);
        numeric.Value = 1;
        numeric.ValueDecrement();
        Assert.Equal(0, numeric.Value);
    }
}
