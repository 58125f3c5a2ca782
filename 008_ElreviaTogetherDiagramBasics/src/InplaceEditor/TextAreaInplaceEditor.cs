using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using System.Windows.Forms;
namespace Elrevia.Together.DiagramBasics.InplaceEditor
{
	/// <summary>
	/// TextAreaInplaceEditor
	/// </summary>
	public class TextAreaInplaceEditor : IInplaceEditor
	{
		#region IInplaceEditor Members

		/// <summary>
		/// Private backing delegates; the public events below only forward add and remove to them.
		/// </summary>
		event InplaceEventHandler finishInvoke; 
		event InplaceEventHandler focusLostInvoke;
		event InplaceEventHandler cancelInvoke;

		#endregion

		private TextAreaControl textAreaControl;

		/// <summary>
		/// create a new TextAreaInplaceEditor object.
		/// </summary>
		public TextAreaInplaceEditor()
		{
			textAreaControl = new TextAreaControl();
			// The handlers are attached once, for the lifetime of the editor and its control.
			textAreaControl.TextBox.KeyDown+=new KeyEventHandler(this.onKeyDownHandler);
			textAreaControl.TextBox.LostFocus+=new EventHandler(this.onFocusLostHandler);
			textAreaControl.ApplyBt.Click+=new EventHandler(this.onApplyBtClicked);
			textAreaControl.CancelBt.Click+=new EventHandler(this.onCancelBtClicked);
		}

		#region IInplaceEditor members


		/// <summary>
		/// Return the type of the editor. Every valid value for the 'type' property is an
		/// acceptable return value for this method.
		/// </summary>
		public String Type
		{
			get
			{
				return "TextArea";
			}
		}

		/// <summary>
		/// Fired when the editing process has been finished, or canceled.
		/// </summary>
		public event InplaceEventHandler InplaceFinished
		{
			add { finishInvoke += value; }
			remove{ finishInvoke -= value; }
		}

		/// <summary>
		/// Fired when the inplace editor loses the focus.
		/// </summary>
		public event InplaceEventHandler InplaceFocusLost
		{
			add { focusLostInvoke += value; }
			remove{ focusLostInvoke -= value; }
		}

		/// <summary>
		/// Fired when the inplace editing is canceled.
		/// </summary>
		public event InplaceEventHandler InplaceCanceled
		{
			add { cancelInvoke += value; }
			remove{ cancelInvoke -= value; }
		}

		/// <summary>
		/// Property to read and write the current content.
		/// </summary>
		public String Value 
		{ 
			get{ return textAreaControl.TextBox.Text; }
			set
			{
				textAreaControl.TextBox.Text = value;
				// Selecting all means typing replaces the whole value.
				textAreaControl.TextBox.SelectAll();
			}
		}

		/// <summary>
		/// Return the control used by the inplace editor. Used when the code element
		/// shape detects a mouse clicking on it, or the expression shape creates it.
		/// </summary>
		public Control getControl()
		{
			return textAreaControl;
		}

		/// <summary>
		/// Method used to move the editor.
		/// </summary>
		public void setBounds(Rectangle bounds)
		{
			textAreaControl.Bounds = bounds;
		}

		/// <summary>
		/// Set a new font for the inplace editor. Font info is retrieved from the
		/// drawing view options.
		/// </summary>
		public void setFont(Font font)
		{
			this.textAreaControl.TextBox.Font = font;
		}

		//handle the key down events
		private void onKeyDownHandler(object sender, KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				// Escape cancels whatever modifiers are held.
				case Keys.Escape://when cancel edit or press esc key
					this.invokeCancelEvent();
					break;
				// Plain Enter is not handled here, so it goes to the text box, which accepts
				// returns. Only Shift+Enter or Ctrl+Enter finishes the edit.
				case Keys.Enter://when with shift or ctrl keys
					if (e.Shift || e.Control)
						this.invokeFinishEvent();
					break;
			}
		}

		/// <summary>
		/// The cancel button raises the same event as Escape.
		/// </summary>
		private void onCancelBtClicked(object sender, EventArgs e)
		{
			this.invokeCancelEvent();
		}

		private void onApplyBtClicked(object sender, EventArgs e)
		{
			this.invokeFinishEvent();
		}

		private void onFocusLostHandler(object sender, EventArgs e)
		{
			// Focus-lost is reported only when neither the apply nor the cancel button holds
			// focus. Moving to those buttons is therefore not treated as leaving the editor.
			if(!this.textAreaControl.ApplyBt.Focused && !this.textAreaControl.CancelBt.Focused)
				this.InvokeFocuslostEvent();
		}

		//finsh edit when press enter
		private void invokeFinishEvent()
		{
			// With no subscribers nothing is raised.
			if(finishInvoke != null)
				this.finishInvoke(this);
		}

		private void InvokeFocuslostEvent()
		{
			if(focusLostInvoke != null)
				this.focusLostInvoke(this);
		}

		private void invokeCancelEvent()
		{
			if(this.cancelInvoke != null)
				this.cancelInvoke(this);
		}

		#endregion

	}
}
