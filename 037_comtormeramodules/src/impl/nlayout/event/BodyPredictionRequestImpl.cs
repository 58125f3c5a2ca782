/*
 * Holds a request describing an edge, an action point, the index of a moved element and whether
 * that element is a point or a segment. Values are set once by the constructor and read through
 * getters, with no setters. ToString prints every field and shows the flag as a word.
 */
using java.awt;
using java.lang;
using BodyPredictionRequest = com.tormera.modules.nlayout.@event.BodyPredictionRequest;
using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
using ObjectImpl = com.ms.vjsharp.lang.ObjectImpl;
using com.ms.vjsharp.cor;

namespace com.tormera.modules.impl.nlayout.@event
{
	
	public class BodyPredictionRequestImpl : System.Object, BodyPredictionRequest
	{
		/// <summary>
		/// Sentinel index for movedElementNo; the constructor does not reject it.
		/// </summary>
		public const int INVALID_ELEMENT_NO = - 1;
		/// <summary>
		/// Values for elementEssence, where true marks a point and false a segment; getText uses
		/// the same mapping.
		/// </summary>
		public const bool POINT = true;
		public const bool SEGMENT = false;
		private int movedElementNo;
		private bool elementEssence;
		private Point actionPoint;
		private GraphElementId edgeId;
		
		public BodyPredictionRequestImpl(GraphElementId edgeId, Point actionPoint, int movedElementNo, bool elementEssence):base()
		{
			// After the defaults are set, each argument is stored as given, with no null or range
			// checks.
			this.movedElementNo = INVALID_ELEMENT_NO;
			this.elementEssence = true;
			this.actionPoint = null;
			this.edgeId = null;
			this.edgeId = edgeId;
			this.actionPoint = actionPoint;
			this.movedElementNo = movedElementNo;
			this.elementEssence = elementEssence;
		}
		
		public virtual Point getActionPoint()
		{
			return actionPoint;
		}
		
		public virtual int getMovedElementNo()
		{
			return movedElementNo;
		}
		
		public virtual bool getElementEssence()
		{
			return elementEssence;
		}
		
		public virtual GraphElementId getEdgeId()
		{
			return edgeId;
		}
		
		public override System.String ToString()
		{
			return new StringBuffer().append("BodyPredictionRequest: " + "\nedgeId = ").append(edgeId).append("; " + "\nactionPoint = ").append(actionPoint).append("; " + "\nmovedElementNo = ").append(movedElementNo).append("; " + "\nelementEssence = ").append(getText(elementEssence)).append(".").ToString();
		}
		
		private static System.String getText(bool b)
		{
			bool testValue = true;
			if (b == testValue)
				return "point";
			return "segment";
		}
		
		/// <summary>
		/// Returns base.MemberwiseClone, a shallow copy, after passing this to ObjectImpl.clone.
		/// </summary>
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
