using System;
using Elrevia.Eco.Subscription;

namespace Elrevia.Eco.Support.Deriver
{
  /// <summary>
  /// This class provides the behavior of a Deriver, but derived abstract class
  /// will implement the actual functionality of a particular Deriver - i.e.,
  /// it will implement DoDeriveAndSubscribe.
  /// </summary>
  public abstract class AbstractDeriver
  {
    #region State
    // Deriver behavior implementation
    //  Abstract DoDeriveAndSubscribe is implemented by derived to do actual work
    //                                 AND to call AddSubscription if subscribe==true
    //
    // STATES AND TRANSITIONS FOR DERIVER
    /* 
     * (a)  External activity that changes a derived value   Current            -> ValueOutOfDate
     * (b)  Explicit MarkSubscriptionOutOfDate()             any                -> SubscriptionOutOfDate
     * (c)  Receive on the resubscribe subscriber            Current/ValueOOD   -> SubscriptionOutOfDate
     *                                                                             (cancels subscriptions)
     * (d)  EnsureCurrent()                                  SubscriptionOOD    -> DerivingAndSubscribing -> Current
     *                                                       ValueOOD           -> Deriving -> Current
    */
    private enum State
    {
      Current,
      ValueOutOfDate,
      SubscriptionOutOfDate,
      Deriving,
      DerivingAndSubscribing
    }
    #endregion

    /// <summary>
    /// A new deriver starts with no subscriptions, so the first EnsureCurrent derives and
    /// subscribes.
    /// </summary>
    private State state = State.SubscriptionOutOfDate;
    /// <summary>
    /// One adapter pair serves all subscriptions of a derivation. Replacing it after a cancel cuts
    /// off every subscription made earlier.
    /// </summary>
    private ResubscribeAdapterClass myResubscribeAdapter = null;

    protected AbstractDeriver()
    {
    }

    // Adapter class to handle subscriptions to value changes.
    private class ReevaluateAdapterClass : SubscriberAdapterBase
    {
      public ReevaluateAdapterClass(object subscriber) : base(subscriber) 
      {
      }
      /// <summary>
      /// Runs only while the deriver is alive, because the base Receive checks IsAlive first.
      /// </summary>
      protected override void DoReceive(object sender, System.EventArgs e)
      {
        ((AbstractDeriver)(ActualSubscriber)).OnAValueChanged();
      }
    }

    // Adapter class to handle subscriptions to resubsciption requests.
    private class ResubscribeAdapterClass : ISubscriber
    {
      /// <summary>
      /// Both roles share the one weak reference held by this adapter, so Deactivate silences value
      /// and resubscribe notifications together.
      /// </summary>
      private ReevaluateAdapterClass adapter;

      public ResubscribeAdapterClass(object subscriber)
      {
        adapter = new ReevaluateAdapterClass(subscriber);
      }
      public bool Receive(object sender, System.EventArgs e)
      {
        bool result = IsAlive();
        // ActualSubscriber may still become null after IsAlive has returned true.
        if (result)
          ((AbstractDeriver)(this.adapter.ActualSubscriber)).OnOutOfDate();
        return result;
      }

      public void Deactivate()
      {
        adapter.Deactivate();
      }

      public bool IsAlive()
      {
        return adapter.IsAlive();
      }

      public ISubscriber ResubscribeSubscriber
      {
        get { return this; }
      }

      public ISubscriber ReevaluateSubscriber
      {
        get { return adapter; }
      }
    }

    // See state diagram.
    // (a)
    private void OnAValueChanged()
    {
      if (CurrentState == State.Current)
        CurrentState = State.ValueOutOfDate;
    }

    // See state diagram.
    // (c)
    private void OnOutOfDate()
    {
      switch (CurrentState)
      {
        case State.Current:
        case State.ValueOutOfDate:
          // A resubscribe request that arrives during a derivation is ignored.
          CurrentState = State.SubscriptionOutOfDate;
          break;
      }
    }

    // Standard state check
    private bool IsOutOfDate(State f)
    {
      return f == State.ValueOutOfDate || f == State.SubscriptionOutOfDate;
    }


