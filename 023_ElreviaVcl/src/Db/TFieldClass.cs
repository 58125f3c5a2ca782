/*
 * An alias marker whose GetOriginalType always returns the TField.FieldClass type.
 */
using System;
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Db {
  public class TFieldClass : TAliasTypeBase {
    public TFieldClass() { }

    public System.Type GetOriginalType() {
        return typeof (TField.FieldClass);
    }
  }
}
