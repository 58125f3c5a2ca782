/*
 * Adds the members described by the template's expanded text to the container class, one member at
 * a time. MembersParser splits the text into member snippets, and each snippet gets a trailing
 * newline. Where the container resolves to a source class and a "csharp" factory exists, the
 * snippet is built by the factory and pasted into the class. Otherwise it becomes a child entity
 * whose metaclass GetMemberMetaclass guesses and whose text MemberText sets. A failing member is
 * reported and turns the result false while the loop goes on; an exception stops the remaining
 * members.
 */
using System;
using Elrevia.Together.DesignPatterns.Core.Code;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.SCI;


namespace Elrevia.Together.DesignPatterns.Core.Template
{
	public class TemplateMember : TemplateImpl
	{
        public TemplateMember(string name, string template, string property)
            : base(name, template, property)
		{
		}

        public override bool Apply()
        {
            bool bResult = true;

            try
            {
                MembersParser parserl = new MembersParser(ElementText);
                string[] membersl = parserl.Members;

                foreach (string memberl in membersl)
                {
                    string membertextl = memberl + "\n";

                    // The container class and the factory are looked up again for every member.
                    SciClass classl = SciModelBridge.FindSciElement(Container) as SciClass;
                    SciGenericFactory factoryl = SciModelAccess.Model.GetGenericFactory("csharp");
                    if (classl != null && factoryl != null)
                    {
                        SciMember sciMemberl = factoryl.NewMember(membertextl, classl);

                        SciObject sciMemberObjectl = classl.Paste(sciMemberl, null, false);
                        if (sciMemberObjectl == null)
                        {
                            addError(TempletErrorType.Executor, DPResources.GetString("$error_template_member_create", membertextl), "Apply");
                            bResult = false;
                        }

                        SciModelBridge.BindSciObject(sciMemberObjectl, Container);
                    }
                    else
                    {
                        string shapetypel = GetMemberMetaclass(membertextl);

                        MemberText mtl = new MemberText();
                        mtl.ShapeType = shapetypel;
                        mtl.ParseProperty("text", membertextl);

                        Entity createEntityl = Container.createChildEntity(shapetypel, null);
                        if (mtl.SetProperty(createEntityl, membertextl) == false)
                        {
                            addError(TempletErrorType.Executor, DPResources.GetString("$error_template_class_set_property", "text", shapetypel, membertextl), "Apply");
                            bResult = false;
                        }
                    }
                }
            }
            catch (Exception exl)
            {
                addError(TempletErrorType.Executor, exl.Message, "Apply");
                bResult = false;
            }

            return bResult;
		}

		/// <summary>
		/// Text ending in ";" or lacking "{" is an Operation if it has ")" past the first
		/// character, else an Attribute: "int count;" gives Attribute and "void Run();" gives
		/// Operation. Otherwise the first non-whitespace character after "{" decides: "int Size {
		/// get; set; }" gives Property and "void Run() { Go(); }" gives Operation.
		/// </summary>
		private string GetMemberMetaclass(string text)
		{
			//operation
			if (text.Trim().EndsWith(";") || text.IndexOf("{") < 0)
			{
				if (text.IndexOf(")") > 0)
				{
					return "Operation";
				}
				return "Attribute";
			}
			//property
			for (int index = text.IndexOf("{") + 1; index < text.Length; ++index)
			{
				char c = text[index];
				if (c != ' ' && c != '\t' && c != '\n' && c != '\r')
				{
					string start = text.Substring(index);
					if (start.StartsWith("get") || start.StartsWith("set"))
					{
						return "Property";
					}
					break;
				}

			}			
			return "Operation";
		}
	}
}
