/*
 * Declares an internal class with no members, so it holds no state and offers nothing to call.
 */
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Elrevia.Studio.ToolsAPI;
using Elrevia.Data.Common;
using Elrevia.Eco.Data;
using Elrevia.Eco.Data.Uml;
using Elrevia.Eco;
using Elrevia.Eco.Setup;
using Elrevia.Eco.Handles;
using Elrevia.Eco.Handles.Design;
using Elrevia.Eco.Services;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.ObjectSpace;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.UmlCodeAttributes;


namespace Elrevia.Eco.Handles.Design {
    /// <summary>
    /// Being sealed and internal, it cannot be derived from or reached outside its assembly, and
    /// the compiler supplies its default constructor.
    /// </summary>
    internal sealed class StringLiterals
    {
    }
}
