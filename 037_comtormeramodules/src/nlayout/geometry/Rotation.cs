/*
 * Holds a rotation as a sine and cosine pair rather than as an angle. Construction from an angle
 * and setRotation take radians through Math.Sin and Math.Cos. A pair counts as valid when cos² +
 * sin² lies within 0.00001 of 1.
 */
using System;
using java.awt;
namespace com.tormera.modules.nlayout.geometry
{
	/* WE USE sin AND cos TO DEFINE ROTATION CONTENT
	*/
	public class Rotation
	{
		public Rotation() : this(0)
		{
		}
		
		public Rotation(double angle)
		{
			Rotation rotation = this;
			sinValue = 0.0;
			cosValue = 1.0;
			rotation.applyAngle(angle);
		}
		
		/// <summary>
		/// An invalid pair such as (1, 1), where 1 + 1 - 1 exceeds the tolerance, falls back to the
		/// identity sin 0, cos 1; (0.6, 0.8) is kept.
		/// </summary>
		public Rotation(double cos, double sin)
		{
			sinValue = 0.0;
			cosValue = 1.0;
			if (rotationIsValid(cos, sin))
			{
				sinValue = sin;
				cosValue = cos;
			}
			else
			{
				sinValue = System.Math.Sin(0.0);
				cosValue = System.Math.Cos(0.0);
			}
		}
		
		private void  applyAngle(double angle)
		{
			sinValue = System.Math.Sin(angle);
			cosValue = System.Math.Cos(angle);
		}
		
		public virtual bool isValid()
		{
			return rotationIsValid(cosValue, sinValue);
		}
		
		public static bool rotationIsValid(double cos, double sin)
		{
			double delta = 0.00001;
			return (System.Math.Abs(cos * cos + sin * sin - 1) <= delta);
		}
		
		public virtual void  setCos(double cos)
		{
			cosValue = cos;
		}
		
		public virtual double getCos()
		{
			return cosValue;
		}
		
		public virtual void  setSin(double sin)
		{
			sinValue = sin;
		}
		
		public virtual double getSin()
		{
			return sinValue;
		}
		
		public virtual void  setRotation(double angle)
		{
			Rotation rotation = this;
			rotation.applyAngle(angle);
		}
		
		/// <summary>
		/// Rebuilds through the checking constructor, so a pair made invalid by setCos or setSin,
		/// which never validate, copies as the identity.
		/// </summary>
		public virtual Rotation getCopy()
		{
			return new Rotation(cosValue, sinValue);
		}
		
		public override System.String ToString()
		{
			return "Rotation: sin = " + sinValue + ", cos = " + cosValue + ";";
		}
		
		private double sinValue;
		private double cosValue;
		
		
		
		
		//
		// java.lang.ObjectImpl (base class) methods.
		//
		
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
