/*
 * Draws the blade-stronghold labels and favor display above another player's entity.
 * UpdatePlayerTitle finds the entity's character id and passes each named element to the base
 * class's update helpers. Each element's visibility comes from check, so a new label needs a
 * matching case there or it stays hidden. Both titles and all favor elements also require the
 * entity to be on the local player's team.
 */
using SSJJ;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Render;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Battle
{
	public class BladeTopUI : GroupTopUI
	{
		//只剩空壳
		public TextAttribute attr_bladestronghold_hide = new TextAttribute(14, 2406, FontStyle.Bold, new BaseAttribute[]
		{
			new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#F7F3D6FF"), GameObjectExt.ConvetFromHtml(default(Color), "#DE7D00FF")),
			new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1f)
		});

		//爆库堡垒
		public TextAttribute attr_bladestronghole_open = new TextAttribute(14, 2407, FontStyle.Bold, new BaseAttribute[]
		{
			new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#E7EFDEFF"), GameObjectExt.ConvetFromHtml(default(Color), "#56BFBEFF")),
			new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1f)
		});


		public override void UpdatePlayerTitle()
		{
			//头衔
			base.UpdatePlayerTitle();

			PlayerInfoListModel info = BattleGameManager.Instance.PlayerInfoList;
			// The list lookup by entity ID returns 0 when it has no match. The entity's own
			// CharacterID is then used, so check and the favor lookup still get a key.
			long cid = info.getCidFromId(BaseTopUI.entity.ID);
			if (cid == 0L)
			{
				cid = BaseTopUI.entity.CharacterID;
			}

			UpdateImageUIWithName("bladestronghold_hide_title", false, info, check("bladestronghold_hide_title", info, cid), attr_bladestronghold_hide, 80f, 100f, 1200f, 6000f, 0f, false, TextAnchor.LowerCenter, 0);
			UpdateImageUIWithName("bladestronghold_open_title", false, info, check("bladestronghold_open_title", info, cid), attr_bladestronghole_open, 80f, 100f, 1200f, 6000f, 0f, false, TextAnchor.LowerCenter, 0);
			totalTitleCount = 1;
			titleIndex = 1;

			//主公
			UpdateImageUIWithName("arrow", true, info, check("arrow", info, cid), null, 110f, 130f, 1200f, 6000f, 0f, true, TextAnchor.LowerCenter, 0);

			//好感度
			UpdateImageUIWithName("favor", false, info, check("favor", info, cid), null, 50f, 50f, 1200f, 6000f, 40f, false, TextAnchor.MiddleLeft, 0);
			// The favor icon is fetched after its update and forced to 32 by 32, overriding
			// whatever size that update left. The width test avoids reassigning the size on every
			// call.
			Image favorImage = BaseTopUI.GetWorldUIComponent("favor") as Image;
			if (favorImage != null)
			{
				if (favorImage.rectTransform.sizeDelta.x != 32f)
				{
					favorImage.rectTransform.sizeDelta = new Vector2(32, 32);
				}
			}

			//好感数字
			UpdateTextUIWithName("favornum", info.getFavor(cid).ToString(), false, info, check("favornum", info, cid), new Vector2(0f, 0.5f), Color.white, TextAnchor.MiddleLeft, 50, 50f, 1200f, 6000f, 50f);
		}

		public bool check(string uiName, PlayerInfoListModel info, long cid)
		{
			string a = uiName;
			if (a != null)
			{
			        //只剩空壳
				if (a == "bladestronghold_hide_title")
				{
					// Shown only when the info flags this character, the race type is a blade
					// stronghold one, and the entity is a teammate.
					return (info.getBlaster(cid) == true) && (BaseTopUI.entity.Team == BaseTopUI.myEntity.Team) && Rule.isBladeStronghold(BattleGameManager.Instance.RaceType);
				}

			        //爆库堡垒
				if (a == "bladestronghold_open_title")
				{
					return (info.getSpecialists(cid) == true) && (BaseTopUI.entity.Team == BaseTopUI.myEntity.Team) && Rule.isBladeStronghold(BattleGameManager.Instance.RaceType);
				}


			        //主公
				if (a == "arrow")
				{
					// The arrow needs the entity dead, that bit set in PlayerStateFlag, and the
					// same team as the local entity.
					return BaseTopUI.entity.IsDead && (BaseTopUI.entity.PlayerStateFlag & 524288u) > 0u && BaseTopUI.entity.Team == BaseTopUI.myEntity.Team;
				}

			        //好感度
				if (a == "favor")
				{
					// The icon and the number share one condition, so they appear and vanish
					// together; a favor of 0 hides both.
					return info.getFavor(cid) > 0 && BaseTopUI.entity.Team == BaseTopUI.myEntity.Team;
				}

			        //好感度数值
				if (a == "favornum")
				{
					return info.getFavor(cid) > 0 && BaseTopUI.entity.Team == BaseTopUI.myEntity.Team;
				}
			}

			// Null or unknown names fall through to false, which hides the element.
			return false;
		}
	}
}
