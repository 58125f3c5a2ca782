/*
 * Reads and writes a method's parameter list as one unparsed text, for entities whose code element
 * is a method; any other element gives false or null.
 */
namespace Elrevia.Together.DesignPatterns.Core.Code
{
	using Elrevia.Together.OpenAPI3.Model;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.SCI;
	using Elrevia.SCI;


/// <summary>class MethodParameters 
/// </summary>
public class MethodParameters : PropertyProvider
{
	public override string[] Metaclasses
	{
		get	
		{
			return new string[] {"Operation"};
		}
	}

	public override string PropertyName
	{
		get	
		{
			return "Params";
		}
	}

	public override bool  SetProperty(Entity entity, string propertyValue)
	{
		SciElement element = SciModelBridge.FindSciElement(entity);
		if (element != null)
		{
			if (element is SciMethod)
			{
				SciMethod method = element as SciMethod;
				// The whole text replaces the list. MemberText supplies exactly the text between
				// the parentheses, such as "int a, string b".
				SciFunctionParameterList parameters = ((SciFunction) method).ParameterList;
				//set whole parameter text to the parameters field
				parameters.Text = propertyValue;
				return true;
			}
		}
		return false;
	}

	public override string GetProperty(Entity entity)
	{
		SciElement element = SciModelBridge.FindSciElement(entity);
		if (element != null)
		{
			if (element is SciMethod)
			{
				SciMethod method = element as SciMethod;
				SciFunctionParameterList parameters = ((SciFunction) method).ParameterList;
				return parameters.Text;
			}
		}
		return null;
	}

}
}
