using System;
using Elrevia.Together.OpenAPI3.Diagram;
using System.Windows.Forms;
using System.Drawing;
namespace Elrevia.Together.DiagramBasics.InplaceEditor
{
	/// <summary>
	/// Provide a simple text input that can be embeded into diagrams in inplace editing context.
	/// TextFieldInplaceEditor
	/// </summary>
	public class TextFieldInplaceEditor : IInplaceEditor 
	{
		event InplaceEventHandler inplaceFinished;
		event InplaceEventHandler inplaceFocusLost;
		event InplaceEventHandler inplaceCanceled;

		private TextBox textBox;
		private int width;
		private System.Drawing.Graphics graphic;

		/// <summary>
		/// create a new TextFieldInplaceEditor object.
		/// </summary>
		public TextFieldInplaceEditor()
		{
			textBox = new TextBox();
			// This Graphics is kept for the editor's lifetime and used only to measure text width.
			graphic = textBox.CreateGraphics();
			textBox.BorderStyle = BorderStyle.FixedSingle;
			textBox.AutoSize = true;
			textBox.KeyPress += new KeyPressEventHandler(this.onKeyPress);
			textBox.LostFocus += new EventHandler(this.onTextBoxFocusLost);
		}
		#region IInplaceEditor Members

		/// <summary>
		/// Return the type of the editor. Every valid value for the 'type' property is an
		/// acceptable return value for this method.
		/// </summary>
		public String Type
		{
		    get
			{
				return "TextField";
			}
		}

		/// <summary>
		/// Fired when the editing process has been finished, or canceled.
		/// </summary>
		public event InplaceEventHandler InplaceFinished
		{
			add
			{
				this.inplaceFinished += value;
			}
			remove
			{
				this.inplaceFinished -= value;
			}
		}

		/// <summary>
		/// Fired when the inplace editor loses the focus.
		/// </summary>
		public event InplaceEventHandler InplaceFocusLost
		{
			add
			{
				this.inplaceFocusLost += value;
			}
			remove
			{
				this.inplaceFocusLost -= value;
			}
		}

		/// <summary>
		/// Fired when the inplace editing is canceled.
		/// </summary>
		public event InplaceEventHandler InplaceCanceled
		{
			add
			{
				this.inplaceCanceled += value;
			}
			remove
			{
				this.inplaceCanceled -= value;
			}
		}

		/// <summary>
		/// Property to read and write the current content.
		/// </summary>
		public String Value 
		{
			get
			{
				return this.textBox.Text;
			}
			set
			{
				this.textBox.Text = value;
				this.textBox.SelectAll();
				// Setting a value resizes the field to fit the new text.
				this.adjustwidth();
			}
		}

		/// <summary>
		/// Return the control used by the inplace editor. Used when the code element
		/// shape detects a mouse clicking on it, or the expression shape creates it.
		/// </summary>
		public Control getControl()
		{	
			return this.textBox;
		}

		/// <summary>
		/// Method used to move the editor.
		/// </summary>
		public void setBounds(Rectangle bounds)
		{
			// The width is floored at 30: bounds 20 wide give 30. The result becomes the smallest
			// width adjustwidth will use.
			this.width = bounds.Width>30?bounds.Width:30;
			this.textBox.Bounds = new Rectangle(bounds.Location, new Size(width, bounds.Height));
		}

		/// <summary>
		/// Set a new font for the inplace editor. Font info is retrieved from the
		/// drawing view options.
		/// </summary>
		public void setFont(Font font)
		{
			this.textBox.Font = font;
		}

		#endregion

		#region handle the events
		private void onKeyPress(object sender, KeyPressEventArgs e)
		{
			switch(e.KeyChar)
			{
				// Enter finishes the edit. Handled stops the key from reaching the text box.
				case '\r':
					this.Invoke();
					e.Handled = true;
					break;
				// Character 27 is Escape, which cancels the edit.
				case (char) 27:
					this.cancel();
					e.Handled = true;
					break;
				default :
					// KeyPress runs before the character is inserted, so the measured text does
					// not yet include it.
					this.adjustwidth();
					break;
			}
		}

		private void adjustwidth()
		{
			// Measured width plus 10 pixels of padding, never below the width from setBounds. Text
			// measuring 84 gives 94; with a width of 120 it stays 120.
			int width = this.graphic.MeasureString(this.textBox.Text, 
				this.textBox.Font).ToSize().Width + 10;
			if(width < this.width)
				width = this.width;
			this.textBox.Size = new Size(width, this.textBox.Height);
		}

		/// <summary>
		/// Unlike the text area, every loss of focus is reported.
		/// </summary>
		private void onTextBoxFocusLost(object sender, EventArgs e)
		{
			this.InvokeFocusLost();
		}
		#endregion

		#region notify listeners by events
		private void Invoke()
		{
			if(this.inplaceFinished != null)
				this.inplaceFinished.Invoke(this);
		}

		private void InvokeFocusLost()
		{
			if(this.inplaceFocusLost != null)
				this.inplaceFocusLost.Invoke(this);
		}

		private void cancel()
		{
			if(this.inplaceCanceled != null)
				this.inplaceCanceled.Invoke(this);
		}
		#endregion
	}
}
