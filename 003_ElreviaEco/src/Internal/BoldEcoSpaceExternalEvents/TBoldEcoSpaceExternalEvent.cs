/*
 * Converts between subscription kinds and the short text messages that carry them.
 * EncodeExternalEvent builds strings such as "C:Name", "E:id", "I:Member:id", "L:lock", "GotLocks"
 * and "E:id|D", and DecodeExternalEvent reverses that. Decoding first calls GetSubscriptionType,
 * which looks at the first character and, for 'E', at the suffix that GetEventSuffix returns from
 * after the '|'. It then fills only the values that kind carries, calling ParseObjectId to turn
 * the numeric id into a TBoldDefaultID. Unknown kinds and non-numeric ids raise EcoException with
 * a localized message.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldEcoSpaceExternalEvents
{
    public partial class TBoldEcoSpaceExternalEvent
    {
        /// <summary>
        /// Runs Unit's static constructor first, so its static state is ready before any member
        /// here is used.
        /// </summary>
        static TBoldEcoSpaceExternalEvent() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

        /// <summary>
        /// Fills ObjectID from an "E:" or "I:" message with a new id, whether the caller passes in
        /// an ObjectID or null.
        /// </summary>
        internal static void ParseObjectId(Elrevia.Eco.Internal.BoldEcoSpaceExternalEvents.TBoldEcoSpaceExternalEvent.aen Self, string Event, ref Elrevia.Eco.Internal.BoldDefaultId.TBoldDefaultID ObjectID)
        {
            string IdString = default;
            {
                int IdValue, SeparatorPos;
                // The kind is worked out again here from Event rather than passed in. For kinds
                // other than the three cases below, IdString is never assigned and reaches
                // StrToInt as null.
                TBoldEcoSpaceSubscriptionType SubscriptionType = GetSubscriptionType(Self, Event);
                switch (SubscriptionType)
                {
                    case TBoldEcoSpaceSubscriptionType.bsEmbeddedStateOfObjectChanged:
                    case TBoldEcoSpaceSubscriptionType.bsObjectDeleted:
                        // When a '|' is present, Event is shortened at that position before the id
                        // is read, so the "|D" of a deletion message such as "E:42|D" does not end
                        // up in IdString. Only the local parameter changes; the caller's string is
                        // untouched.
                        SeparatorPos = Elrevia.Delphi.System.Unit.Pos("|", Event);
                        if (SeparatorPos != 0) Elrevia.Delphi.System.Unit.__n69a0037439630d3c9fbaef53(ref Event, SeparatorPos, int.MaxValue);
                        // Starting at position 3 skips the two-character "E:" prefix, because Pos
                        // and these helpers count from 1.
                        IdString = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(Event, 3, int.MaxValue);
                        break;
                    case TBoldEcoSpaceSubscriptionType.bsNonEmbeddedStateOfObjectChanged:
                        // Pos(':') is evaluated again for the second call because the first call
                        // changes Event. Together the two calls step past the "I:" prefix and then
                        // the "Member:" part, so "I:Name:42" leaves "42".
                        Elrevia.Delphi.System.Unit.__n69a0037439630d3c9fbaef53(ref Event, 1, Elrevia.Delphi.System.Unit.Pos(":", Event));
                        Elrevia.Delphi.System.Unit.__n69a0037439630d3c9fbaef53(ref Event, 1, Elrevia.Delphi.System.Unit.Pos(":", Event));
                        IdString = Event;
                        break;
                }
                try
                {
                    // A non-numeric or empty id, such as the one in "E:abc", makes StrToInt throw
                    // and ends in the catch below.
                    IdValue = Elrevia.Vcl.SysUtils.Unit.StrToInt(IdString);
                    ObjectID = new Elrevia.Eco.Internal.BoldDefaultId.TBoldDefaultID(0, false, IdValue);
                }
                catch (Exception E)
                {
                    // Objects thrown that do not derive from Exception arrive wrapped in
                    // RuntimeWrappedException. They are unwrapped and stored in the Delphi System
                    // unit field before the new exception is raised.
                    object RaisedObject = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
                    Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = RaisedObject;
                    string Message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldCommonConst.Unit), "Elrevia.Eco.Internal.BoldCommonConst:sInvalidID");
                    object[] Args = new object[] { IdString };
                    // The caught exception is not attached as an inner exception; the message gets
                    // IdString as its only argument.
                    throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Message, Args, default(Elrevia.Eco.Internal.BoldDefs.afv));
                }
            }
        }

        internal static string GetEventSuffix(Elrevia.Eco.Internal.BoldEcoSpaceExternalEvents.TBoldEcoSpaceExternalEvent.aen Self, string Event)
        {
            // Pos counts from 1 and returns 0 when there is no '|'. So "E:42|D" gives position 5
            // and the suffix "D", while "E:42" gives "".
            int SeparatorPos = Elrevia.Delphi.System.Unit.Pos("|", Event);
            if (SeparatorPos != 0) return Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(Event, (SeparatorPos + 1), int.MaxValue); else return "";
        }

        internal static TBoldEcoSpaceSubscriptionType GetSubscriptionType(Elrevia.Eco.Internal.BoldEcoSpaceExternalEvents.TBoldEcoSpaceExternalEvent.aen Self, string Event)
        {
            char Kind = ' ';
            // An empty Event leaves Kind as a space, which sends it to the default branch. Since
            // it cannot start with "GotLocks", it ends in the sInvalidEvent exception.
            if ((Event?.Length ?? 0) > 0) Kind = Event[0];
            switch (Kind)
            {
                case 'C':
                    return TBoldEcoSpaceSubscriptionType.bsClassChanged;
                case 'E':
                    // Deletion and embedded change share the 'E' prefix and differ only in the
                    // suffix. A zero result for the suffix and "D" means deletion; any other
                    // result means a state change.
                    if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(GetEventSuffix(Self, Event), "D") == 0) return TBoldEcoSpaceSubscriptionType.bsObjectDeleted; else return TBoldEcoSpaceSubscriptionType.bsEmbeddedStateOfObjectChanged;
                case 'I':
                    return TBoldEcoSpaceSubscriptionType.bsNonEmbeddedStateOfObjectChanged;
                case 'L':
                    return TBoldEcoSpaceSubscriptionType.bsLockLost;
                default:
                    // Pos returning 1 means Event begins with "GotLocks", so longer strings with
                    // that prefix are accepted as well.
                    if (Elrevia.Delphi.System.Unit.Pos("GotLocks", Event) == 1) return TBoldEcoSpaceSubscriptionType.bsGotLocks; else
                    {
                        string Message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldCommonConst.Unit), "Elrevia.Eco.Internal.BoldCommonConst:sInvalidEvent");
                        object[] Args = new object[] { Event };
                        throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Message, Args, default(Elrevia.Eco.Internal.BoldDefs.afv));
                    }
            }
        }

        public static string EncodeExternalEvent(Elrevia.Eco.Internal.BoldEcoSpaceExternalEvents.TBoldEcoSpaceExternalEvent.aen Self, TBoldEcoSpaceSubscriptionType SubscriptionType, string ClassName, string MemberName, string LockName, Elrevia.Eco.Internal.BoldId.TBoldObjectId ObjectID)
        {
            // ObjectID is read only for the three object kinds, so for the others callers may pass
            // any value, including null. A kind not listed here encodes to an empty string.
            switch (SubscriptionType)
            {
                case TBoldEcoSpaceSubscriptionType.bsClassChanged:
                    return "C:" + ClassName;
                case TBoldEcoSpaceSubscriptionType.bsEmbeddedStateOfObjectChanged:
                    return "E:" + ObjectID.AsString;
                case TBoldEcoSpaceSubscriptionType.bsNonEmbeddedStateOfObjectChanged:
                    return "I:" + MemberName + ":" + ObjectID.AsString;
                case TBoldEcoSpaceSubscriptionType.bsLockLost:
                    return "L:" + LockName;
                case TBoldEcoSpaceSubscriptionType.bsGotLocks:
                    return "GotLocks";
                case TBoldEcoSpaceSubscriptionType.bsObjectDeleted:
                    // The id part of this message is read by ParseObjectId only after the text
                    // from the '|' onward has been set aside.
                    return "E:" + ObjectID.AsString + "|" + "D";
                default:
                    return "";
            }
        }

        public static TBoldEcoSpaceSubscriptionType DecodeExternalEvent(Elrevia.Eco.Internal.BoldEcoSpaceExternalEvents.TBoldEcoSpaceExternalEvent.aen Self, string Event, ref string Classname, ref string MemberName, ref string LockName, ref Elrevia.Eco.Internal.BoldDefaultId.TBoldDefaultID ObjectID)
        {
            // The ref arguments are written only for the kind that carries them, and the rest keep
            // whatever the caller passed in. A GotLocks event writes none of them.
            TBoldEcoSpaceSubscriptionType SubscriptionType = GetSubscriptionType(Self, Event);
            switch (SubscriptionType)
            {
                case TBoldEcoSpaceSubscriptionType.bsClassChanged:
                    Classname = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(Event, 3, int.MaxValue);
                    break;
                case TBoldEcoSpaceSubscriptionType.bsEmbeddedStateOfObjectChanged:
                case TBoldEcoSpaceSubscriptionType.bsObjectDeleted:
                    ParseObjectId(Self, Event, ref ObjectID);
                    break;
                case TBoldEcoSpaceSubscriptionType.bsNonEmbeddedStateOfObjectChanged:
                    // For "I:Name:42" the first Pos(':') is 2, so the start is 3. The text from
                    // there is "Name:42", whose colon is at 5, giving a count of 4 and MemberName
                    // "Name".
                    MemberName = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(Event, Elrevia.Delphi.System.Unit.Pos(":", Event) + 1, Elrevia.Delphi.System.Unit.Pos(":", Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(Event, Elrevia.Delphi.System.Unit.Pos(":", Event) + 1, int.MaxValue)) - 1);
                    // ParseObjectId parses the full Event again on its own, so the id "42" does
                    // not depend on the MemberName step above.
                    ParseObjectId(Self, Event, ref ObjectID);
                    break;
                case TBoldEcoSpaceSubscriptionType.bsLockLost:
                    LockName = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(Event, 3, int.MaxValue);
                    break;
            }
            return SubscriptionType;
        }

        public void Free() => TObjectHelper.Free(this);

        [return: TAliasTypeAttribute(typeof(TClass))]
        public __na21253d601aa31a4612b438b ClassType() => TObjectHelper.ClassType(this);

        public static string ClassName(aen Self) => TObjectHelper.ClassName(Self);

        public static bool ClassNameIs(aen Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);

        [return: TAliasTypeAttribute(typeof(TClass))]
        public static __na21253d601aa31a4612b438b ClassParent(aen Self) => TObjectHelper.ClassParent(Self);

        public static Type ClassInfo(aen Self) => TObjectHelper.ClassInfo(Self);

        public static bool InheritsFrom(aen Self, __na21253d601aa31a4612b438b AClass) => TObjectHelper.InheritsFrom(Self, AClass);

        public static MemberInfo MethodAddress(aen Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);

        public static string MethodName(aen Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);

        public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);

        public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);

    }
}
