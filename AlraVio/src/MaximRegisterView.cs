using System.Windows.Forms;

namespace AlraVio
{
	/// <summary>
	/// Hosts a RegisterControl and is its parent; ToggleBitClick lets a click on a one-bit field
	/// toggle it in place.
	/// </summary>
	public class MaximRegisterView : UserControl
	{
		public RegisterControl RegisterControl { get; private set; }
		public bool ToggleBitClick { get; set; }

		public MaximRegisterView()
		{
			RegisterControl = new RegisterControl();
			RegisterControl.Dock = DockStyle.Fill;
			RegisterControl.MaximRegisterViewParent = this;
			this.Controls.Add(RegisterControl);
		}
	}
}
