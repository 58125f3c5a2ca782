namespace Elrevia.Eco.WinForm
{
	/// <summary>
	/// Specifies the list actions that are available.
	/// </summary>
	public enum ListAction
	{
		/// <summary>
		/// Perform no action
		/// </summary>
		None,

		/// <summary>
		/// Add a new element to the list at the next focus. Also focus this element.
		/// </summary>
		Add,

		/// <summary>
		/// Deletes the element in the focus.
		/// </summary>
		Delete,

		/// <summary>
		/// Move focus to the previous element.
		///
		/// Nothing is done if we are at the beginning of the list.
		/// </summary>
		MovePrev,

		/// <summary>
		/// Move focus to the next element.
		/// </summary>
		MoveNext,

		/// <summary>
		/// Move focus to the first element.
		/// </summary>
		MoveFirst,

		/// <summary>
		/// Move focus to the last element in the focus list.
		/// </summary>
		MoveLast,

		/// <summary>
		/// Unlink 
		/// </summary>
		Unlink
	}
}
