/*
 * Applies a link template exactly as a member template; only the constructor is declared.
 */
namespace Elrevia.Together.DesignPatterns.Core.Template
{
	public class TemplateLink : TemplateMember
	{
        public TemplateLink(string name, string template, string property)
            : base(name, template, property)
        {
        }
    }
}