    // Standard implementation of state management
    private State CurrentState
    {
      get { return state; }
      set
      {
        // Setting the state it already has does nothing, so there is no repeated cancel, notify or
        // derive.
        if (value != CurrentState)
        {
          State oldState = state;
          state = value;

          // Prepare to resubscribe or eventually finally cancel subscription.
          if (CurrentState == State.SubscriptionOutOfDate)
            CancelAllSubscriptions();

          // OK, it was in place -> notify the outside world now (one level deep of recursion!)
          if (!IsOutOfDate(oldState) && IsOutOfDate(value))
            DoNotifyOutOfDate();

          // The derivation runs inside this setter, so entering Deriving or DerivingAndSubscribing
          // computes the value before the assignment returns.
          switch (CurrentState)
          {
            case State.DerivingAndSubscribing:
              DoDeriveAndSubscribe(true);
              break;
            case State.Deriving:
              DoDeriveAndSubscribe(false);
              break;
          }
        }

      }
    }

    /// <summary>
    /// Hook for derived classes, called at most once per change from up to date to out of date.
    /// </summary>
    protected virtual void DoNotifyOutOfDate()
    {
    }

    /// <summary>
    /// Internal method for cancelling all subscriptions
    /// Called whenever the state changes to SubscriptionOutOfDate.
    /// </summary>
    protected void CancelAllSubscriptions()
    {
      if (myResubscribeAdapter != null)
      {
        myResubscribeAdapter.Deactivate();
        myResubscribeAdapter = null;
      }
    }

    /// <summary>
    /// A new adapter is created only after a cancel. Until then, every subscription made during a
    /// derivation uses the same pair.
    /// </summary>
    private ResubscribeAdapterClass GetResubscriberAdapter()
    {
      if (myResubscribeAdapter == null)
        myResubscribeAdapter = new ResubscribeAdapterClass(this);
      return myResubscribeAdapter;
    }

    /// <summary>
    /// To be used by derived class to send as subscriber
    /// with AddSubscription.  The same adapter is returned until
    /// the subscriptions are cancelled.
    /// </summary>
    protected ISubscriber ReevaluateSubscriber
    {
      get
      {
        return GetResubscriberAdapter().ReevaluateSubscriber;
      }
    }

    /// <summary>
    /// To be used by derived class to send as subscriber
    /// with AddSubscription.  The same adapter is returned until
    /// the subscriptions are cancelled.
    /// </summary>
    protected ISubscriber ResubscribeSubscriber
    {
      get
      {
        return GetResubscriberAdapter().ResubscribeSubscriber;
      }
    }
    #region Methods

    /// <summary>
    /// Wrapper method for setting CurrentState property of the object.
    /// </summary>
    public void MarkSubscriptionOutOfDate()
    {
      CurrentState = State.SubscriptionOutOfDate;
    }

    /// <summary>
    /// Wrapper method for setting CurrentState property of the object.
    /// </summary>
    public void MarkOutOfDate()
    {
      // To be called by subscriber adapters.
      if (CurrentState == State.Current)
        CurrentState = State.ValueOutOfDate;
    }

    public void EnsureCurrent()
    {
      // Check state
      if (IsOutOfDate(CurrentState))
        Derive();
    }

    #endregion

    private void Derive()
    {
      // If a notification during the derivation changes the state so that it is no longer
      // deriving, the derivation is repeated. This continues until a pass ends still in a deriving
      // state.
      do
      {
        // Switch state
        if (CurrentState == State.SubscriptionOutOfDate)
          // Step to DeriveAndSubscribe
          CurrentState = State.DerivingAndSubscribing;
        else
          // Step to Deriving
          CurrentState = State.Deriving;

        // (Re-)calculate the value if necessary
        if (!IsDeriving)
          CancelAllSubscriptions();
      } while (!IsDeriving);
      // Moving from a deriving state to Current neither cancels subscriptions nor notifies.
      CurrentState = State.Current;
    }

    /// <summary>
    /// Implemented by the actual Deriver
    /// </summary>
    /// <param name="subscribe">Boolean subscribe. If true subscribe the Deriver. Should only be true if IsDeriving is true</param>
    protected abstract void DoDeriveAndSubscribe(bool subscribe);

    /// <summary>
    /// True while the deriver is deriving (with or without subscribing).
    /// </summary>
    public bool IsDeriving
    {
      get
      {
        return CurrentState == State.Deriving ||
          CurrentState == State.DerivingAndSubscribing;
      }
    }
  }
}
