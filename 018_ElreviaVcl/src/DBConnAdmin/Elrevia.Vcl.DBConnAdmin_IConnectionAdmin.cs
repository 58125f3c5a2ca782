/*
 * Declares eleven operations that read and change driver and connection settings by name. Lists of
 * names, parameters and values pass through TStrings arguments.
 */
namespace Elrevia.Vcl.DBConnAdmin
{
    using Elrevia.Vcl.Classes;
    using System.Runtime.InteropServices;

    public interface IConnectionAdmin
    {
        int GetDriverNames(TStrings List);
        int GetDriverParams([In] string DriverName, TStrings Params);
        /// <summary>
        /// Both ref parameters let one call return two strings. C# requires each argument to be
        /// assigned before the call.
        /// </summary>
        void GetDriverLibNames([In] string DriverName, ref string LibraryName, ref string VendorLibrary);
        int GetConnectionNames(TStrings List, string DriverName);
        int GetConnectionParams([In] string ConnectionName, TStrings Params);
        void GetConnectionParamValues([In] string ParamName, TStrings Values);
        void AddConnection([In] string ConnectionName, [In] string DriverName);
        void DeleteConnection([In] string ConnectionName);
        void ModifyConnection([In] string ConnectionName, TStrings Params);
        void RenameConnection([In] string OldName, [In] string NewName);
        void ModifyDriverParams([In] string DriverName, TStrings Params);
    }
}
