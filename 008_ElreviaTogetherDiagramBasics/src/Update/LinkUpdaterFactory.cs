/*
 * Factory whose createUpdater returns a new LinkUpdater on every call.
 */
using System;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Update
{

	[Serializable()]
	public class LinkUpdaterFactory : IUpdaterFactory
	{
		public LinkUpdaterFactory()
		{
		}

		public IElementUpdater createUpdater()
		{
			return new LinkUpdater();
		}
	}
}
