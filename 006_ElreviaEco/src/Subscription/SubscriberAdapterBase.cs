//
// This file defines the base class, SubscriberAdapterBase, from which
// you should inherit one subscriber adapter class per subscribed-to method.
// The reason is that .NET delegates are often not useable due to their
// requirement that the object hosting the method must stay alive.
//
using System;

namespace Elrevia.Eco.Subscription
{
  /*
   * Implements an adapter for programmers need to subscribe to a publisher.
   * The adapter only holds a weak reference to the hosting object, so the
   * publisher keeping the adapter alive does not prevent garbage-collection
   * of the subscribing object.  Inherit one class per method you want to subscribe
   * to.  
   *
   * In the subclass, override DoReceive.  Typically, you would code something
   * like:
   * ((ObjectType)ActualSubscriber).MethodName((SenderArgs)sender, e);
   * 
   * In the constructor of the object hosting the real code, instantiate the 
   * necessary adapters and call AddSubscription() for each of the publishers.
   * These adapters can now safely be passed to the publishers.
   * 
   * The Deactivate() method is often useful when the adapter hosting method
   * is about to be destroyed.  By doing this in e.g., the OnDeactiveComponent
   * method of a form, you can better relate the "liveness" of the hosting 
   * object and the publisher.
   * 
   */
  public abstract class SubscriberAdapterBase : ISubscriber
  {
    /// <summary>
    /// Only a weak reference is held, so a publisher holding this adapter does not keep the
    /// subscribing object alive.
    /// </summary>
    private WeakReference actualSubscriber;

    /// <summary>
    /// Called for every notification received while the hosted object is alive.
    /// Must be implemented in all subclasses.
    /// </summary>
    /// <param name="sender">Code to call object.method((SenderType)sender, args)</param>
    protected abstract void DoReceive(object sender, EventArgs e);

    /// <summary>
    /// Constructor in (incomplete) base class, keeps a weak reference to the subscriber.
    /// </summary>
    protected SubscriberAdapterBase(object subscriber)
    {
      actualSubscriber = new WeakReference(subscriber);
    }

    /// <summary>
    /// Receive from a ISubscribable object.
    /// Using the ISubscriber interface to provide direct to the derived added
    /// functional interface.
    /// </summary>
    /// <param name="sender">Cast to derived type if overriding DoReceive.</param>
    /// <param name="e">Cast to derived type if overriding DoReceive</param>
    bool ISubscriber.Receive(object sender, EventArgs e)
    {
      // A false return tells the publisher to drop this adapter at its next collection.
      bool actual = IsAlive();
      if (actual)
        DoReceive(sender, e);
      return actual;
    }

    /// <summary>
    /// The hosted object, cast to the right type before use.
    /// </summary>
    public object ActualSubscriber
    {
      get
      {
        // Checking IsAlive first also covers a deactivated adapter, where the reference itself is
        // null.
        if (IsAlive())
          return actualSubscriber.Target;
        else
          return null;
      }
    }

    /// <summary>
    /// When it is no longer necessary to receive any data from publishers, this method
    /// can be called to "deactivate" the adapter.  This can speed up the cleanup of the
    /// list of subscribers, and also makes it easier to explicitly mark an adapter as
    /// no longer in use, if it's no longer referred to by the hosting object.
    /// </summary>
    public void Deactivate()
    {
      // Dropping the reference makes IsAlive false at once, without waiting for garbage
      // collection.
      actualSubscriber = null;
    }

    /// <summary>
    /// True if external subscriber hasn't been garbage-collected.
    /// </summary>
    public bool IsAlive()
    {
      // Target can become null between this check and a later read, so callers must still handle a
      // null ActualSubscriber.
      return actualSubscriber != null && actualSubscriber.Target != null;
    }
  }
}
