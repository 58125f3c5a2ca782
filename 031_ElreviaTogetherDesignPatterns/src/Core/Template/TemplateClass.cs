/*
 * Adds one class or interface, built from the template's expanded text, to the container element.
 * When the container resolves to a source-level container and a "csharp" factory is available, the
 * text becomes a class that is pasted into the container and bound back to a model entity.
 * Otherwise a child entity is created with a metaclass guessed from the text, and its Body
 * property is set to the text. Any failure or exception is recorded with addError and makes Apply
 * return false. On success the new entity is passed to addReference.
 */
using System;

using Elrevia.Together.DesignPatterns.Core.Code;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.SCI;


namespace Elrevia.Together.DesignPatterns.Core.Template
{
	public class TemplateClass : TemplateImpl
	{
        public TemplateClass(string name, string template, string property)
            : base(name, template, property)
		{
		}

        public override bool Apply()
        {
            try
            {
                Entity createdl = null;
                string bodyTextl = ElementText + "\n";

                SciContainer containerl = SciModelBridge.FindSciElement(Container) as SciContainer;
                SciGenericFactory factoryl = SciModelAccess.Model.GetGenericFactory("csharp");
                if (containerl != null && factoryl != null)
                {
                    SciClass sciClassl = factoryl.NewClass(bodyTextl);
                    // Paste returns null when the class cannot be inserted; that case is reported
                    // and nothing is bound.
                    SciObject sciObjectl = containerl.Paste(sciClassl, null, false);
                    if (sciObjectl == null)
                    {
                        addError(TempletErrorType.Executor, DPResources.GetString("$error_template_class_create", bodyTextl), "Apply");
                        return false;
                    }
				
                    createdl = SciModelBridge.BindSciObject(sciObjectl, Container) as Entity;
                }
                else
                {
                    string metaclassl = GetClassMetaclass(bodyTextl);
                    createdl = Container.createChildEntity(metaclassl, null);
                    if (createdl == null)
                    {
                        addError(TempletErrorType.Executor, DPResources.GetString("$error_template_class_create_model", metaclassl, Container.getUniqueName().getMetaclass()), "Apply");
                        return false;
                    }

                    // A negative result from SetPropertyValue means failure; the entity created
                    // just above is not removed here when this returns false.
                    if (PropertyFactory.SetPropertyValue(createdl, "Body", bodyTextl) < 0)
                    {
                        addError(TempletErrorType.Executor, DPResources.GetString("$error_template_class_set_property", "Body", metaclassl, bodyTextl), "Apply");
                        return false;
                    }
                }

                // ensure the reference same
                addReference(createdl);
            }
            catch (Exception exl)
            {
                addError(TempletErrorType.Executor, exl.Message, "Apply");
                return false;
            }			

			return true;
		}
		/// <summary>
		/// Returns "Interface" only when " interface " occurs past the first character, e.g.
		/// "public interface IShape {" finds it at index 6; text without that word gives "Class".
		/// </summary>
		private string GetClassMetaclass(string text)
		{
			if (text.IndexOf(" interface ") > 0)
			{
				return "Interface";
			}

			return "Class";
		}
	}
}
