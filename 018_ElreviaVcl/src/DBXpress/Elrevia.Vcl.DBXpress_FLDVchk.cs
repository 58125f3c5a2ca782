/*
 * No checks, has checks and unknown, numbered 0 to 2 over uint.
 */
namespace Elrevia.Vcl.DBXpress
{
    public enum FLDVchk : uint
    {
        fldvNOCHECKS = 0,
        fldvHASCHECKS = 1,
        fldvUNKNOWN = 2
    }
}
