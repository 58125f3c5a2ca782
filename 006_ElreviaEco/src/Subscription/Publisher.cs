//
// This file implements the Publisher class.  It depends on
// SubscriptionResources.cs for its messages.
//
using System;

namespace Elrevia.Eco.Subscription
{
  /// <summary>
  /// The general publisher of events - callers use AddSubscription() and Send() to
  /// pass events to or from publisher and subscribers.
  /// </summary>
  public class Publisher
  {
    /// <summary>
    /// Starts with room for 4 and doubles when full; slots from count onward are unused.
    /// </summary>
    private ISubscriber[] notificationRecipient = new ISubscriber[4];
    private int count = 0;
    private bool needCollection = false;

    public Publisher()
    {
    }
    
    /// <summary>
    /// Add an additional subscriber.
    /// </summary>
    public void AddSubscription(ISubscriber subscriber)
    {
      if (subscriber == null)
        throw new Exception(SubscriptionResources.GetString("sSubscriberIsNull"));
      // Dead subscribers are removed before growing, so the array only doubles when every entry is
      // still alive.
      if (notificationRecipient.Length == count)
        CollectSubscribers();
      if (notificationRecipient.Length == count)
      {
        // For example, 4 live subscribers grow the array to 8, and 8 grow it to 16.
        ISubscriber[] enew = new ISubscriber[count * 2];
        Array.Copy(notificationRecipient, enew, count);
        notificationRecipient = enew;
      }
      notificationRecipient[count] = subscriber;
      ++count;
    }

    /// <summary>
    /// Remove dead subscribers from internal list.
    /// </summary>
    public void CollectSubscribers()
    {
      int stuffCollected = 0;
      int max = count;
      // Live entries are shifted down over dead ones in a single pass, keeping the order of
      // subscription. For example, with entries A, dead, B, B moves into slot 1.
      for (int i = 0; i < max; i++)
      {
        if (notificationRecipient[i] == null)
          throw new Exception(SubscriptionResources.GetString("sListIsNull"));
        else if (! notificationRecipient[i].IsAlive())
        {
          ++stuffCollected;
        }
        else if (stuffCollected > 0)
        {
          notificationRecipient[i - stuffCollected] = notificationRecipient[i];
          // Clears the old slot so the moved subscriber is not referenced twice.
          notificationRecipient[i] = null;
        }
      }
      count -= stuffCollected;
    }

    /// <summary>
    /// Send a notification to all subscribers.
    /// </summary>
    public bool Send(object sender, EventArgs e)
    {
      // Iterates over a copy, so a subscriber that adds a subscription during Receive does not
      // shift the entries being sent to. New entries are not notified in this round.
      ISubscriber[] shallowCopy = new ISubscriber[notificationRecipient.Length];
      Array.Copy(notificationRecipient, shallowCopy, notificationRecipient.Length);
      // Only the count from the start of the send is notified.
      int max = count;
      for (int i = 0; i < max; i++)
      {
        if (! shallowCopy[i].Receive(sender, e))
          needCollection = true;
      }
      // needCollection is never reset, so every later Send also runs a collection.
      if (needCollection)
        CollectSubscribers();
      // Returns false once no live subscriber remains, which lets QualifiedPublisher drop this
      // qualifier.
      return count > 0;
    }

    /// <summary>
    /// Test if any Subscribers are defined.
    /// </summary>
    /// <returns>True if there are registered subscribers.</returns>
    public bool HasSubscribers()
    {
      return count > 0;
    }
  }
}
