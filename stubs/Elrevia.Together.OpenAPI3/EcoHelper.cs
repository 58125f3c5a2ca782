// Stand-in for the modelling host's ECO helper module (Elrevia.Together.Model3.EcoHelper): the source
// object (an element of the ECO source model) that a performer made a model element for.
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.Model3.EcoHelper
{
	public class EcoHelperImpl
	{
		/// <summary>Null for an element no performer made, or null.</summary>
		public static object FindSourceObject(Element objElement)
		{
			MemoryModel model = ModelAccess.getInstance() as MemoryModel;
			return model == null || objElement == null ? null : model.getSourceObject(objElement);
		}
	}
}
