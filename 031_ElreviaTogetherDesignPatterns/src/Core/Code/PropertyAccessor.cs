/*
 * Exposes the body of a property as the concatenated text of its accessors, read from the bound
 * compound member.
 */
namespace Elrevia.Together.DesignPatterns.Core.Code
{
	using Elrevia.Together.OpenAPI3.Model;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.SCI;
	using Elrevia.SCI;


	/// <summary>class PropertyAccessor 
/// </summary>
public class PropertyAccessor : PropertyProvider
{
	public override string[] Metaclasses
	{
		get	
		{
			return new string[] {"Property"};
		}
	}

    public override string PropertyName
	{
		get	
		{
			return "Body";
		}
	}

	public override bool  SetProperty(Entity entity, string propertyValue)
	{
		SciElement element = SciModelBridge.FindSciElement(entity);
		if (element != null)
		{
			if (element is SciCompoundMember)
			{
				SciCompoundMember method = element as SciCompoundMember;
				System.Collections.IEnumerator accessors = ((SciCompoundMember)method).Accessors.GetEnumerator();
				while(accessors.MoveNext())
				{
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Accessor texts are joined with no separator, in enumeration order; elements other than
	/// compound members give null.
	/// </summary>
	public override string GetProperty(Entity entity)
	{
		SciElement element = SciModelBridge.FindSciElement(entity);
		if (element != null)
		{
			if (element is SciCompoundMember)
			{
				string val="";
				SciCompoundMember method = element as SciCompoundMember;
				System.Collections.IEnumerator accessors = ((SciCompoundMember)method).Accessors.GetEnumerator();
				while(accessors.MoveNext())
				{
					SciObject acc = (accessors.Current as SciObject);
					val += acc.GetText();
				}
				return val;
			}
		}
		return null;
	}

}
}
