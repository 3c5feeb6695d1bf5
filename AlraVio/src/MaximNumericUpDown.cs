/*
 * A WinForms spinner control that keeps its number in a ValueClass, paints itself through a View
 * and hands keyboard text entry to a LineEditor. A mouse press on the plus or minus rectangle
 * steps the value at once and starts a shared Timer. Each tick repeats the step while the left
 * button stays down, and after five slow ticks the interval drops from 250 ms to 50 ms. The same
 * timer also drives the LineEditor's own tick handler. A click inside the value rectangle starts
 * keyboard editing, and while editing lasts, mouse and key events go to the LineEditor. Finishing
 * an edit parses the editor's string back into ValueClass and raises ValueChanged.
 */
using AlraVio.Common.Helpers;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace AlraVio
{
	[ToolboxBitmap(typeof(NumericUpDown))]
	public class MaximNumericUpDown : Control
	{
		/// <summary>
		/// Child elements created with this control as their parent; each reports a
		/// MaximAccessibleObject, which exposes no children of its own.
		/// </summary>
		public class ChildControl : Control
		{
			public ChildControl(Control parent, string text)
				: base(parent, text)
			{

			}
			protected override AccessibleObject CreateAccessibilityInstance()
			{
				return new MaximAccessibleObject(this);
			}

		}
		/// <summary>
		/// Accessibility object for the spinner itself. Name falls back to Text when AccessibleName
		/// is null. The two ChildrenControls serve as its children.
		/// </summary>
		class MaximNumericUpDownAccessibleObject : Control.ControlAccessibleObject
		{

			MaximNumericUpDown ctrl;
			public MaximNumericUpDownAccessibleObject(Control ownerControl)
				: base(ownerControl)
			{

				ctrl = ownerControl as MaximNumericUpDown;
			}
			public override string Name
			{
				get
				{
					string name = ctrl.AccessibleName;
					if (name != null)
					{
						return name;
					}
					return ctrl.Text;
				}

				set
				{
					base.Name = value;
				}
			}
			public override AccessibleStates State
			{
				get
				{
					return AccessibleStates.ReadOnly;
				}
			}

			/// <summary>
			/// Fixed at 2 to match the size of the ChildrenControls array created in the
			/// constructor.
			/// </summary>
			public override int GetChildCount()
			{
				return 2;
			}
			public override AccessibleObject GetChild(int index)
			{
				// An index outside the array gives null rather than throwing.
				if (index >= 0 && index < ctrl.ChildrenControls.Length)
					return ctrl.ChildrenControls[index].AccessibilityObject;
				return null;
			}
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				// Down and Next go to child 1, while Up and Previous go to child 0; any other
				// direction gives null.
				switch (navdir)
				{
					case AccessibleNavigation.Down:
					case AccessibleNavigation.Next:
						return GetChild(1);
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Previous:
						return GetChild(0);
				}
				return null;
			}

			public override string Description
			{
				get
				{
					return "MaximNumericUpDown(Spinner)";
				}
			}


		}

		/// <summary>
		/// Leaf accessibility object used by each ChildControl; it uses the same Name fallback as
		/// the spinner's object.
		/// </summary>
		class MaximAccessibleObject : Control.ControlAccessibleObject
		{
			Control ctrl;
			public MaximAccessibleObject(Control ownerControl)
				: base(ownerControl)
			{
				ctrl = ownerControl;
			}
			public override string Name
			{
				get
				{
					string name = ctrl.AccessibleName;
					if (name != null)
					{
						return name;
					}
					return ctrl.Text;
				}

				set
				{
					base.Name = value;
				}
			}
			public override AccessibleStates State
			{
				get
				{
					return AccessibleStates.ReadOnly;
				}
			}

			public override int GetChildCount()
			{
				return 0;
			}


			public override string Description
			{
				get
				{
					return "MaximNumericUpDown(Child)";
				}
			}


		}
		View view = new View();
		private Timer timer = new Timer();
		private float oldValue = -1;
		/// <summary>
		/// Tick intervals in milliseconds. Holding a button steps once on press, then every 250 ms;
		/// the fifth slow tick, about 1.25 s in, restarts the timer at 50 ms.
		/// </summary>
		private const int timerSlow = 250;
		private const int timerFast = 50;
		private const int numberOfSlowTimerBeforeFast = 5;
		enum eTimerSpeed
		{
			eFast,
			eSlow
		}
		/// <summary>
		/// Counts slow ticks since the last mouse up; OnMouseUp resets it along with the speed.
		/// </summary>
		private int slowTimerCount = 0;
		private eTimerSpeed currentTimerSpeed;


		#region Property
		public bool EnforceMultiple
		{
			get { return valueClass.EnforceMultiple; }
			set { valueClass.EnforceMultiple = value; }
		}
		#endregion
		#region Event

		/// <summary>
		/// Both entries are filled in the constructor and read by the accessibility object's
		/// GetChild.
		/// </summary>
		public ChildControl[] ChildrenControls = new ChildControl[2];

		[Category("Action")]
		public event EventHandler ValueChanged;
		#endregion

		#region Property

		[Browsable(true)]
		[Category("Appearance")]
		public bool Thousands
		{
			get
			{
				return valueClass.Thousands;
			}
			set
			{
				// A repaint is needed because the shown text comes from valueClass.ToString().
				valueClass.Thousands = value;
				Invalidate();
			}
		}
		[Browsable(true)]
		[Category("Appearance")]
		[DefaultValue(eValueType.Integer)]
		public eValueType ValueType
		{
			get
			{
				return valueClass.ValueType;
			}
			set
			{
				valueClass.ValueType = value;
				Invalidate();
			}
		}

		[Category("Appearance")]
		[Browsable(true)]
		public int DecimalPlaces
		{
			get
			{
				return
valueClass.floatDecimalPlaces;
			}
			set
			{
				valueClass.floatDecimalPlaces = value;
				Invalidate();
			}
		}

		#endregion Property
		public MaximNumericUpDown()
		{
			// UserPaint means all drawing happens in OnPaint through View; double buffering avoids
			// flicker from the frequent Invalidate calls.
			SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
			ChildrenControls[0] = new ChildControl(this, "child0");
			ChildrenControls[1] = new ChildControl(this, "child1");
			// The range and step are set before the LineEditor is built, so its initial string
			// reflects them.
			Minimum = 0;
			Maximum = 100;
			Increment = 1;
			slowTimerCount = 0;
			this.currentTimerSpeed = eTimerSpeed.eSlow;
			this.timer.Tick += new EventHandler(this.timer_Tick);


			Font = new Font("Arial", 8, FontStyle.Regular);
			lineEditor = new LineEditor(Rectangle.Empty, timer, valueClass.ToString(), this);
			lineEditor.invalidateHost +=new EventHandler(InvalidateRequest);
			lineEditor.editingDone += new EventHandler(LineEditor_EditingDone);
			lineEditor.valueClass = valueClass;
			// The timer now has two Tick handlers, and they run in subscription order: this
			// control's timer_Tick first, then the editor's.
			timer.Tick += new EventHandler(lineEditor.timer_Tick);

		}
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new MaximNumericUpDownAccessibleObject(this);
		}
		/// <summary>
		/// Raised by the LineEditor when an edit is committed: its text is parsed into valueClass,
		/// then listeners are notified and the control repaints.
		/// </summary>
		private void LineEditor_EditingDone(object sender, EventArgs e)
		{
			valueClass.ToValue(lineEditor.stringValue);
			OnValueChanged();
			Invalidate();
		}

		private void InvalidateRequest(object sender, EventArgs e)
		{
			Invalidate();
		}
		private void timer_Tick(object sender, EventArgs e)
		{
			// Auto-repeat and acceleration pause during keyboard editing, and the slow-tick count
			// does not advance.
			if (lineEditor.KeyboardEditMode)
			{
				return;
			}
			// Once the left button is no longer down, both press flags are cleared, so later ticks
			// stop stepping the value.
			if (Control.MouseButtons != MouseButtons.Left)
			{
				this.plusPressed = false;
				this.minusPressed = false;
			}

			if (this.plusPressed)
			{
				this.valueClass.IncValue();
				this.lineEditor.stringValue = this.valueClass.ToString();
				this.OnValueChanged();
				base.Invalidate();
			}
			if (this.minusPressed)
			{
				this.valueClass.DecValue();
				this.lineEditor.stringValue = this.valueClass.ToString();
				this.OnValueChanged();
				base.Invalidate();
			}
			// Acceleration: StartTimer is called once more with the fast interval when the count
			// reaches the threshold.
			if (this.currentTimerSpeed == eTimerSpeed.eSlow)
			{
				this.slowTimerCount++;
				if (this.slowTimerCount >= MaximNumericUpDown.numberOfSlowTimerBeforeFast)
				{
					this.currentTimerSpeed = eTimerSpeed.eFast;
					this.StartTimer(this.currentTimerSpeed);
				}
			}
		}
		/// <summary>
		/// Maps a speed to its interval in milliseconds, then starts or continues the shared timer.
		/// </summary>
		private void StartTimer(eTimerSpeed speed)
		{
			int inter = 0;
			switch (speed)
			{
				case eTimerSpeed.eSlow:
					inter = MaximNumericUpDown.timerSlow;
					break;
				case eTimerSpeed.eFast:
					inter = MaximNumericUpDown.timerFast;
					break;
			}
			this.timer.Interval = inter;
			this.timer.Start();
		}
		/// <summary>
		/// Raises ValueChanged with empty EventArgs; with no subscribers nothing happens.
		/// </summary>
		private void OnValueChanged()
		{
			if (null != ValueChanged)
			{
				var eventArg = new EventArgs();
				ValueChanged(this, eventArg);
			}
		}


		bool parentEvent = false;
		Control eventParent;
		protected override void InitLayout()
		{
			// The flag keeps a second InitLayout from subscribing Parent_Resize twice; a move to
			// another parent moves the subscription. Parent must already be set when this runs.
			if (!parentEvent || eventParent != Parent)
			{
				if (eventParent != null)
					eventParent.Resize -= new EventHandler(Parent_Resize);
				Parent.Resize += new EventHandler(Parent_Resize);
				eventParent = Parent;
				parentEvent = true;
			}
			base.InitLayout();
		}

		/// <summary>
		/// Repaints whenever the parent it subscribed to in InitLayout is resized.
		/// </summary>
		void Parent_Resize(object sender, EventArgs e)
		{
			Invalidate();
		}

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
		}
		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			// While editing, the release goes only to the editor, and the spinner's press state
			// and timer are left as they are.
			if (lineEditor.KeyboardEditMode)
			{
				lineEditor.OnMouseUp(mevent);
				base.OnMouseUp(mevent);
				return;
			}
			// Clears the press state and returns to the slow speed, so the next press starts with
			// 250 ms repeats again.
			this.pressed = false;
			this.plusPressed = false;
			this.minusPressed = false;
			this.slowTimerCount = 0;
			this.currentTimerSpeed = eTimerSpeed.eSlow;
			this.timer.Stop();
			base.Invalidate();

			base.OnMouseUp(mevent);
		}
		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			// valueRect is set only in View.Draw, so before the first paint it is empty and no
			// click starts editing. Clicking elsewhere calls only EndEditing, while OnLostFocus
			// also calls OnEditingDone.
			if(view.valueRect.Contains(mevent.Location))
			{
				Focus();
				lineEditor.stringValue = valueClass.ToString();
				lineEditor.StartEditing();
			}
			else
			{
				lineEditor.EndEditing();
			}
			if (lineEditor.KeyboardEditMode)
			{
				lineEditor.OnMouseDown(mevent);
				base.OnMouseDown(mevent);
				return;
			}
			
			// The first step happens right away on press; the timer then repeats it. A point on
			// the shared edge at half height falls only in minusRect, because Rectangle.Contains
			// excludes the bottom edge.
			this.pressed = true;
			if (this.view.plusRect.Contains(mevent.Location))
			{
				this.plusPressed = true;
				this.ValueIncrement();
				this.StartTimer(this.currentTimerSpeed);
				base.Invalidate();
			}
			if (this.view.minusRect.Contains(mevent.Location))
			{
				this.minusPressed = true;
				this.ValueDecrement();
				this.StartTimer(this.currentTimerSpeed);
				base.Invalidate();
			}
			
			base.OnMouseDown(mevent);
		}
		/// <summary>
		/// Steps down one increment, notifies listeners and syncs the editor text. It does not
		/// repaint, so callers must call Invalidate themselves.
		/// </summary>
		public void ValueDecrement()
		{
			this.valueClass.DecValue();
			this.OnValueChanged();
			this.lineEditor.stringValue = this.valueClass.ToString();
		}
		public void ValueIncrement()
		{
			this.valueClass.IncValue();
			this.OnValueChanged();
			this.lineEditor.stringValue = this.valueClass.ToString();
		}
		/// <summary>
		/// Each wheel message moves one step whatever its size: a delta of 240 still gives one
		/// increment, and a delta of zero decrements.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			Console.WriteLine("OnMouseWheel " + e.Delta.ToString());
			if (e.Delta > 0)
			{
				this.valueClass.IncValue();
				this.lineEditor.stringValue = this.valueClass.ToString();
				this.OnValueChanged();
				base.Invalidate();
			}
			else
			{
				this.valueClass.DecValue();
				this.lineEditor.stringValue = this.valueClass.ToString();
				this.OnValueChanged();
				base.Invalidate();
			}
			base.OnMouseWheel(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (lineEditor.KeyboardEditMode)
			{
				lineEditor.OnMouseMove(e);
				base.OnMouseMove(e);
				return;
			}

			// Each move inside a button repaints; leaving it clears the hover flag and repaints
			// only once.
			if (view.plusRect.Contains(e.Location))
			{
				plusHover = true;
				base.Invalidate();
			}
			else
			{
				if (plusHover)
				{
					plusHover = false;
					base.Invalidate();
				}
			}

			if (view.minusRect.Contains(e.Location))
			{
				minusHover = true;
				base.Invalidate();
			}
			else
			{
				if (minusHover)
				{
					minusHover = false;
					base.Invalidate();
				}
			}

			base.OnMouseMove(e);
		}
		protected override void OnLostFocus(EventArgs e)
		{
			// Losing focus in the middle of an edit ends it and commits the typed text through
			// OnEditingDone.
			if (lineEditor.KeyboardEditMode)
			{
				lineEditor.EndEditing();
				lineEditor.OnEditingDone();
			}
			base.OnLostFocus(e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			hover = true;
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			// The general hover flag changes without a repaint; only the two button hover flags
			// cause one.
			hover = false;
			if (minusHover)
			{
				minusHover = false;
				base.Invalidate();
			}
			if (plusHover)
			{
				plusHover = false;
				base.Invalidate();
			}

			base.OnMouseLeave(e);
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (lineEditor.KeyboardEditMode)
			{
				lineEditor.OnKeyDown(e);
			}
			base.OnKeyDown(e);
		}
		protected override void OnNotifyMessage(Message m)
		{
			base.OnNotifyMessage(m);
		}
		protected override void DefWndProc(ref Message m)
		{
			base.DefWndProc(ref m);
		}
		
		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (lineEditor.KeyboardEditMode)
			{
				lineEditor.OnKeyUp(e);
			}
			base.OnKeyUp(e);
		}
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (lineEditor.KeyboardEditMode)
			{
				lineEditor.OnKeyPress(e);
			}
			base.OnKeyPress(e);
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Message 256 is WM_KEYDOWN, and WParam carries the virtual-key code. These keys go to
			// the LineEditor whether or not KeyboardEditMode is set, and its return value decides
			// whether the key counts as handled.
			if (msg.Msg == 256)//WM_KEYDOWN
			{
				Console.WriteLine(msg.WParam.ToString("X") + "  " + msg.LParam.ToString("X"));

				if (msg.WParam.ToInt32() == 39)//right
				{
					return lineEditor.ExtendedKeyPressed(eExtendedKey.eKey_Right);
				}
				else if (msg.WParam.ToInt32() == 37)//left
				{
					return lineEditor.ExtendedKeyPressed(eExtendedKey.eKey_Left);
				}
				else if (msg.WParam.ToInt32() == 38)//up
				{
					return lineEditor.ExtendedKeyPressed(eExtendedKey.eKey_Up);
				}
				else if (msg.WParam.ToInt32() == 40)//down
				{
					return lineEditor.ExtendedKeyPressed(eExtendedKey.eKey_Down);
				}
				else if (msg.WParam.ToInt32() == 8)//back
				{
					return lineEditor.ExtendedKeyPressed(eExtendedKey.eKey_BackSpace);
				}
				else if (msg.WParam.ToInt32() == 13)//return
				{
					return lineEditor.ExtendedKeyPressed(eExtendedKey.eKey_Return);
				}
				// Both 189 and 109 are sent as the '-' character.
				if (msg.WParam.ToInt32() == 189 || msg.WParam.ToInt32() == 109)//minus
				{
					return lineEditor.ExtendedKeyPressed(eExtendedKey.eKey_Character, '-');
				}
				else if (msg.WParam.ToInt32() >= 96 && msg.WParam.ToInt32() <= 105)
				{
					return lineEditor.ExtendedKeyPressed(eExtendedKey.eKey_Character, msg.WParam.ToInt32()-96+'0');
				}
				else if (msg.WParam.ToInt32() >= 48 && msg.WParam.ToInt32() <= 57)
				{
					return lineEditor.ExtendedKeyPressed(eExtendedKey.eKey_Character, msg.WParam.ToInt32());
				}
				else if (msg.WParam.ToInt32() == 188 || msg.WParam.ToInt32() == 190 || msg.WParam.ToInt32() == 110)//point , invariant culture
				{
					return lineEditor.ExtendedKeyPressed(eExtendedKey.eKey_Character, msg.WParam.ToInt32());
				}
				else if (msg.WParam.ToInt32() >= 97 && msg.WParam.ToInt32() <= 102)
				{
					return lineEditor.ExtendedKeyPressed(eExtendedKey.eKey_Character, msg.WParam.ToInt32());
				}
				else if (msg.WParam.ToInt32() >= 65 && msg.WParam.ToInt32() <= 70)
				{
					return lineEditor.ExtendedKeyPressed(eExtendedKey.eKey_Character, msg.WParam.ToInt32());
				}
			}
			// Other keys, and any message that is not a key-down, go to the default processing.
			return base.ProcessCmdKey(ref msg, keyData);
		}

		public int Value
		{
			get
			{
				return valueClass.ToValueInt();
			}
			// Setting the value syncs the editor text and repaints, but it does not raise
			// ValueChanged.
			set
			{
				valueClass.SetValue(value);
				this.lineEditor.stringValue = this.valueClass.ToString();
				Invalidate();
			}
		}
		public double ValueFloat
		{
			get
			{
				return valueClass.ToValueFloat();
			}
			// The editor text is not updated here; View.Draw refreshes it on the next paint when
			// no edit is in progress.
			set
			{
				valueClass.SetValue(value);
				Invalidate();
			}
		}
		/// <summary>
		/// The range and step properties write straight to valueClass, with no repaint or checks in
		/// this control.
		/// </summary>
		public int Increment
		{
			get
			{
				return valueClass.intInc;
			}
			set
			{
				valueClass.intInc = value;
			}
		}
		public int Minimum
		{
			get
			{
				return valueClass.intMinimum;
			}
			set
			{
				valueClass.intMinimum = value;
			}
		}
		public int Maximum
		{
			get
			{
				return valueClass.intMaximum;
			}
			set
			{
				valueClass.intMaximum = value;
			}
		}
		public double IncrementFloat
		{
			get
			{
				return valueClass.floatInc;
			}
			set
			{
				valueClass.floatInc = value;
			}
		}
		public double MinimumFloat
		{
			get
			{
				return valueClass.floatMinimum;
			}
			set
			{
				valueClass.floatMinimum = value;
			}
		}
		public double MaximumFloat
		{
			get
			{
				return valueClass.floatMaximum;
			}
			set
			{
				valueClass.floatMaximum = value;
			}
		}
		/// <summary>
		/// Rotates pt about mid by the given degrees. Each product is cut to an int on its own:
		/// (10,0) about (0,0) by 90 degrees gives (0,10).
		/// </summary>
		Point RotatePoint(Point pt, Point mid, double degrees)
		{
			Point rotatedPoint = Point.Empty;
			rotatedPoint.X = (int)((pt.X - mid.X) * Math.Cos(Math.PI / 180 * degrees))
			- (int)((pt.Y - mid.Y) * Math.Sin(Math.PI / 180 * degrees));
			rotatedPoint.Y = (int)((pt.Y - mid.Y) * Math.Cos(Math.PI / 180 * degrees))
			+ (int)((pt.X - mid.X) * Math.Sin(Math.PI / 180 * degrees));
			rotatedPoint.X += mid.X;
			rotatedPoint.Y += mid.Y;
			return rotatedPoint;
		}
		/// <summary>
		/// Performs the same rotation about mid as RotatePoint.
		/// </summary>
		Point TranslatePoint(Point pt, Point mid, double degrees)
		{
			Point rotatedPoint = Point.Empty;
			rotatedPoint.X = (int)((pt.X - mid.X) * Math.Cos(Math.PI / 180 * degrees))
			- (int)((pt.Y - mid.Y) * Math.Sin(Math.PI / 180 * degrees));
			rotatedPoint.Y = (int)((pt.Y - mid.Y) * Math.Cos(Math.PI / 180 * degrees))
			+ (int)((pt.X - mid.X) * Math.Sin(Math.PI / 180 * degrees));
			rotatedPoint.X += mid.X;
			rotatedPoint.Y += mid.Y;
			return rotatedPoint;
		}
		/// <summary>
		/// Multiply uses the default Prepend order, so the result translates by (x, y) first and
		/// then rotates about the origin.
		/// </summary>
		Matrix BuildMatrix(float degrees, float x, float y)
		{
			Matrix m = new Matrix();
			Matrix m2 = new Matrix();
			m2.Translate(x, y);
			m.Rotate(degrees);
			m.Multiply(m2);
			return m;
		}
		/// <summary>
		/// View also recomputes the hit rectangles used by the mouse handlers during each paint.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pevent)
		{
			view.Draw(this,valueClass, pevent.Graphics,this.lineEditor);
		}
		private LineEditor lineEditor;
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MaximNumericUpDown_KeyDown);
			this.ResumeLayout(false);
		}
		private void MaximNumericUpDown_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}


		/// <summary>
		/// Heights below MIN_HEIGHT are raised to it, so setting 15 gives 20. Setting Size enters
		/// this method again, and the second pass meets the check.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			Size size = Size;
			if (size.Height < MIN_HEIGHT)
			{
				Size = new Size(Size.Width, MIN_HEIGHT);
			}
			base.OnSizeChanged(e);
			return;
		}

		
		private const int MAX_HEIGHT = 20;
		private const int MIN_HEIGHT = 20;
		/// <summary>
		/// The same instance is handed to the LineEditor in the constructor and read by View during
		/// painting.
		/// </summary>
		internal AlraVio.Common.Helpers.ValueClass valueClass=new AlraVio.Common.Helpers.ValueClass ();
		/// <summary>
		/// View.Draw reads these flags to choose colours. In each pair, pressed takes precedence
		/// over hover.
		/// </summary>
		internal bool hover;
		internal bool pressed;
		internal bool plusPressed;
		internal bool minusPressed;
		internal bool plusHover;
		internal bool minusHover;
	}
}
