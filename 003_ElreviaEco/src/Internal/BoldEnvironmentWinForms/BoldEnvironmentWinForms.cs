/*
 * Plugs a WinForms implementation into the Bold environment: InstallWinFormsEnvironment stores a
 * new configuration in the global BoldInternalWinFormsConfiguration. That configuration creates
 * its display queue on the first read of Queue, answers user prompts with message boxes and pumps
 * messages with Application.DoEvents. The queue does its work from Application.Idle while active,
 * calling DisplayOne or DisplayAll according to DisplayMode. The configuration deactivates the
 * queue when the application exits.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldQueue;
using System.Windows.Forms;
using Elrevia.Eco.Internal.BoldEnvironment;
using Elrevia.Eco.Internal.BoldEnvironmentConst;
using Elrevia.Eco.Internal.BoldDefs;


namespace Elrevia.Eco.Internal.BoldEnvironmentWinForms
{
    public partial class TBoldWinFormsEnvironmentInstaller
    {
        /// <summary>
        /// Self is not read; each call replaces the global configuration with a fresh instance.
        /// </summary>
        public static void InstallWinFormsEnvironment(TBoldWinFormsEnvironmentInstaller.jb Self)
        {
            Elrevia.Eco.Internal.BoldEnvironment.Unit.BoldInternalWinFormsConfiguration = new TBoldWinFormsEnvironmentConfiguration();
        }
        public void Free() { TObjectHelper.Free(this); }
        [return: TAliasType(typeof(TClass))]
        public __na21253d601aa31a4612b438b ClassType() { return TObjectHelper.ClassType(this); }
        public static string ClassName(jb Self) { return TObjectHelper.ClassName(Self); }
        public static bool ClassNameIs(jb Self, [In()] string  Name) { return TObjectHelper.ClassNameIs(Self, Name); }
        [return: TAliasType(typeof(TClass))]
        public static __na21253d601aa31a4612b438b ClassParent(jb Self) { return TObjectHelper.ClassParent(Self); }
        public static System.Type ClassInfo(jb Self) { return TObjectHelper.ClassInfo(Self); }
        public static bool InheritsFrom(jb Self, __na21253d601aa31a4612b438b AClass) { return TObjectHelper.InheritsFrom(Self, AClass); }
        public static System.Reflection.MemberInfo MethodAddress(jb Self, [In()] string  AName) { return TObjectHelper.MethodAddress(Self, AName); }
        public static string MethodName(jb Self, System.Reflection.MemberInfo ACode) { return TObjectHelper.MethodName(Self, ACode); }

        public Object FieldAddress([In()] string  AName) { return TObjectHelper.FieldAddress(this, AName); }
        public void Dispatch(ref Object Message) { TObjectHelper.Dispatch(this, ref Message); }
    }


    internal class TBoldWinFormsEnvironmentConfiguration : TBoldEnvironmentConfiguration
    {
        protected internal override TBoldQueue CreateQueue()
        {
            return new TBoldAppEventQueue();
        }

        /// <summary>
        /// Handler for Application.ApplicationExit, hooked in the Queue getter at the moment the
        /// queue is created.
        /// </summary>
        protected internal void ApplicationDestroyed(object Sender, EventArgs e)
        {
            // Unhooks itself first, so it fires once for each subscription the Queue getter made.
            Application.ApplicationExit -= new EventHandler(ApplicationDestroyed);
            // Deactivates only when a queue was created and not yet finalized, so exit never
            // brings a queue into existence.
            if (QueueAssigned() && ! QueueFinalized)
                GetRawQueue().DeActivateDisplayQueue();
        }

        public override TBoldQueue Queue
        {
            get
            {
                // A queue is created only while none is assigned and none was finalized. The exit
                // handler is hooked only together with that creation, so each created queue gets
                // exactly one exit subscription.
                if (!(QueueAssigned()) && ! QueueFinalized)
                {
                    SetQueue(CreateQueue());
                    Application.ApplicationExit += new EventHandler(ApplicationDestroyed);
                }

                return base.Queue;
            }
        }

        public override String Name
        {
            get
            {
                return "WinForms";
            }
        }

        public override bool AskUser([In()] string  Text)
        {
            // The caption is empty; any result other than Yes, including closing the box, counts
            // as false.
            return MessageBox.Show(Text, "", MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        public override void ProcessMessages()
        {
            Application.DoEvents();
        }

        public override void ShowMessage([In()] string  s)
        {
            MessageBox.Show(s);
        }

    }


    internal partial class TBoldAppEventQueue : TBoldQueue
    {
        /// <summary>
        /// Records whether ActivateDisplayQueue or DeActivateDisplayQueue ran last; the idle
        /// handler checks it before displaying anything.
        /// </summary>
        internal bool active;
        internal void ApplicationIdle(object sender, EventArgs args)
        {
            // Runs on every idle event while subscribed, before the active check and outside the
            // try. An exception from it is therefore not caught by the message box handler below.
            PerformPreDisplayQueue();
            try
            {
                if (active)
                {
                    // Calls DisplayOne or DisplayAll by mode. Any other mode raises EBoldInternal
                    // built from the sUnknownDisplayMode text and this class name, and the catch
                    // below reports it.
                    switch (DisplayMode)
                    {
                        case TBoldQueueDisplayMode.dmDisplayOne:
                            {
                                DisplayOne();
                                break;
                            }

                        case TBoldQueueDisplayMode.dmDisplayAll:
                            {
                                DisplayAll();
                                break;
                            }

                        default:
                            {
                                throw new EBoldInternal(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldEnvironmentConst.Unit), "Elrevia.Eco.Internal.BoldEnvironmentConst:sUnknownDisplayMode"), new Object[] {TBoldQueue.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as TBoldAppEventQueue.jd)}, 0);
                            }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is held in the shared variable only while the message box is open,
                // then cleared. The handler swallows the exception, so later idle events keep
                // being handled.
                Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = e;
                MessageBox.Show(e.Message);
                Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        public override void DeActivateDisplayQueue()
        {
            active = false;
            // Removes one matching handler, while each ActivateDisplayQueue call adds one, so
            // calls must be paired to leave no subscription behind.
            Application.Idle -= new EventHandler(ApplicationIdle);
        }

        public override void ActivateDisplayQueue()
        {
            active = true;
            Application.Idle += new EventHandler(ApplicationIdle);
        }

    }
}
