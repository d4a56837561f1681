/*
 * Weapon lists for one character id, kept as untyped hero and normal weapon lists.
 */
using System.Collections;

namespace SSJJ.Model
{
	public class RoomUserWeaponInfo
	{
		public long cId = 0L;

		public ArrayList heroWeaponList = new ArrayList();

		public ArrayList weaponList = new ArrayList();
	}
}
