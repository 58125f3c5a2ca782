/*
 * Diagram action that jumps from a selected diagram element to its declaration in the code editor.
 * DoApply turns a diagram reference into its model entity and maps that to an Eco code element
 * through EcoUtil. From the element's SCI data it takes the containing file and the start offset.
 * It then opens that file through the IDE module services, shows it, and moves the editor to the
 * offset when the module offers the .NET module service. Whether the action is offered is decided
 * by DoIsApplicable, which DoCanApply forwards to.
 */
using Elrevia.SCI;
using Elrevia.Studio.ToolsAPI;

using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModuleManager;

using System;
using System.Reflection;
using System.Windows.Forms;

namespace Elrevia.Together.EcoDiagram.Actions
{
/// <summary>
/// Opens the source file of the selected element and shows its position in the code editor.
/// </summary>
internal class OpenSourceAction: BaseDiagramAction
{
    /// <summary>
    /// Constructor
    /// </summary>
    public OpenSourceAction(ActionInitializer objInitializer, Assembly objAssembly, String sMenuGroupName, String sToolbarGroupName)
     : base(objInitializer, objAssembly, sMenuGroupName, sToolbarGroupName)
    {}

    protected override bool DoCanApply(IActionContext objContext)
    {
        return DoIsApplicable(objContext);
    }

    protected override bool DoApply(IActionContext objContext)
    {
        // Applicability is checked again here, so a direct call with an unsuitable context does
        // nothing.
        if (base.CanApply(objContext))
        {
            Element objElement = objContext.Subject;
            if (objElement != null)
            {
                // Diagram selections are usually references, but the code lookup needs the
                // underlying model entity.
                if (objElement is Reference)
                {
                    objElement = ((Reference)(objElement)).getEntity();
                }
                Elrevia.Together.EcoSourceModel.EcoElement objTypedElement = EcoUtil.FindCodeElement(objElement);
                if (objTypedElement != null)
                {
                    SciElement sciElement = objTypedElement.GetSciElement();
                    if (sciElement != null)
                    {
                        SciFile file = sciElement.ContainingFile;
                        // A file with an empty qualified name cannot be opened by name, so
                        // navigation stops here.
                        if ((file != null) && (file.QualifiedName != ""))
                        {
                            int loc = sciElement.Positions.StartOffset;
                            IOTAModuleServices svc = ElreviaIDE.GetService(typeof(IOTAModuleServices)) as IOTAModuleServices;
                            IOTAModule module = svc.OpenModule(file.QualifiedName);
                            if (module != null)
                            {
                                module.ShowFileName(file.QualifiedName);
                                // Moving to the offset needs the .NET-specific module service;
                                // without it the file is only shown.
                                IOTADotNetModule dotNetModule = module.GetService(typeof(IOTADotNetModule)) as IOTADotNetModule;
                                if (dotNetModule != null)
                                {
                                    dotNetModule.ShowCodeOffset(loc);
                                }
                            }
                        }
                    }
                }
            }
        }
        // Every path returns false, whether or not the editor was opened.
        return false;
    }
}
}
