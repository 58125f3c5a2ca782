//
// This file implements the qualified publisher. It depends on
// Publisher.cs for the actual publishing per qualifier.
//
using System;
using System.Collections;

namespace Elrevia.Eco.Subscription
{
  /// <summary>
  /// This class implements a qualified publisher which allows subscribers
  /// to subscribe to and pick events (notifications) depending on what
  /// event qualifier (some publisher-defined object) is used.
  /// </summary>
  public class QualifiedPublisher
  {
    /// <summary>
    /// Maps a qualifier to its Publisher. Keys use the qualifier's Equals and GetHashCode, and a
    /// null qualifier throws from Hashtable.
    /// </summary>
    private Hashtable qualifiedList = new Hashtable();
    public QualifiedPublisher()
    {
    }

    /// <summary>
    /// Locate publisher used for a certain qualifier.
    /// </summary>
    /// <param name="qualifier">Qualifying object like property name when
    /// properties are queried.</param>
    /// <returns>Publisher (existing or new) for the qualifier.</returns>
    private Publisher LocatePublisherForQualifier(object qualifier)
    {
      // A Publisher is created on first subscription and never during Send.
      Publisher publisher = (Publisher)(qualifiedList[qualifier]);
      if (publisher == null)
      {
        publisher = new Publisher();
        qualifiedList[qualifier] = publisher;
      }
      return publisher;
    }

    /// <summary>
    /// Test if there is a publisher for a certain qualifier.
    /// </summary>
    /// <param name="qualifier">Expected qualifier for publisher.</param>
    /// <returns>True if there was already a publisher for that qualifier.</returns>
    public bool HasPublisherForQualifier(object qualifier)
    {
      // Stays true after all subscribers have died, until a Send finds none alive and removes the
      // entry.
      return qualifiedList[qualifier] != null;
    }

    /// <summary>
    /// Add another subscriber for this qualifier.
    /// </summary>
    /// <param name="qualifier">Publisher-defined qualifier to associate subscriber with.</param>
    /// <param name="subscriber">The new subscriber for the qualifier. It will be called once for
    /// every call to this->Send with the same qualifier.</param>
    public void AddSubscription(object qualifier, ISubscriber subscriber)
    {
      LocatePublisherForQualifier(qualifier).AddSubscription(subscriber);
    }

    /// <summary>
    /// Send an event to all subscribers of a certain qualifier.
    /// </summary>
    /// <param name="sender">Should refer to the actual publisher instance.</param>
    /// <param name="qualifier">Event qualifier. 
    /// Same key as used with AddSubscription.</param>
    /// <param name="e">Additional argument.</param>
    /// <returns>True if there are still subscribers associated with the qualifier.</returns>
    public bool Send(object qualifier, object sender, EventArgs e)
    {
      bool result = false;
      // An unknown qualifier returns false without creating a publisher.
      Publisher publisher = (Publisher)(qualifiedList[qualifier]);
      if (publisher != null)
      {
        result = publisher.Send(sender, e);
        // A publisher with no live subscribers left is removed from the table, so the next
        // AddSubscription for this qualifier starts a fresh one.
        if (!result)
          qualifiedList.Remove(qualifier);
      }
      return result;
    }
  }
}
