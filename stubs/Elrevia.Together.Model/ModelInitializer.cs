// Stand-in for the modelling host's model module (Elrevia.Together.Model): its initializer makes the
// host's model, the open API stand-in's model in memory, and publishes it in ModelAccess.
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.Model
{
	public class ModelInitializer
	{
		public static void Startup()
		{
			ModelAccess.setInstance(new MemoryModel());
		}
	}
}
