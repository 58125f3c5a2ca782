namespace Elrevia.Vcl.ADONETDb
{
  // The class references' own instances: each factory's static constructor sets its instance, and the
  // factories of the classes below read it as their parent.
  public partial class TADONETField { public partial class FieldFactory { public static FieldFactory ba; } }
  public partial class TCustomADONETConnector { public partial class CustomConnectorFactory { public static CustomConnectorFactory bb; } }
  public partial class TADONETConnector { public partial class AdoConnectorFactory { public static AdoConnectorFactory bl; } }
  public partial class TADONETBooleanField { public partial class BooleanFieldFactory { public static BooleanFieldFactory bc; } }
  public partial class TADONETDateTimeField { public partial class DateTimeFieldFactory { public static DateTimeFieldFactory bd; } }
  public partial class TADONETStringField { public partial class StringFieldFactory { public static StringFieldFactory be; } }
  public partial class TADONETNumericField { public partial class NumericFieldFactory { public static NumericFieldFactory bg; } }
  public partial class TADONETFloatField { public partial class FloatFieldFactory { public static FloatFieldFactory bf; } }
  public partial class TADONETIntegerField { public partial class IntegerFieldFactory { public static IntegerFieldFactory bh; } }
  public partial class TADONETBinaryField { public partial class BinaryFieldFactory { public static BinaryFieldFactory bi; } }
  public partial class TADONETGuidField { public partial class GuidFieldFactory { public static GuidFieldFactory bj; } }
  public partial class TADONETObjectField { public partial class ObjectFieldFactory { public static ObjectFieldFactory bk; } }
}
