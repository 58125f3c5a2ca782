/*
 * Registers the Eco diagram module once the Eco SKU is known: at once if it is already set,
 * otherwise when the SkuSet event fires. Eco features are activated only when the SKU is JTOGO_S.
 */
namespace Elrevia.Studio.Together
{
	public class Register
	{
		public static void IDERegister()
		{
			if (Elrevia.Eco.IDEUtils.EcoOptions.Sku != Elrevia.Eco.IDEUtils.EcoOptions.SKU.UNKNOWN)
				RegisterModule();
			else
				Elrevia.Eco.IDEUtils.EcoOptions.SkuSet += new Elrevia.Eco.IDEUtils.SetSkuEventHandler(RegisterModule);
		}
		
		public static void RegisterModule()
		{
			Elrevia.Together.EcoDiagram.DiagramModule.RegisterModule(Elrevia.Eco.IDEUtils.EcoOptions.Sku == Elrevia.Eco.IDEUtils.EcoOptions.SKU.JTOGO_S);
		}
	}
}
