namespace com.tormera.modules.impl.nlayout.alg.legacy{
/// <summary> The simplest heap construct.
	/// </summary>
public sealed class MyInteger
{
	/// <summary>
	/// Mutable int box, so a value can be changed through a shared reference.
	/// </summary>
	public int value;
	
	public MyInteger(int value)
	{
		this.value = value;
	}
}
} // end of namespace com.tormera.modules.impl.nlayout.alg.legacy
