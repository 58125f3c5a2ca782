namespace Elrevia.Together.DiagramBasics.Shapes
{
	/// <summary>
	/// This is the structure containing the possible requests 
	/// that a shape could respond to.
	/// </summary>
	public struct ShapeRequest
	{
		/// Requests to scroll to a point where the shape is visible
		public const int SHOW = 1;
	}
}
