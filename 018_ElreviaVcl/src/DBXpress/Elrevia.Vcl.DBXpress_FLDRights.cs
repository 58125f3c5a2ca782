/*
 * Four field access states numbered 0 to 3, stored as uint.
 */
namespace Elrevia.Vcl.DBXpress
{
    public enum FLDRights : uint
    {
        fldrREADWRITE = 0,
        fldrREADONLY = 1,
        fldrNONE = 2,
        fldrUNKNOWN = 3
    }
}
