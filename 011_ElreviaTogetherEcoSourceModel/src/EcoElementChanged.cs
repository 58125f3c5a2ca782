/*
 * Declares the callback type that receives a changed EcoElement.
 */
namespace Elrevia.Together.EcoSourceModel
{
	public delegate void EcoElementChanged(EcoElement el);
}
