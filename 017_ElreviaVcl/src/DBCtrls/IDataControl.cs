/*
 * Declares one method through which a control hands out its TDataLink.
 */
using Elrevia.Vcl.Db;

namespace Elrevia.Vcl.DBCtrls
{
  public interface IDataControl
  {
    TDataLink GetDataLink();
  }
}
