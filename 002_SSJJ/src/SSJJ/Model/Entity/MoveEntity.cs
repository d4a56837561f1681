/*
 * A moving entity that adds a name, a yaw, and a previous point position and velocity to the base
 * Entity. CreateMoveEntity builds it from a data object over an optional base copy. Unlike the
 * event factories, it also guards EType with a Specified flag.
 */
using SSJJ.Utility;
using UnityEngine;
using SSJJ.Data;

namespace SSJJ.Model.Entity
{
	public class MoveEntity : Entity
	{
		public string		name = "";
		
		public float 		yaw = 0;
		
		public Vector3		prePointPos = new Vector3();
		
		public Vector3		prePointVelocity = new Vector3();

		/// <summary>
		/// A null source gives a fresh instance with an empty name and zero yaw.
		/// </summary>
		public new static MoveEntity CreateCopy(MoveEntity b)
		{
			MoveEntity a = new MoveEntity();
			if(b == null) return a;
			a.Copy(b);
			
			a.ID					= b.ID;
			a.name					= b.name;
			a.yaw					= b.yaw;
			a.prePointPos			= b.prePointPos;
			a.prePointVelocity		= b.prePointVelocity;

			return a;
		}

		/// <summary>
		/// Each prePoint component is updated on its own, so a partial update keeps the rest.
		/// Example: a base prePointPos of (1, 2, 3) with only PrePointYSpecified set and PrePointY
		/// 5 gives (1, 5, 3). ID is always taken from the data.
		/// </summary>
		public static MoveEntity CreateMoveEntity(MoveEntityData bhwData, MoveEntity baseBhw)
		{
			MoveEntity bhw = baseBhw != null? CreateCopy(baseBhw) : new MoveEntity();
			
			bhw.ID = bhwData.Id;
			if (bhwData.ETypeSpecified)
			{
				bhw.EType = bhwData.EType;
			}

			if (bhwData.XSpecified)
			{
				bhw.X = bhwData.X;
			}

			if (bhwData.YSpecified)
			{
				bhw.Y = bhwData.Y;
			}

			if (bhwData.ZSpecified)
			{
				bhw.Z = bhwData.Z;
			}

			if (bhwData.NameSpecified)
			{
				bhw.name = bhwData.Name;
			}

			if (bhwData.YawSpecified)
			{
				bhw.yaw = bhwData.Yaw;
			}

			if (bhwData.PrePointXSpecified)
			{
				bhw.prePointPos.x = bhwData.PrePointX;
			}

			if (bhwData.PrePointYSpecified)
			{
				bhw.prePointPos.y = bhwData.PrePointY;
			}

			if (bhwData.PrePointZSpecified)
			{
				bhw.prePointPos.z = bhwData.PrePointZ;
			}

			if (bhwData.PrePointVXSpecified)
			{
				bhw.prePointVelocity.x = bhwData.PrePointVX;
			}

			if (bhwData.PrePointVYSpecified)
			{
				bhw.prePointVelocity.y = bhwData.PrePointVY;
			}

			if (bhwData.PrePointVZSpecified)
			{
				bhw.prePointVelocity.z = bhwData.PrePointVZ;
			}
				
			return bhw;
		}

		public override object Clone()
		{
			return MoveEntity.CreateCopy(this);
		}
	}
}
