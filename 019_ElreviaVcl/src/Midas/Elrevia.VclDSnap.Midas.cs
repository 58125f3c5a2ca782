/*
 * Holds the Midas library and IAppServer identifiers; the static constructor sets LIBID_Midas,
 * then calls an empty InitializeModule.
 */
namespace Elrevia.Vcl.Midas
{
	public class Unit
	{
		public static readonly string LIBID_Midas;
		public const string IID_IAppServer = "1AEFCC20-7A24-11D2-98B0-C69BEB4B5B6D";

		static Unit()
		{
			LIBID_Midas = "83F57D68-CA9A-11D2-9088-00C04FA35CFA";
			InitializeModule();
		}

		public static void InitializeModule()
		{
		}
	}
}
