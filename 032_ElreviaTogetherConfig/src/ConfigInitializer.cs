/*
 * Registers a new ConfigImpl as the IConfig instance that ConfigAccess returns.
 */
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Config;

namespace Elrevia.Together.Config
{
	public class ConfigInitializer
	{
		public static void Startup()
		{
			IConfig objInstance=new ConfigImpl();
			ConfigAccess.setInstance(objInstance);
		}
	}
}
