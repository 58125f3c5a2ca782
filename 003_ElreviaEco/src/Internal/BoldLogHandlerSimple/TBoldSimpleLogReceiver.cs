/*
 * Collects log output as plain strings in memory and implements ILogReceiver, leaving every
 * operation other than line collection as an empty method. Log, set_LogHeader and StartLog all
 * append to one StringCollection. GetLogLines creates that collection on first use and the
 * LogLines property returns it, so entries stay in call order until Clear empties them. The
 * remaining members pass object and class-level operations to TObjectHelper, and the static ones
 * take a yq class reference where a class rather than an instance is needed.
 */
namespace Elrevia.Eco.Internal.BoldLogHandlerSimple
{
  using System.Collections.Specialized;
  using Elrevia.Eco.Logging;
  
  public partial class TBoldSimpleLogReceiver : ILogReceiver
  {
    /// <summary>
    /// Creates bag on first access, so LogLines is never null and every caller receives the same
    /// collection instance.
    /// </summary>
    internal StringCollection GetLogLines()
    {
      if ((object)bag == (object)null)
        bag = new StringCollection();
      return bag;
    }
    
    /// <summary>
    /// Progress values are ignored: set_Progress and set_ProgressMax accept any Int32 without
    /// storing it.
    /// </summary>
    protected internal void set_Progress
    (
      global::System.Int32 Value
    )
    {
    }
    
    /// <summary>
    /// Routes the interface call to the protected internal ProcessInterruption below, which does
    /// nothing.
    /// </summary>
    void ILogReceiver.ProcessInterruption()
    {
      ProcessInterruption();
    }
    
    protected internal void set_LogHeader
    (
      string Value
    )
    {
      // The header is stored as an ordinary line with default(LogType), so it cannot be told apart
      // from a Log entry afterwards.
      Log(Value, default(LogType));
    }
    
    protected internal void set_ProgressMax
    (
      global::System.Int32 Value
    )
    {
    }
    
    protected internal void ProcessInterruption()
    {
    }
    
    public void Clear()
    {
      // Empties the existing collection instead of replacing it, so references obtained earlier
      // from LogLines also appear cleared. If nothing has been logged yet, this first creates the
      // empty collection.
      LogLines.Clear();
    }
    
    public void Hide()
    {
    }
    
    public void Log(global::System.String s, global::Elrevia.Eco.Logging.LogType LogType)
    {
      // LogType is not used: each message is added exactly as given, and a null s is stored as a
      // null entry.
      LogLines.Add(s);
    }
    
    public void ProgressStep()
    {
    }
    
    public void Show()
    {
    }
    
    public void Sync()
    {
    }
    
    public void StartLog(global::System.String SessionName)
    {
      // Adds exactly one line, built from the format string found under the sLogStarting key of
      // BoldCommonConst with the timestamp and SessionName as its two arguments. EndLog adds no
      // closing line.
      global::System.Collections.Specialized.StringCollection lines = LogLines;
      string timeStamp = global::Elrevia.Eco.Internal.BoldUtils.Unit.LongLoggableTimeStamp();
      global::System.String message = global::Elrevia.Vcl.SysUtils.Unit.Format(global::Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(global::Elrevia.Eco.Internal.BoldCommonConst.Unit), "Elrevia.Eco.Internal.BoldCommonConst:sLogStarting"), new object[] {timeStamp, SessionName});
      lines.Add(message);
    }
    
    public void EndLog()
    {
    }
    
    /// <summary>
    /// Browsable(false) hides the property from property designers; reading it creates the
    /// collection if it does not exist yet.
    /// </summary>
    [global::System.ComponentModel.Browsable(false)]
    public StringCollection LogLines
    {
      get { return GetLogLines(); }
    }
    
    public void Free()
    {
      global::Elrevia.Delphi.System.TObjectHelper.Free(this);
    }
    
    [return: global::Elrevia.Delphi.System.TAliasTypeAttribute(typeof(global::Elrevia.Delphi.System.TClass))]
    public __na21253d601aa31a4612b438b ClassType()
    {
      return global::Elrevia.Delphi.System.TObjectHelper.ClassType(this);
    }
    
    /// <summary>
    /// This and the following static helpers take the class reference Self instead of an instance
    /// and forward it unchanged to the TObjectHelper method of the same name.
    /// </summary>
    public static global::System.String ClassName
    (
      TBoldSimpleLogReceiver.yq Self
    )
    {
      return global::Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
    }
    
    public static global::System.Boolean ClassNameIs
    (
      TBoldSimpleLogReceiver.yq Self,
      [global::System.Runtime.InteropServices.In]  global::System.String Name
    )
    {
      return global::Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
    }
    
    [return: global::Elrevia.Delphi.System.TAliasTypeAttribute(typeof(global::Elrevia.Delphi.System.TClass))]
    public static __na21253d601aa31a4612b438b ClassParent
    (
      TBoldSimpleLogReceiver.yq Self
    )
    {
      return global::Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
    }
    
    public static global::System.Type ClassInfo
    (
      TBoldSimpleLogReceiver.yq Self
    )
    {
      return global::Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
    }
    
    public static global::System.Boolean InheritsFrom
    (
      TBoldSimpleLogReceiver.yq Self,
      __na21253d601aa31a4612b438b 
      AClass
    )
    {
      return global::Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
    }
    
    public static global::System.Reflection.MemberInfo MethodAddress
    (
      TBoldSimpleLogReceiver.yq Self,
      [global::System.Runtime.InteropServices.In]  global::System.String AName
    )
    {
      return global::Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
    }
    
    public static global::System.String MethodName
    (
      TBoldSimpleLogReceiver.yq Self,
      global::System.Reflection.MemberInfo ACode
    )
    {
      return global::Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
    }
    
    public global::System.Object FieldAddress
    (
      [global::System.Runtime.InteropServices.In]  global::System.String AName
    )
    {
      return global::Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
    }
    
    public void Dispatch
    (
      ref global::System.Object Message
    )
    {
      global::Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
    }
    
    static TBoldSimpleLogReceiver()
    {
      // Forces the static initializer of the BoldLogHandlerSimple Unit type the first time the
      // receiver type is initialized.
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Eco.Internal.BoldLogHandlerSimple.Unit).TypeHandle);
    }
    
    public TBoldSimpleLogReceiver() 
    {
    }
    
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class yq : __na21253d601aa31a4612b438b
    {
      public yq()
      {
        FInstanceTypeHandle = typeof(TBoldSimpleLogReceiver).TypeHandle;
      }
      
      static yq()
      {
        // On first run the order is: cax is assigned, then the receiver's static initializer is
        // forced, and that initializer in turn forces Unit's.
        cax = new TBoldSimpleLogReceiver.yq();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldSimpleLogReceiver).TypeHandle);
      }
      
      /// <summary>
      /// Each call returns a separate receiver built with the public parameterless constructor, so
      /// no log lines are shared between instances.
      /// </summary>
      public virtual object __n44d8890f883820620ec58307()
      {
        return new TBoldSimpleLogReceiver();
      }
    }
  }
}
