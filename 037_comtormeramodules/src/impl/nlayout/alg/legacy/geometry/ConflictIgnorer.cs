using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{
	/// <summary>Decides whether two overlapping elements are allowed to overlap.</summary>
	public interface ConflictIgnorer
	{
		bool ignoreConflict(Element e1, Element e2);
	}
}
