/*
 * Lazily holds one shared template engine. The setter only takes effect before the first read,
 * which otherwise creates a TempletEngine.
 */
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;

namespace Elrevia.Together.DesignPatterns.InternalAPI.Templet
{
	internal class TempletEngineAccess
  {
		private static ITempletEngine Engin = null;
		
		public static ITempletEngine Engine
		{
			get
			{
				if (Engin == null)
					Engin = new TempletEngine();
				return Engin;
			}
			set
			{
				if (Engin == null)
			      Engin = value;
			}
		}
  }
}
