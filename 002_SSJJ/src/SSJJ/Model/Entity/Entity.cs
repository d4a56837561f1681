/*
 * Base entity with an id, a type and a position kept as three floats. The position can be read as
 * a BSPLib vector or as a Unity vector, and Copy and Clone duplicate these fields.
 */
using System;
using BSPLib.Math;

namespace SSJJ.Model.Entity
{
	public class Entity : ICloneable
	{
		public int ID;
		public int EType;
		public float X;
		public float Y;
		public float Z;

		public Vector3 Position
		{
			get {
				return new Vector3(X, Y, Z);
			}
		}	
		
		public UnityEngine.Vector3 UnityPos
		{
			get {
				// Y and Z trade places here: X=1, Y=2, Z=3 gives Unity (1, 3, 2).
				return new UnityEngine.Vector3(X , Z , Y );
			}
		}				
		
		/// <summary>
		/// A null argument leaves this instance unchanged.
		/// </summary>
		public virtual void Copy(Entity b)
		{
			if(b == null) return;
			
			this.ID = b.ID;
			this.EType = b.EType;
			this.X = b.X;
			this.Y = b.Y;
			this.Z = b.Z;
		}

		public virtual object Clone()
		{
			Entity clone = new Entity();
			clone.Copy(this);
			return clone;
		}
	}
}
