/*
 * A combo box that paints itself. A ComboBoxView draws it from a ComboBoxModel that holds the
 * geometry, the hover and press flags and the drop-down settings; this class writes that model and
 * the view reads it. Text is typed into a HelperLineEditor that the control hosts itself, while
 * the items live in a HelperListBox that is wrapped in a ToolStripControlHost and shown in a
 * ToolStripDropDown pop-up. A mouse-down on the arrow, or on the value area in DropDownList style,
 * toggles that pop-up. Choosing an entry copies its text into the editor, raises the selection and
 * text events, and closes the pop-up. CustomRadius holds the four corner radii used for the
 * rounded outline.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AlraVio
{
    /// <summary>
    /// Derives from Control rather than ComboBox, so all combo behaviour (text, selection, pop-up,
    /// events) is built here on top of the helper editor and list.
    /// </summary>
    [ToolboxBitmap (typeof (System.Windows.Forms.ComboBox))]
    [ClassInterface (ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    [DefaultEvent ("SelectedIndexChanged")]
    [DefaultBindingProperty ("Text")]
    [DefaultProperty("Items")]
    public class MaximComboBox : Control
    {
        #region ctor

        private const int MAX_HEIGHT = 20;

        /// <summary>
        /// OnSizeChanged raises any height below this to 20; the constructor starts at 21.
        /// </summary>
        private const int MIN_HEIGHT = 20;

        /// <summary>
        /// Holds and edits the shown text. It shares this control's timer, and its invalidateHost
        /// and editingDone events make this control repaint.
        /// </summary>
        private HelperLineEditor lineEditor;

        /// <summary>
        /// Wraps the list box so the ToolStripDropDown can hold it as its single item.
        /// </summary>
        private ToolStripControlHost _controlHost;
        private HelperListBox _listBox;
        private ToolStripDropDown _popupControl;

        /// <summary>
        /// The view draws from the same model instance this class updates, so changing a model
        /// field followed by Invalidate is how state reaches the screen.
        /// </summary>
        private ComboBoxView view;
        private ComboBoxModel model;

        /// <summary>
        /// Hides Control.TextChanged. It is raised by the private OnTextChanged when Text is set,
        /// when the editor's text changes, and when the list selection changes.
        /// </summary>
        public new event EventHandler TextChanged;

        [Description ("selectionChangeCommittedEventDescr")]
        [Category ("CatBehavior")]
        public event EventHandler SelectionChangeCommitted;

        /// <summary>
        /// Like the other On... methods below, raises its event with this control as sender, and
        /// only when a handler is attached.
        /// </summary>
        public void OnSelectionChangeCommitted ()
        {
            if (SelectionChangeCommitted != null)
            {
                SelectionChangeCommitted (this, EventArgs.Empty);
            }
        }

        [Description ("ComboBoxOnTextUpdateDescr")]
        [Category ("CatBehavior")]
        public event EventHandler TextUpdate;

        public void OnTextUpdate ()
        {
            if (TextUpdate != null)
            {
                TextUpdate (this, EventArgs.Empty);
            }
        }

        [Category ("CatBehavior")]
        [Description ("ComboBoxOnDropDownDescr")]
        public event EventHandler DropDown;

        /// <summary>
        /// Called from the pop-up's Opening handler, so subscribers run before the list becomes
        /// visible.
        /// </summary>
        public void OnDropDown ()
        {
            if (DropDown != null)
            {
                DropDown (this, EventArgs.Empty);
            }
        }

        [Category ("CatBehavior")]
        [Description ("ComboBoxOnDropDownClosedDescr")]
        public event EventHandler DropDownClosed;

        public void OnDropDownClosed ()
        {
            if (DropDownClosed != null)
            {
                DropDownClosed (this, EventArgs.Empty);
            }
        }

        [Description ("Occurs when the SelectedIndex property changes.")]
        [Category ("Behavior")]
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Raised both by a selection in the list and by setting SelectedIndex to a valid index or
        /// -1.
        /// </summary>
        public void OnSelectedIndexChanged ()
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged (this, EventArgs.Empty);
            }
        }

        [Browsable (true)]
        [Localizable (true)]
        [Editor ("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof (System.Drawing.Design.UITypeEditor))]
        [MergableProperty (false)]
        [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
        public HelperListBox.ObjectCollection Items
        {
            get
            {
                return _listBox.Items;
            }
        }

        [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        public bool ReadOnlyTextField
        {
            get
            {
                return lineEditor.ReadOnly;
            }
            set
            {
                lineEditor.ReadOnly = value;
            }
        }

        /// <summary>
        /// Stores the height in the model, then pushes it to the list and resizes the list. The
        /// width expression always yields the model's drop-down width: with Width 95 and a
        /// drop-down width of 120, the list becomes 120 by the new height.
        /// </summary>
        [DefaultValue (0x6a)]
        [Browsable (true)]
        [EditorBrowsable (EditorBrowsableState.Always)]
        public int DropDownHeight
        {
            get
            {
                return model._dropDownHeight;
            }
            set
            {
                model._dropDownHeight = value;
                _listBox.DropDownHeight = model._dropDownHeight;
                _listBox.Size = new Size (Width == model._dropDownWidth ? Width : model._dropDownWidth, model._dropDownHeight);
            }
        }

        /// <summary>
        /// Resizes the list to the new width and the current drop-down height. When the list opens,
        /// OnMouseDown widens the host to at least the control's width; Parent_Resize sets the host
        /// to exactly this value.
        /// </summary>
        public int DropDownWidth
        {
            get
            {
                return model._dropDownWidth;
            }
            set
            {
                model._dropDownWidth = value;
                _listBox.Size = new Size (Width == model._dropDownWidth ? Width : model._dropDownWidth, model._dropDownHeight);
            }
        }

        [Localizable (true)]
        [DefaultValue (8)]
        public int MaxDropDownItems
        {
            get
            {
                return model._maxDropDownItems;
            }
            set
            {
                model._maxDropDownItems = value;
            }
        }

        /// <summary>
        /// In DropDownList style, a click on the value area opens or closes the list instead of
        /// starting text editing; the pop-up's Closing handler also checks this style.
        /// </summary>
        [RefreshProperties (RefreshProperties.Repaint)]
        [DefaultValue (ComboBoxStyle.DropDown)]
        public ComboBoxStyle DropDownStyle
        {
            get
            {
                return model._dropDownStyle;
            }
            set
            {
                model._dropDownStyle = value;
                Invalidate (true);
            }
        }

        /// <summary>
        /// Hides Control.BackColor: the colour is kept in the model for the view to paint, while
        /// the base background stays Transparent as set in the constructor.
        /// </summary>
        public Color BackColor
        {
            get
            {
                return model._backColor;
            }

            set
            {
                model._backColor = value;
                Invalidate (true);
            }
        }

        /// <summary>
        /// Returns the model's own CustomRadius object, so setting its corners changes the outline
        /// the control draws; there is no setter.
        /// </summary>
        public CustomRadius Radius
        {
            get
            {
                return model._radius;
            }
        }

        /// <summary>
        /// One timer drives both this class's Tick handler and the line editor's; it is disposed
        /// together with the control.
        /// </summary>
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer ();
        /// <summary>
        /// -1 means nothing is selected; SelectedItem then returns null.
        /// </summary>
        private int selectedIndex = -1;

        public MaximComboBox ()
        {
            // UserPaint, AllPaintingInWmPaint and double buffering leave all drawing to OnPaint.
            // SupportsTransparentBackColor must be set before base.BackColor becomes Transparent,
            // because Control rejects a transparent back colour without it.
            SetStyle ( ControlStyles.AllPaintingInWmPaint, true) ;
            SetStyle ( ControlStyles.ContainerControl, true );
            SetStyle ( ControlStyles.OptimizedDoubleBuffer, true );
            SetStyle ( ControlStyles.ResizeRedraw, true );
            SetStyle ( ControlStyles.Selectable, true );
            SetStyle ( ControlStyles.SupportsTransparentBackColor, true );
            SetStyle ( ControlStyles.UserMouse, true);
            SetStyle ( ControlStyles.UserPaint, true );
            SetStyle ( ControlStyles.Selectable, true );

            // The model must exist before the view and before the Height and Width assignments,
            // since OnResize and the view read it.
            model = new ComboBoxModel ();
            model._dropDownStyle = ComboBoxStyle.DropDown;
            timer.Tick += new EventHandler(timer_Tick);

            lineEditor = new HelperLineEditor ( Rectangle.Empty, timer, this );
            lineEditor.invalidateHost += new EventHandler (InvalidateRequest);
            lineEditor.editingDone += new EventHandler (LineEditor_EditingDone);
            lineEditor.ValueType = HelperLineEditor.eValueType.String;
            lineEditor.TextChanged += new EventHandler (_textBox_TextChanged);
            lineEditor.TextAlign = HorizontalAlignment.Center;
            timer.Tick += new EventHandler(lineEditor.timer_Tick);

            view = new ComboBoxView (model, this, lineEditor);

            base.BackColor = Color.Transparent;
            // Rounded corners of 2 with a larger top-right corner of 6, passed to the view through
            // the model.
            model._radius.BottomLeft = 2;
            model._radius.BottomRight = 2;
            model._radius.TopLeft = 2;
            model._radius.TopRight = 6;

            // Setting the size here runs OnResize and OnSizeChanged, which touch only the model
            // and the base class, before the list and pop-up exist.
            this.Height = 21;
            this.Width = 95;
            AdjustControls();

            _listBox = new HelperListBox ();
            _listBox.SelectedIndexChanged += new EventHandler(_listBox_SelectedIndexChanged);

            _listBox.ComboBoxParent = this;
            _listBox.DropDownHeight = model._dropDownHeight;
            _listBox.Size = new Size (Width, model._dropDownHeight);
            // The list is parented by the pop-up rather than by the form, so it is given its own
            // BindingContext instead of inheriting one.
            _listBox.BindingContext = new BindingContext ();

            _controlHost = new ToolStripControlHost (_listBox);
            _controlHost.Padding = new Padding (0, 0, 0, 0);
            _controlHost.Margin = new Padding (0, 0, 0, 0);
            // AutoSize is off so the host keeps the width set when the list opens; the pop-up
            // below autosizes around it.
            _controlHost.AutoSize = false;
            _controlHost.KeyPress += new KeyPressEventHandler(_controlHost_KeyPress);

            _popupControl = new ToolStripDropDown ();
            _popupControl.Padding = new Padding (0, 0, 0, 0);
            _popupControl.Margin = new Padding (0, 0, 0, 0);
            _popupControl.AutoSize = true;
            _popupControl.DropShadowEnabled = false ;

            _popupControl.Items.Add (_controlHost);
            _popupControl.KeyPress += new KeyPressEventHandler (_popupControl_KeyPress);

            // Read after Width is set to 95, so the drop-down starts as wide as the control.
            model._dropDownWidth = this.Width;

            _listBox.MouseClick += new MouseEventHandler(_listBox_MouseClick);
            _listBox.MouseMove += new MouseEventHandler(_listBox_MouseMove);

            // A second handler on the same event runs after the one attached above: that one
            // stores the index and raises the events, and this one copies the list's text and
            // closes the pop-up.
            _listBox.SelectedIndexChanged += new EventHandler(maximListBox_SelectedIndexChanged);
            _popupControl.Closed += new ToolStripDropDownClosedEventHandler(_popupControl_Closed);
            _popupControl.Opening += new System.ComponentModel.CancelEventHandler(_popupControl_Opening);

            // Attached before this control's own KeyPress handler, so the line editor sees each
            // character first.
            KeyPress += new KeyPressEventHandler(lineEditor.OnKeyPress);
            KeyDown += new KeyEventHandler(MaximComboBox_KeyDown);
            KeyPress += new KeyPressEventHandler(MaximComboBox_KeyPress);
            PreviewKeyDown += new PreviewKeyDownEventHandler(MaximComboBox_PreviewKeyDown);

            _listBox.KeyPress += new KeyPressEventHandler(_listBox_KeyPress);
            LostFocus += new EventHandler(MaximComboBox_LostFocus);
            GotFocus += new EventHandler(MaximComboBox_GotFocus);
            _popupControl.Closing += new ToolStripDropDownClosingEventHandler(_popupControl_Closing);
        }

        /// <summary>
        /// Wired to the parent in InitLayout: a click elsewhere on the parent ends editing in the
        /// line editor.
        /// </summary>
        private void Parent_MouseClick (object sender, MouseEventArgs e)
        {
            lineEditor.LostFocus ();
        }

        /// <summary>
        /// Set while the pop-up closes with the cursor over the arrow, or over the value area in
        /// DropDownList style. The pop-up closes itself on that same click before OnMouseDown runs,
        /// so the flag tells OnMouseDown to consume the click instead of reopening the list at
        /// once.
        /// </summary>
        bool lostFocusByClosing = false;

        private void _popupControl_Closing (object sender, ToolStripDropDownClosingEventArgs e)
        {
            // The screen cursor position is converted to client coordinates to match the model's
            // rectangles.
            Point client = PointToClient (Control.MousePosition);
            if (DropDownStyle == ComboBoxStyle.DropDownList && model.valueRect.Contains (client))
            {
                lostFocusByClosing = true;
            }
            if (model.downArrowRect.Contains (client))
            {
                lostFocusByClosing = true;
            }
            model.IsDroppedDown = false;
            Invalidate ();
        }

        private void _listBox_KeyPress (object sender, KeyPressEventArgs e)
        {
        }

        private void _popupControl_KeyPress (object sender, KeyPressEventArgs e)
        {
        }

        private void _controlHost_KeyPress (object sender, KeyPressEventArgs e)
        {
        }

        private void MaximComboBox_GotFocus (object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Losing focus ends editing in the line editor.
        /// </summary>
        private void MaximComboBox_LostFocus(object sender, EventArgs e)
        {
            lineEditor.LostFocus ();
        }

        private void RelayKeyPressed (object sender, KeyPressEventArgs e)
        {
        }

        private void MaximComboBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }

        private void MaximComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void MaximComboBox_KeyDown(object sender, KeyEventArgs e)
        {
        }

        protected override void InitLayout ()
        {
            // InitLayout can run more than once, for example when the parent changes; the
            // handlers are added once per parent and taken off the parent left behind.
            if (!parentEvent || eventParent != Parent)
            {
                // A new delegate with the same target and method removes the one attached earlier.
                if (eventParent != null)
                {
                    eventParent.MouseClick -= new MouseEventHandler (Parent_MouseClick);
                    eventParent.Resize -= new EventHandler(Parent_Resize);
                }
                Parent.MouseClick += new MouseEventHandler (Parent_MouseClick);
                Parent.Resize += new EventHandler(Parent_Resize);
                eventParent = Parent;
                parentEvent = true;
            }
            base.InitLayout ();
        }

        /// <summary>
        /// These two fields record whether, and on which parent, the click and resize handlers are
        /// attached.
        /// </summary>
        private bool parentEvent = false;
        private Control eventParent;

        protected override void Dispose (bool disposing)
        {
            // The pop-up, its list and the blink timer are not children of this control.
            if (disposing)
            {
                _popupControl.Dispose ();
                _listBox.Dispose ();
                timer.Dispose ();
            }
            base.Dispose (disposing);
        }

        /// <summary>
        /// Keeps the hosted list at the drop-down width when the parent resizes, then redraws the
        /// list and the control.
        /// </summary>
        private void Parent_Resize (object sender, EventArgs e)
        {
            _controlHost.Control.Width = model._dropDownWidth;
            _listBox.Refresh ();
            Invalidate ();
        }

        /// <summary>
        /// Stores the list's index, shows that item in the editor (null text if the item is not a
        /// string), then raises SelectedIndexChanged, TextChanged and TextUpdate in that order.
        /// </summary>
        private void _listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.selectedIndex = _listBox.SelectedIndex;

            string text = _listBox.Items[selectedIndex] as string;
            lineEditor.Text = text;

            OnSelectedIndexChanged ();
            OnTextChanged (EventArgs.Empty);
            OnTextUpdate ();
        }

        public HorizontalAlignment TextAlign
        {
            get
            {
                return lineEditor.TextAlign;
            }

            set
            {
                lineEditor.TextAlign = value;
                Invalidate ();
            }
        }

        /// <summary>
        /// Alignment of the entries inside the drop-down list; Refresh redraws the list at once.
        /// </summary>
        public HorizontalAlignment TextAlignDropDownList
        {
            get
            {
                return _listBox.TextAlign;
            }

            set
            {
                _listBox.TextAlign = value;
                _listBox.Refresh ();
            }
        }

        /// <summary>
        /// Hides Control.Text: the value is kept in the line editor and the base Text is not
        /// updated. The setter raises TextChanged itself.
        /// </summary>
        [Localizable (true)]
        [Bindable (true)]
        public new string Text
        {
            get
            {
                return lineEditor.Text;
            }
            set
            {
                lineEditor.Text = value;
                OnTextChanged(EventArgs.Empty);
                Invalidate ();
            }
        }

        /// <summary>
        /// The line editor gets the first chance at command keys; when it reports them handled, the
        /// base class does not see them.
        /// </summary>
        protected override bool ProcessCmdKey (ref Message msg, Keys keyData)
        {
            if (lineEditor.ProcessCmdKey (msg, keyData))
            {
                return true;
            }
            return base.ProcessCmdKey (ref msg, keyData);
        }

        private void LineEditor_EditingDone (object sender, EventArgs e)
        {
            Invalidate ();
        }

        private void InvalidateRequest (object sender, EventArgs e)
        {
            Invalidate ();
        }

        private void timer_Tick (object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Closing the pop-up here triggers the Closing and Closed handlers, which clear
        /// IsDroppedDown and repaint.
        /// </summary>
        private void maximListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            lineEditor.Text = _listBox.Text;
            _popupControl.Close();
        }

        /// <summary>
        /// Sets model.resize so that the next OnResize also runs AdjustControls.
        /// </summary>
        [Localizable (true)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                model.resize = true;
                base.Font = value;
                Invalidate (true);
            }
        }

        /// <summary>
        /// Mouse and focus events of any child control are sent to this control's own overrides, so
        /// the child acts as part of the combo.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            e.Control.MouseDown += new MouseEventHandler(Control_MouseDown);
            e.Control.MouseEnter += new EventHandler(Control_MouseEnter);
            e.Control.MouseLeave += new EventHandler(Control_MouseLeave);
            e.Control.MouseWheel += new MouseEventHandler(Control_MouseWheel);
            e.Control.GotFocus += new EventHandler(Control_GotFocus);
            e.Control.LostFocus += new EventHandler(Control_LostFocus);
            base.OnControlAdded(e);
        }

        /// <summary>
        /// hover follows the MouseEnter and MouseLeave events, while hovered is cleared only once
        /// the cursor is truly outside the bounds, so moving onto a child control keeps the hovered
        /// look.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            model.hover = true;
            model.hovered= true;
            this.Invalidate(true);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            model.hover = false;

            if (model.downArrowHover)
            {
                model.downArrowHover = false;
                this.Invalidate();
            }

            if (!this.RectangleToScreen(ClientRectangle).Contains(Control.MousePosition))
            {
                model.hovered= false;
                this.Invalidate(true);
            }
            
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Decides whether the click toggles the list. In DropDown style, a click on the value area
        /// only focuses and starts editing; a click on the arrow, or on the value area in
        /// DropDownList style, toggles the pop-up.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            bool check = false;

            if (model.valueRect.Contains (e.Location))
            {
                if (this.DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    this.Focus ();
                    lineEditor.StartEditing ();
                }
                else
                {
                    check = true;
                }
            }

            if(model.downArrowRect.Contains (e.Location))
            {
                check = true;
            }

            if(check)
            {
                model.downArrowPressed = true;

                // The click that just closed the pop-up is used up here; the next click opens it
                // again.
                if (lostFocusByClosing)
                {
                    lostFocusByClosing= false;
                    this.Invalidate();
                    return;
                }

                if (!model.IsDroppedDown )
                {
                    // The list opens at DropDownWidth, and never narrower than the control.
                    _controlHost.Control.Width = Math.Max(model._dropDownWidth, this.Width);
                    // The list is refreshed and sized before Show, so CalculateDropPosition reads
                    // the height the list will really have.
                    _listBox.Refresh ();
                    _listBox.CalculateSize();
                    _popupControl.Show(this, CalculateDropPosition(), ToolStripDropDownDirection.BelowRight);
                    model.IsDroppedDown = true;

                }
                else
                {
                    _popupControl.Close();
                    model.IsDroppedDown = false;
                }
                this.Invalidate ();
            }
        }

        /// <summary>
        /// Clears both pressed flags and sets hovered from the real cursor position, because the
        /// button may be released outside the control.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            model.pressed = false;
            model.downArrowPressed = false;

            if (!this.RectangleToScreen(ClientRectangle).Contains (Control.MousePosition))
            {
                model.hovered = false;
            }
            else
            {
                model.hovered = true;
            }

            this.Invalidate();
        }

        /// <summary>
        /// Inside the arrow it sets the hover flag and repaints on every move; outside, it repaints
        /// only once, when the flag turns from true to false.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (model.downArrowRect.Contains (e.Location))
            {
                model.downArrowHover = true;
                this.Invalidate ();
                return;
            }

            if (model.downArrowHover)
            {
                model.downArrowHover = false;
                this.Invalidate ();
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            this.Invalidate (true);
            base.OnGotFocus(e);
        }

        /// <summary>
        /// When focus has only moved to a child control, ContainsFocus is still true and no repaint
        /// is needed.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            if (!ContainsFocus)
            {
                this.Invalidate();
            }
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Both branches repaint. The branch with model.resize set also runs AdjustControls once
        /// and clears the flag. In the designer, the drop-down width follows the control's width.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (model.resize)
            {
                model.resize = false;
                AdjustControls();
                Invalidate(true);
            }
            else
            {
                Invalidate(true);
            }

            if (DesignMode )
            {
                model._dropDownWidth = this.Width;
            }
        }

        /// <summary>
        /// The setter looks the value up with IndexOf; a value that is not in Items leaves the
        /// selection unchanged instead of clearing it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        public object SelectedItem
        {
            get
            {
                if (selectedIndex == -1)
                {
                    return null;
                }

                return Items[selectedIndex];
            }

            set
            {
                int index = Items.IndexOf (value);
                if (index != -1)
                {
                    SelectedIndex = index;
                }
            }
        }

        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected override void OnPaint(PaintEventArgs e)
        {
            // Anti-aliasing is turned on before the view draws, which smooths the rounded outline.
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            view.Draw (e.Graphics);
        }

        /// <summary>
        /// These forwarders are attached to child controls in OnControlAdded and pass the child's
        /// event arguments unchanged to this control's overrides.
        /// </summary>
        private void Control_LostFocus (object sender, EventArgs e)
        {
            OnLostFocus (e);
        }

        private void Control_GotFocus(object sender, EventArgs e)
        {
            OnGotFocus (e);
        }

        private void Control_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave (e);
        }

        private void Control_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter (e);
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        private void Control_MouseWheel(object sender, MouseEventArgs e)
        {
            OnMouseWheel(e);
        }

        private void _listBox_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void _listBox_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Only raises DropDown; the cancel argument is left untouched, so the pop-up always opens.
        /// </summary>
        private void _popupControl_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            OnDropDown();
        }

        /// <summary>
        /// Resets the drop-down and pressed state after any close. hovered is cleared only when the
        /// cursor is outside the control.
        /// </summary>
        private void _popupControl_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            model.IsDroppedDown = false;
            model.pressed = false;
            if (!this.RectangleToScreen(ClientRectangle).Contains(Control.MousePosition)) 
            {
                model.hovered = false;
            }

            this.Invalidate (true);
        }

        private void _textBox_Resize(object sender, EventArgs e)
        {
            AdjustControls();
        }

        /// <summary>
        /// Each change of the editor's text raises TextChanged and then TextUpdate.
        /// </summary>
        private void _textBox_TextChanged(object sender, EventArgs e)
        {
            OnTextChanged(EventArgs.Empty);
            OnTextUpdate ();
        }

        /// <summary>
        /// Raises this class's own TextChanged with EventArgs.Empty, whatever argument it is given.
        /// </summary>
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        private void OnTextChanged(EventArgs e)
        {
            if (TextChanged != null)
            {
                TextChanged (this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Repaints the control and its children only; no child is moved or resized.
        /// </summary>
        private void AdjustControls()
        {
            this.Invalidate(true);
        }

        /// <summary>
        /// Returns the pop-up offset relative to the control: below it at (0, Height), or above it
        /// when the list would pass the primary screen's working-area height. Example: top at 900,
        /// height 21 and a list of 120 gives 1041; against a working area of 1040 the offset
        /// becomes (0, -121).
        /// </summary>
        private Point CalculateDropPosition()
        {
            Point dropDownPoint = new Point(0, this.Height);

            int height = _listBox.CalculateHeight () ;
            int absTop = PointToScreen(new Point(0, 0)).Y;
            int myHeight = this.Height;
            int sum = absTop + myHeight + height;
            if (sum > Screen.PrimaryScreen.WorkingArea.Height)
            {
                dropDownPoint.Y = -height - 1;
            }
            return dropDownPoint;
        }

        private Point CalculateDropPosition(int myHeight, int controlHostHeight)
        {
            Point dropDownPoint = new Point(0, myHeight);

            if (this.PointToScreen(new Point(0, 0)).Y + this.Height + controlHostHeight > Screen.PrimaryScreen.WorkingArea.Height)
            {
                dropDownPoint.Y = -controlHostHeight - 7;
            }
            return dropDownPoint;
        }

        /// <summary>
        /// Builds the outline clockwise from the top-left. Each corner is a 90-degree arc inside a
        /// square of twice its radius, and straight lines join the ends of the arcs. A radius of 0
        /// skips its arc, so the two lines meet in a square corner. Example: a rectangle
        /// (0,0,95,21) with radii 2 and 6 gives a top edge from x=2 to x=89.
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath CreateRoundRectangle(Rectangle rectangle, int topLeftRadius, int topRightRadius, int bottomRightRadius, int bottomLeftRadius)
        {
            System.Drawing.Drawing2D.GraphicsPath path =
                new System.Drawing.Drawing2D.GraphicsPath();

            int left = rectangle.Left;
            int top = rectangle.Top;
            int width = rectangle.Width;
            int height = rectangle.Height;

            if (topLeftRadius > 0)
            {
                path.AddArc(left, top, topLeftRadius * 2, topLeftRadius * 2, 180, 90);
            }

            path.AddLine(left + topLeftRadius, top, left + width - topRightRadius, top);

            if (topRightRadius > 0)
            {
                path.AddArc(left + width - topRightRadius * 2, top, topRightRadius * 2, topRightRadius * 2, 270, 90);
            }

            path.AddLine(left + width, top + topRightRadius, left + width, top + height - bottomRightRadius);

            if (bottomRightRadius > 0)
            {
                path.AddArc(left + width - bottomRightRadius * 2, top + height - bottomRightRadius * 2,
                            bottomRightRadius * 2, bottomRightRadius * 2, 0, 90);
            }

            path.AddLine(left + width - bottomRightRadius, top + height, left + bottomLeftRadius, top + height);

            if (bottomLeftRadius > 0)
            {
                path.AddArc(left, top + height - bottomLeftRadius * 2, bottomLeftRadius * 2, bottomLeftRadius * 2, 90, 90);
            }

            path.AddLine(left, top + height - bottomLeftRadius, left, top + topLeftRadius);

            path.CloseFigure();

            return path;
        }

        [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        [Browsable (false)]
        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            // The value is stored before it is checked. A valid index shows its item's text; -1
            // clears the text and the list's selection; any other value, such as 5 with three
            // items, is stored with no text change, event or repaint.
            set
            {
                selectedIndex = value;
                if (selectedIndex >= 0 && selectedIndex < _listBox.Items.Count)
                {
                    string text = _listBox.Items[selectedIndex] as string;
                    this.Text = text;
                    OnSelectedIndexChanged ();
                    Invalidate ();
                }
                if (selectedIndex == -1)
                {
                    this.Text = "";
                    _listBox.ClearAllSelected ();
                    OnSelectedIndexChanged ();
                    Invalidate ();
                }
            }
        }

        /// <summary>
        /// Heights below MIN_HEIGHT are raised to it: 15 becomes 20. The Size assignment runs this
        /// method again with height 20, which then passes.
        /// </summary>
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected override void OnSizeChanged(EventArgs e)
        {
            Size size = this.Size;
            if (size.Height < MIN_HEIGHT)
            {
                this.Size = new Size(this.Size.Width, MIN_HEIGHT);
            }
            base.OnSizeChanged(e);
        }
        #endregion
    }

    #region class CustomRadius

    /// <summary>
    /// A mutable holder of four corner radii; MaximComboBox.Radius hands out the model's instance,
    /// so changing its properties affects the drawn outline.
    /// </summary>
    public class CustomRadius
    {
        private int _topLeft;
        private int _topRight;
        private int _bottomLeft;
        private int _bottomRight;

        public int TopLeft
        {
            get { return _topLeft; }
            set { _topLeft = value; }
        }

        public int TopRight
        {
            get { return _topRight; }
            set { _topRight = value; }
        }

        public int BottomLeft
        {
            get { return _bottomLeft; }
            set { _bottomLeft = value; }
        }

        public int BottomRight
        {
            get { return _bottomRight; }
            set { _bottomRight = value; }
        }
    }

    #endregion

}
