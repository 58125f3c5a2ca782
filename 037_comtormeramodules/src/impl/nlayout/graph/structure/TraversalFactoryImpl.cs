/*
 * Hands out a new Traverse on each request, plus one TraversalCenterImpl that is created on the
 * first getTraversalCenter call and returned by every later call to the same factory.
 */
using System;
using com.ms.vjsharp.util;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;
using com.ms.vjsharp;
using com.tormera.modules.nlayout.graph.structure;

namespace com.tormera.modules.impl.nlayout.graph.structure{

public class TraversalFactoryImpl : com.tormera.modules.nlayout.graph.structure.TraversalFactory
{

  /// <summary>
  /// Null until first requested; getTraversalCenter fills it.
  /// </summary>
  private com.tormera.modules.nlayout.graph.structure.TraversalCenter m_traversalCenter;

	public TraversalFactoryImpl()
	{
		m_traversalCenter = null;
	}

	/// <summary>
	/// Each call returns a new, empty Traverse that is not tied to the center.
	/// </summary>
	public virtual Traverse createTraverse()
	{
		return new TraverseImpl();
	}

	public virtual TraversalCenter getTraversalCenter()
	{
		if (m_traversalCenter == null)
			m_traversalCenter = new TraversalCenterImpl();
		return m_traversalCenter;
	}
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone(){
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override System.String ToString(){
			return ObjectImpl.jloToString(this);
		}
}

}
