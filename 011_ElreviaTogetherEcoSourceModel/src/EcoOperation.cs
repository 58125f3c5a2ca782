/*
 * Wraps a SCI method as an ECO operation owned by an EcoClass, taking tagged values and the
 * stereotype from the method's CodeDom custom attributes. Parameters renders the SCI parameter
 * list as "name: type" text. When set, it parses such text into C# or Delphi parameter syntax and
 * writes it to the SCI element, refreshing generated code only if every name and type passes
 * validation. ReturnType reads and writes the method's return type text.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Text;
using Elrevia.SCI;
using Elrevia.Studio.Languages;
using Elrevia.Studio.ToolsAPI;


namespace Elrevia.Together.EcoSourceModel
{
    public class EcoOperation : EcoFeature
    {
        EcoClass owner;

        public EcoOperation(SciElement el, CodeMemberMethod method, EcoClass owner)
            : base(el)
        {
            this.owner = owner;
            SciHelper.GetTaggedValues(method.CustomAttributes, TaggedValues);
            this.InternalSetStereotype(SciHelper.GetMetaAttribute(
                "stereotype",
                method.CustomAttributes,
                ""));
        }

        protected override string UmlElementType
        {
            get { return "Operation"; }
        }

        public EcoClass Owner
        {
            get { return owner; }
        }

        public override EcoElement SourceParent
        {
            get { return Owner; }
        }

        public override EcoModel Model
        {
            get { return owner.Model; }
        }

        /// <summary>
        /// Joins "name: type" pairs with ", ", for example "a: Integer, b: String". Each type shows
        /// the referenced element's name when it is resolved and the type's canonical text
        /// otherwise.
        /// </summary>
        public string Parameters
        {
            get
            {
                StringBuilder formalParameters =
                    new StringBuilder();
                // Stays true until the first parameter is appended, so no separator comes before
                // it.
                bool lastFP = true;

                foreach (SciParameter parameter
                    in ((SciMethod)this.GetSciElement()).
                    ParameterList.Parameters)
                {
                    if (!lastFP)
                        formalParameters.Append(", ");
                    lastFP = false;

                    formalParameters.Append(parameter.Name);
                    formalParameters.Append(": ");
                    if (((SciReference)parameter.Type).
                                        ReferencedElement != null)
                        formalParameters.Append(
                            ((SciReference)parameter.Type).
                            ReferencedElement.Name);
                    else
                        formalParameters.Append(
                            parameter.Type.CanonicalText);
                }

                return formalParameters.ToString();
            }

            set
            {

                // With no owning module or no CodeDom provider, gen stays null and names are used
                // without escaping.
                ICodeGenerator gen = null;

                IOTAModule owningModule = null;
                if (Owner != null)
                {
                    owningModule = DomHelper.OpenModule(Owner.GetSciClass());
                }

                if(owningModule != null)
                {
                    IOTAServiceProvider sp = (IOTAServiceProvider)owningModule;
                    CodeDomProvider codedom = 
                        (CodeDomProvider)sp.GetService(typeof(CodeDomProvider));
                    if(codedom != null)
                       gen = codedom.CreateGenerator();
                }

                // Pairs may be separated by ',' or ';'. Blank input means no parameters, which
                // produces "()".
                string[] parms = value.Split(new char[] { ',', ';' });

                if (value.Trim().Equals(""))
                    parms = new string[0];

                bool first = true;
                bool allValid = true;

                StringBuilder sb = new StringBuilder();
                sb.Append("(");

                // Only csharp and delphi are parsed; for any other language sb stays "()" and
                // allValid stays true.
                switch (GetSciElement().Project.Language)
                {
                    case "csharp":
                        {
                            foreach (string name_type_pair in parms)
                            {
                                // params are of the form 'name : type',
                                //    delimited by ',' characters
                                if (first) first = false;
                                else sb.Append(", ");
                                string[] nameTypeList = name_type_pair.Split(new char[] { ':' });
                                string name = nameTypeList[0].Trim();
                                // A pair without ':' gets type int. "x" becomes "int x", and
                                // "a: string" becomes "string a".
                                string type = "int";
                                if (nameTypeList.Length > 1)
                                    type = nameTypeList[1].Trim();
                                sb.Append(type);
                                sb.Append(" ");
                                if(gen != null)
                                {
                                    name = gen.CreateEscapedIdentifier(name);
                                }
                                sb.Append(name);

                                // Validation runs on the name after escaping, so it sees any
                                // prefix the generator added.
                                allValid =
                                    allValid && IsValidCsIdentifier(name)
                                    && IsValidLanguageIndependentIdentifier(type);
                            }
                        }
                        break;

                    case "delphi":
                        {
                            foreach (string name_type_pair in parms)
                            {
                                // params are of the form 'name : type',
                                //    delimited by ',' characters
                                if (!first) sb.Append("; ");
                                // The text before ':' may hold a modifier and a name separated by
                                // a space, and the last word is taken as the name; for "var x:
                                // string" the name is x and the modifier is "var ".
                                string[] tmpNameTypeList = name_type_pair.Split(new Char[] { ':' });
                                string tmpNametoTypecat = tmpNameTypeList[0].Trim();
                                string[] tmpArr = tmpNametoTypecat.Split(new Char[] { ' ' });
                                string name = tmpArr[tmpArr.Length - 1];

                                string tempcat = "";
                                // A modifier is kept only when there are exactly two words and the
                                // first is VAR, OUT or CONST in any letter case; otherwise it is
                                // dropped.
                                if(tmpArr.Length == 2)
                                if((tmpArr[0].Trim().ToUpper() == "VAR")||
                                    (tmpArr[0].Trim().ToUpper() == "OUT")||
                                    (tmpArr[0].Trim().ToUpper() == "CONST"))
                                        tempcat = tmpArr[0] + " ";
                                    else
                                        tempcat = "";
                                else
                                    tempcat = "";
                                // A missing type defaults to integer. The type is validated
                                // trimmed but appended as split, with any surrounding spaces.
                                string type = "integer";
                                if (tmpNameTypeList.Length > 1)
                                    type = tmpNameTypeList[1];
                                allValid =
                                    allValid && IsValidDelphiIdentifier(name.Trim())
                                    && IsValidLanguageIndependentIdentifier(type.Trim());

                                // Delphi pairs are joined by "; ", where C# uses ", ".
                                first = false;
                                sb.Append(tempcat);
                                if(gen != null)
                                {
                                    name = gen.CreateEscapedIdentifier(name);
                                }
                                sb.Append(name);
                                sb.Append(": ");
                                sb.Append(type);
                            }
                        }
                        break;
                }
            sb.Append(")");
            // Any invalid name or type discards the whole edit, leaving the SCI parameter list and
            // generated code unchanged.
            if (allValid)
            {
                ((SciFunction)GetSciElement()).ParameterList.Text = sb.ToString();
                MaintainAutoCode();
            }
        }
    }
        /// <summary>
        /// Reads and writes the return type as plain text on the underlying SCI method.
        /// </summary>
        public string ReturnType
        {
            get
            {
                return ((SciObject)((SciMethod)GetSciElement()).ReturnType).Text;
            }

            set
            {
                ((SciMethod)GetSciElement()).ReturnType.SetText(value);
            }
        }
    }
}
