/***********************************************************
 * File        : iparam.cs
 * Project     : dbx.net
 * Auto Created
 *
 * PARAM
 *
 * Data Provider containing IB Param information.
***********************************************************/

using Elrevia.Data.Common ;

namespace Elrevia.Data.Interbase 
{
/*
 * Parameter
 */
  internal class Param
  {
    /// <summary>
    /// Parameter descriptor. pData is unmanaged memory owned by this entry until SetParameter frees
    /// it when the list is restarted.
    /// </summary>
    public short                uParamNumber ;
    public string          szName ;
    /// <summary>
    /// Only Input and Output are ever stored here, because SetParameter throws for any other
    /// direction.
    /// </summary>
    public RenverelParamType   eParamType ;
    public short                uLogType ;
    public short                uPhyType ;
    public short             uSubType ;
    public int          lMaxPrecision;
    public int          lMaxScale;
    public System.IntPtr pData ;
    public uint           ulLength ;
    /// <summary>
    /// Null indicator: -1 marks a null input. Its address is pinned and passed to the native call.
    /// </summary>
    public short                 iInd ;
    /// <summary>
    /// An output's null indicator, in unmanaged memory: the native side writes it when the
    /// procedure runs, after SetParameter has returned.
    /// </summary>
    public System.IntPtr pInd ;
    public short                 bBound;

    //Constructor
    internal Param()
    {
      uParamNumber	= 0;
      szName = "";
      eParamType    = 0;
      uLogType      = 0;
      uPhyType      = 0;
      uSubType      = 0;
      lMaxPrecision = 0;
      lMaxScale     = 0;
      pData         = System.IntPtr.Zero;
      ulLength      = 0;
      iInd          = 0;
      bBound        = 0;
    }
  }
}
