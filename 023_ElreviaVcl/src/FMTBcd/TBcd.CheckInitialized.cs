namespace Elrevia.Vcl.FMTBcd
{
    public partial struct TBcd
    {
        /// <summary>Gives a value made without the constructor its digit array.</summary>
        public void CheckInitialized()
        {
            if (Digits == null) Digits = new byte[32];
        }
    }
}
