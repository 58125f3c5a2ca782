using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Link
{
	/// <summary>
	/// A handle on a point of a link, found by its index when asked for its location, so it
	/// follows the link's points as they change. Its type says what dragging it does: reroute an
	/// end (HandleType.SOURCE_ANCHOR, TARGET_ANCHOR) or move the point (LABEL_LINK,
	/// LABEL_LINK_SELECT for an end that is not reroutable). The event handler starts the tool.
	/// </summary>
	public class LazyLinkHandle : AbstractHandle
	{
		private readonly int index;
		private readonly int type;

		public LazyLinkHandle(ILinkShape owner, int index, int type) : base(owner)
		{
			this.index = index;
			this.type = type;
		}

		public int getIndex()
		{
			return index;
		}

		public override Point Location
		{
			get { return ((ILinkShape)Owner).getPointAt(index); }
		}

		public override int Type
		{
			get { return type; }
		}
	}
}
