namespace AlraVio
{
	using System;
	using System.Windows.Forms;
    using System.Drawing.Drawing2D;
    using AlraVio.Common.Helpers;

	#region Related Data Structures

	/// <summary>
	/// Define the states of the an item that is painted in the owner-drawn list.
	/// </summary>
	[Flags]
	public enum WelrevexListViewItemStates
	{
		/// <summary>
		/// Has the user selected this item?
		/// </summary>
		Selected        = 1,
		/// <summary>
		/// Should I gray the text?  (i.e. the control does not have focus)
		/// </summary>
		Grayed          = 2,
		/// <summary>
		/// Is this item checked?
		/// </summary>
		Checked          = 8,
		/// <summary>
		/// Has the item have the focus?
		/// </summary>
		Focused         = 16,
		/// <summary>
		/// Is this surface the default?
		/// </summary>
		Default         = 32,
		/// <summary>
		/// Is the mouse hovering over this item?
		/// </summary>
		Hot             = 64,
		/// <summary>
		/// Is this item marked?
		/// </summary>
		Marked          = 128,
		/// <summary>
		/// Is this item indeterminate?  
		/// </summary>
		Indeterminate   = 256,
		/// <summary>
		/// Should the keyboard cues be shown?  
		/// </summary>
		ShowKeyboardCues = 512
	}
	#endregion Related Data Structures

	#region Event Delegates

	/// <summary>
	/// Define the event signature for the DrawItem event.  It passes a reference
	/// to the sender and the standard DrawItemEventArgs.
	/// </summary>
	public delegate void DrawItemEventHandler(object sender, DrawItemEventArgs e);

	/// <summary>
	/// Define the event signature for the DroppedDown event.  It passes a reference
	/// to the sender and no arguments.
	/// </summary>
	public delegate void DroppedDownEventHandler(object sender, EventArgs e);

	/// <summary>
	/// Define the event signature for the MeasureEvent event.  It passes a reference
	/// to the sender and the standard MeasureItemEventArgs.
	/// </summary>
	public delegate void MeasureItemEventHandler(object sender, MeasureItemEventArgs e);

	#endregion Event Delegates

}
