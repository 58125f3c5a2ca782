namespace Elrevia.Vcl.DBXpress
{
    /// <summary>
    /// Ten object kinds numbered 0 to 9 over uint, from eObjTypeDatabase to eObjTypePackage.
    /// </summary>
    public enum TSQLObjectType : uint
    {
        eObjTypeDatabase = 0,
        eObjTypeDataType = 1,
        eObjTypeTable = 2,
        eObjTypeView = 3,
        eObjTypeSynonym = 4,
        eObjTypeProcedure = 5,
        eObjTypeUser = 6,
        eObjTypeRole = 7,
        eObjTypeUDT = 8,
        eObjTypePackage = 9
    }
}
