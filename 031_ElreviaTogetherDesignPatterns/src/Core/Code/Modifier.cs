/*
 * Base for providers that report whether a member declaration carries one modifier keyword, which
 * each subclass names through CodeModifier. GetProperty answers "1" or "0" from the declaration
 * text, or null when there is no code element.
 */
namespace Elrevia.Together.DesignPatterns.Core.Code
{
	using System;
	using Elrevia.Together.OpenAPI3.Model;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.SCI;
	using Elrevia.SCI;

	public abstract class Modifier : PropertyProvider
	{
		protected internal abstract string CodeModifier
		{
			get;
		}

		public override string[] Metaclasses
		{
			get	
			{
				return new string[] {"Operation","Attribute","Property"};
			}
		}

        /// <summary>
        /// Cuts the text at the first '{' or '=', whichever comes first, so keywords inside bodies
        /// or initializers are not seen. For "public override int F() { x = 1; }" the head "public
        /// override int F() " contains "override ", so the result is true.
        /// </summary>
        protected internal  bool  getMofifier(string text)
		{
			int i = text.IndexOf("{");
			int j = text.IndexOf("=");
			if (i > 0 && j > 0)
			{
				if (i < j)
				{
					text = text.Substring(0, i);
				}
				else
				{
					text = text.Substring(0, j);
				}
			}
			else if (i > 0)
			{
				text = text.Substring(0, i);
			}
			else if (j > 0)
			{
				text = text.Substring(0, j);
			}
			
			return text.IndexOf((CodeModifier + " ")) >= 0;
		}
		
		public override string GetProperty(Entity entity)
		{
			SciElement element = SciModelBridge.FindSciElement(entity);
			if (element != null)
			{
				if (getMofifier(((SciObject)element).GetText()))
					return "1";
				else
					return "0";
			}
			return null;
		}
	}
}
