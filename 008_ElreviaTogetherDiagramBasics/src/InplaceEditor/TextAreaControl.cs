/*
 * A light-blue user control holding a text box and apply and cancel buttons, which the user
 * resizes by dragging a grip in its bottom-right corner. A mouse down inside cornerHotspot sets
 * resizeMode. Mouse moves then size the control to the cursor, clamped between minSize and
 * maxSize, and a mouse up clears the flag. onPaint draws the grip and a border, and onResize
 * invalidates so both are redrawn at the new size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Elrevia.Together.DiagramBasics.InplaceEditor
{
	/// <summary>
	/// resizable and movable control 
	/// </summary>
	public class TextAreaControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox textBox;
		private System.Windows.Forms.Button applyBt;
		private System.Windows.Forms.Button cancelBt;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;

		/// <summary>
		/// True from a mouse down on the grip until the next mouse up; it drives the cursor shape
		/// and the resizing.
		/// </summary>
		private bool resizeMode = false;
		/// <summary>
		/// The grip's width (radius) and height (bottom) in pixels, shared by cornerHotspot and
		/// onPaint.
		/// </summary>
		private int radius = 10;
		private int bottom = 10;
		private System.Drawing.Size maxSize = new Size(350,200);
		private System.Drawing.Size minSize = new Size(100,60);

		
		public TextAreaControl()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TextAreaControl));
			this.textBox = new System.Windows.Forms.TextBox();
			this.applyBt = new System.Windows.Forms.Button();
			this.cancelBt = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.AcceptsReturn = true;
			this.textBox.AccessibleDescription = resources.GetString("textBox.AccessibleDescription");
			this.textBox.AccessibleName = resources.GetString("textBox.AccessibleName");
			this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBox.Anchor")));
			this.textBox.AutoSize = ((bool)(resources.GetObject("textBox.AutoSize")));
			this.textBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBox.BackgroundImage")));
			this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBox.Dock")));
			this.textBox.Enabled = ((bool)(resources.GetObject("textBox.Enabled")));
			this.textBox.Font = ((System.Drawing.Font)(resources.GetObject("textBox.Font")));
			this.textBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBox.ImeMode")));
			this.textBox.Location = ((System.Drawing.Point)(resources.GetObject("textBox.Location")));
			this.textBox.MaxLength = ((int)(resources.GetObject("textBox.MaxLength")));
			this.textBox.Multiline = ((bool)(resources.GetObject("textBox.Multiline")));
			this.textBox.Name = "textBox";
			this.textBox.PasswordChar = ((char)(resources.GetObject("textBox.PasswordChar")));
			this.textBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBox.RightToLeft")));
			this.textBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBox.ScrollBars")));
			this.textBox.Size = ((System.Drawing.Size)(resources.GetObject("textBox.Size")));
			this.textBox.TabIndex = ((int)(resources.GetObject("textBox.TabIndex")));
			this.textBox.Text = resources.GetString("textBox.Text");
			this.textBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBox.TextAlign")));
			this.toolTip1.SetToolTip(this.textBox, resources.GetString("textBox.ToolTip"));
			this.textBox.Visible = ((bool)(resources.GetObject("textBox.Visible")));
			this.textBox.WordWrap = ((bool)(resources.GetObject("textBox.WordWrap")));
			// 
			// applyBt
			// 
			this.applyBt.AccessibleDescription = resources.GetString("applyBt.AccessibleDescription");
			this.applyBt.AccessibleName = resources.GetString("applyBt.AccessibleName");
			this.applyBt.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("applyBt.Anchor")));
			this.applyBt.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(120)), ((System.Byte)(113)), ((System.Byte)(221)), ((System.Byte)(179)));
			this.applyBt.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("applyBt.BackgroundImage")));
			this.applyBt.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("applyBt.Dock")));
			this.applyBt.Enabled = ((bool)(resources.GetObject("applyBt.Enabled")));
			this.applyBt.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("applyBt.FlatStyle")));
			this.applyBt.Font = ((System.Drawing.Font)(resources.GetObject("applyBt.Font")));
			this.applyBt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.applyBt.Image = ((System.Drawing.Image)(resources.GetObject("applyBt.Image")));
			this.applyBt.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("applyBt.ImageAlign")));
			this.applyBt.ImageIndex = ((int)(resources.GetObject("applyBt.ImageIndex")));
			this.applyBt.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("applyBt.ImeMode")));
			this.applyBt.Location = ((System.Drawing.Point)(resources.GetObject("applyBt.Location")));
			this.applyBt.Name = "applyBt";
			this.applyBt.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("applyBt.RightToLeft")));
			this.applyBt.Size = ((System.Drawing.Size)(resources.GetObject("applyBt.Size")));
			this.applyBt.TabIndex = ((int)(resources.GetObject("applyBt.TabIndex")));
			this.applyBt.TabStop = false;
			this.applyBt.Text = resources.GetString("applyBt.Text");
			this.applyBt.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("applyBt.TextAlign")));
			this.toolTip1.SetToolTip(this.applyBt, resources.GetString("applyBt.ToolTip"));
			this.applyBt.Visible = ((bool)(resources.GetObject("applyBt.Visible")));
			// 
			// cancelBt
			// 
			this.cancelBt.AccessibleDescription = resources.GetString("cancelBt.AccessibleDescription");
			this.cancelBt.AccessibleName = resources.GetString("cancelBt.AccessibleName");
			this.cancelBt.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cancelBt.Anchor")));
			this.cancelBt.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(120)), ((System.Byte)(238)), ((System.Byte)(127)), ((System.Byte)(127)));
			this.cancelBt.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cancelBt.BackgroundImage")));
			this.cancelBt.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cancelBt.Dock")));
			this.cancelBt.Enabled = ((bool)(resources.GetObject("cancelBt.Enabled")));
			this.cancelBt.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cancelBt.FlatStyle")));
			this.cancelBt.Font = ((System.Drawing.Font)(resources.GetObject("cancelBt.Font")));
			this.cancelBt.Image = ((System.Drawing.Image)(resources.GetObject("cancelBt.Image")));
			this.cancelBt.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancelBt.ImageAlign")));
			this.cancelBt.ImageIndex = ((int)(resources.GetObject("cancelBt.ImageIndex")));
			this.cancelBt.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cancelBt.ImeMode")));
			this.cancelBt.Location = ((System.Drawing.Point)(resources.GetObject("cancelBt.Location")));
			this.cancelBt.Name = "cancelBt";
			this.cancelBt.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cancelBt.RightToLeft")));
			this.cancelBt.Size = ((System.Drawing.Size)(resources.GetObject("cancelBt.Size")));
			this.cancelBt.TabIndex = ((int)(resources.GetObject("cancelBt.TabIndex")));
			this.cancelBt.TabStop = false;
			this.cancelBt.Text = resources.GetString("cancelBt.Text");
			this.cancelBt.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancelBt.TextAlign")));
			this.toolTip1.SetToolTip(this.cancelBt, resources.GetString("cancelBt.ToolTip"));
			this.cancelBt.Visible = ((bool)(resources.GetObject("cancelBt.Visible")));
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
			this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
			this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
			this.groupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox1.Dock")));
			this.groupBox1.Enabled = ((bool)(resources.GetObject("groupBox1.Enabled")));
			this.groupBox1.Font = ((System.Drawing.Font)(resources.GetObject("groupBox1.Font")));
			this.groupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox1.ImeMode")));
			this.groupBox1.Location = ((System.Drawing.Point)(resources.GetObject("groupBox1.Location")));
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox1.RightToLeft")));
			this.groupBox1.Size = ((System.Drawing.Size)(resources.GetObject("groupBox1.Size")));
			this.groupBox1.TabIndex = ((int)(resources.GetObject("groupBox1.TabIndex")));
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = resources.GetString("groupBox1.Text");
			this.toolTip1.SetToolTip(this.groupBox1, resources.GetString("groupBox1.ToolTip"));
			this.groupBox1.Visible = ((bool)(resources.GetObject("groupBox1.Visible")));
			// 
			// TextAreaControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.LightBlue;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.cancelBt);
			this.Controls.Add(this.applyBt);
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.groupBox1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "TextAreaControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.VisibleChanged += new System.EventHandler(this.onVisibleChanged);
			this.Resize += new System.EventHandler(this.onResize);
			this.SizeChanged += new System.EventHandler(this.onSizeChanged);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.onMouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.onPaint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.onMouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.onMouseDown);
			this.ResumeLayout(false);
		}


		#region adjust the size of control if it is too small
		private void adjustBounds(int newWidth, int newHeight)
		{
			// Acts only while a drag is in progress; otherwise it returns without changing the
			// size.
			if (!resizeMode)
				return;
			// Grows each dimension on its own and never shrinks, e.g. 100x80 with (120, 60)
			// becomes 120x80.
			if (this.Size.Width < newWidth || this.Size.Height < newHeight)
			{
				int width = this.Size.Width < newWidth?newWidth:this.Size.Width;
				int height = this.Size.Height < newHeight?newHeight:this.Size.Height;
				this.Size = new System.Drawing.Size(width, height);
			}
		}
		#endregion

		#region TextBox property
		/// <summary>
		/// Getter for textbox
		/// </summary>
		public TextBox TextBox
		{
			get 
			{
				return textBox;
			}
		}
		#endregion
    
		#region ApplyButton propperty
		/// <summary>
		/// Getter for apply button
		/// </summary>
		public Button ApplyBt
		{
			get
			{
				return applyBt;
			}
		}
		#endregion

		#region CancelButton property
		/// <summary>
		/// Getter for cancel button
		/// </summary>
		public Button CancelBt
		{
			get
			{
				return cancelBt;
			}
		}
		#endregion

		private Rectangle cornerHotspot
		{
			get
			{
				// For a 200x100 control this is the 10x10 square at (190, 90).
				return new Rectangle(this.Width - this.radius, this.Height - this.bottom, this.radius, this.bottom);
			}
		}

		#region resive mouse down event
		//record the resize flag when mouse down
		private void onMouseDown(object sender, MouseEventArgs e)
		{
			//set the resizable flag when the cursor is in the resizing rect
			if (this.cornerHotspot.Contains(e.X , e.Y))
				this.resizeMode = true;
		}
		#endregion

		#region resize mouse move event
		//resize drawauto in mouse move event
		private void onMouseMove(object sender, MouseEventArgs e)
		{
			//change cursor style
			this.Cursor = (this.cornerHotspot.Contains(e.X , e.Y) || this.resizeMode)?
				Cursors.SizeNWSE: Cursors.Default;
			//resize drawarea according to the boundary
			if (this.resizeMode)
			{
				// The local maxSize hides the field, so the cap is read as this.maxSize. Cursor
				// (400, 50) gives 405x55, then width is capped to 350 and height raised to 60, so
				// the result is 350x60.
				Size maxSize = new Size(e.X + this.radius / 2, e.Y + this.bottom / 2);
				if (maxSize.Width < this.minSize.Width)
					maxSize.Width = this.minSize.Width;
				if (maxSize.Height < this.minSize.Height)
					maxSize.Height = this.minSize.Height;
				if (maxSize.Width > this.maxSize.Width)
					maxSize.Width = this.maxSize.Width;
				if (maxSize.Height > this.maxSize.Height)
					maxSize.Height = this.maxSize.Height;
				// Size is set only on a real change, so Resize and its repaint are not raised on
				// every move.
				if (!this.Size.Equals(maxSize))
					this.Size = maxSize;
			}
		}
		#endregion

		#region clear the resize flag
		private void onMouseUp(object sender, MouseEventArgs e)
		{
			this.resizeMode = false;
		}
		#endregion

		#region draw the resize corner 
		private void onPaint(object sender, PaintEventArgs e)
		{
			//draw the grip
			ControlPaint.DrawSizeGrip(e.Graphics, Color.LightBlue,
				this.Width - this.radius , this.Height  - this.bottom, 
				this.radius, this.bottom);
			// Width - 1 and Height - 1 keep the right and bottom border lines inside the client
			// area.
			e.Graphics.DrawRectangle(new Pen(Brushes.Black),
				0, 0, this.Width - 1, this.Height - 1);
		}
		#endregion

		#region redraw when resize the control
		private void onResize(object sender, EventArgs e)
		{
			this.Invalidate();
		}
		#endregion resize dontrol

		#region initialize the control when show th control
		private void onVisibleChanged(object sender, EventArgs e)
		{
			// VisibleChanged fires on hide as well as show, so this runs in both cases.
			adjustBounds(120, 60);
			//show textarea with default text
			this.textBox.SelectAll();
			this.textBox.Focus();
		}
		#endregion initialize the control

		/// <summary>
		/// reserve event
		/// </summary>
		private void onSizeChanged(object sender, EventArgs e)
		{
		}		
	}
}
