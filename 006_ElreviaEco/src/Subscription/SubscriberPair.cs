/*
 * Holds two subscribers together, one for value changes and one for resubscription requests, each
 * fixed by the constructor and read through getters.
 */
namespace Elrevia.Eco.Subscription
{
  public class SubscriberPair
  {
    private ISubscriber valueChangeSubscriber;
    private ISubscriber resubscribeSubscriber;

    public ISubscriber ValueChangeSubscriber { get {return valueChangeSubscriber;}  }
    
    public ISubscriber ResubscribeSubscriber { get { return resubscribeSubscriber;}  }
    public SubscriberPair(ISubscriber valueChangeSubscriber, ISubscriber resubscribeSubscriber)
    {
      this.valueChangeSubscriber = valueChangeSubscriber;
      this.resubscribeSubscriber = resubscribeSubscriber;
    }
  }
}
