/*
 * Holds the resource keys for two design-time messages and sets up this unit's load order. The two
 * constants are lookup keys of the form namespace:name, not the text that is displayed, so code
 * that shows them must resolve them through the resource mechanism. The static constructor forces
 * the listed units' class constructors to run in a fixed order, then calls the Initialization
 * hook, which does nothing.
 */
namespace Elrevia.Vcl.Design.DsnDb
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.Design.DesignIntf;
    using Elrevia.Vcl.Design.DesignMenus;
    using Elrevia.Vcl.Design.DSDefine;
    using Elrevia.Vcl.Design.DSDesign;
    using Elrevia.Vcl.Design.TreeIntf;
    using Elrevia.Vcl.Dialogs;
    using Elrevia.Vcl.Graphics;
    using Elrevia.Vcl.Messages;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.TypInfo;
    using Elrevia.Vcl.Windows;
    using Elrevia.Vcl.Db;
    
    
    public class Unit
    {
        
        /// <summary>
        /// The attribute marks the constant as a resource key. Its value names the entry to look
        /// up, and renaming the constant leaves the key string as written.
        /// </summary>
        [Elrevia.Delphi.System.TResourceKeyStringAttribute()]
        public const string SNoMasterFields = "Elrevia.Vcl.Design.DsnDb:SNoMasterFields";
        
        [Elrevia.Delphi.System.TResourceKeyStringAttribute()]
        public const string SParamsFields = "Elrevia.Vcl.Design.DsnDb:SParamsFields";
        
        /// <summary>
        /// Runs each dependency's class constructor before this unit finishes its own static setup,
        /// so units listed earlier are ready before later ones. New dependencies belong before the
        /// Initialization call.
        /// </summary>
        static Unit()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dialogs.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DesignIntf.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DesignMenus.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DSDesign.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DSDefine.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.TreeIntf.Unit).TypeHandle);
            Elrevia.Vcl.Design.DsnDb.Unit.Initialization();
        }

        /// <summary>
        /// Empty hook, called once from the static constructor after all dependencies are set up;
        /// anything placed here runs at that point.
        /// </summary>
        public static void Initialization()
        {
        }
    }
}
