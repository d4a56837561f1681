/*
 * Turns shop items into UI sprites and fits them into layout boxes. The getSprite overloads find
 * an icon name, either by weapon code name, by item type and template id, or by storage id through
 * the lobby's storage map. They add a type prefix and an optional "_subid" suffix, then load the
 * sprite from a per-type lobby bundle with AssetManager, returning null when a lookup fails. The
 * setImageSize variants first reset an Image to its native size, then set a uniform scale so it
 * fits a target box. The pivot helpers turn a sprite's pixel pivot into a normalized pivot or a
 * RawImage uvRect. SetImageSPS loads a sprite and applies a position and scale override from SPS,
 * which the static constructor fills.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Sprites;
using UnityEngine.UI;
using Loader;
using SSJJ.Manager;
using System.Collections.Generic;

namespace SSJJ.Model
{
partial class SpriteProvider
{

	/// <summary>
	/// Combined with an image ID in SetImageSPS to form the SPS lookup key.
	/// </summary>
	private static string imageName;

	static SpriteProvider ()
	{
		SPS = new Dictionary<string, Vector3[]> ();
		// Each SPS entry holds two vectors: element 0 is applied as anchoredPosition3D and element
		// 1 as localScale.
		SPS.Add ("item_058_1",new Vector3[]{new Vector3(26,-52,0),Vector3.one * 0.43f});
	}

    public static Dictionary<string, Vector3[]> SPS;//图片专属坐标缩放表

    /// <summary>
    /// 获取Sprite，获取不到则返回null
    /// </summary>
    /// <param name="weaponName">Weapon name.</param>
    /// <param name="subid">Subid.</param>
    public static Sprite getSprite(string weaponName, int subid = 0)
    {
        // If no weapon matches, icon stays empty and the load below asks for "weapon_" alone.
        string icon = "";

        Dictionary<int, TplShopWeaponItem> dict = TplManager.Instance.getShopWeapon();

        // Linear scan over the shop weapon table; the first entry whose codeName matches wins.
        foreach (KeyValuePair<int, TplShopWeaponItem> item in dict)
        {
            if (item.Value.codeName.Equals(weaponName))
            {
                icon = item.Value.icon;
                break;
            }
        }
        return AssetManager.GetSprite("Scenes/scene_lobby_weapon", "weapon_" + icon);
    }
    /// <summary>
    /// 获取Sprite，获取不到则返回null
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="tid">Tid.</param>
    /// <param name="subid">Subid.</param>
    public static Sprite getSprite(int type, int tid, int subid = 0)
	{
		Sprite sprite = null;
		string prefix = "";
		string suffix = "";
		string icon = "";
		
		// Types 1, 2 and 3 select the weapon, avatar and stuff-item tables. An unknown type, or a
		// tid missing from its table, returns null before any asset load.
		if (type == 1) {
            if (!TplManager.Instance.getShopWeapon().ContainsKey(tid))
            {
                return null;
            }
			icon = TplManager.Instance.getShopWeapon() [tid].icon;
			prefix = "weapon_";
		} else if (type == 2) {
            if (!TplManager.Instance.getShopAvatar().ContainsKey(tid))
            {
                return null;
            }
            icon = TplManager.Instance.getShopAvatar() [tid].icon;
			prefix = "avatar_";
		} else if (type == 3) {
            if (!TplManager.Instance.getShopStuffItem().ContainsKey(tid))
            {
                return null;
            }
            icon = TplManager.Instance.getShopStuffItem() [tid].icon;
			prefix = "item_";
			// Items ignore subid, so they always load the base icon.
			subid = 0;
		} else {
			return null;
		}
		
		if (subid != 0) {
			// For example, type 1 with icon "x" and subid 2 loads "weapon_x_2"; subid 0 loads
			// "weapon_x".
			suffix = "_" + subid;
		}

		if(type == 1)
			sprite = AssetManager.GetSprite ("Scenes/scene_lobby_weapon", prefix + icon + suffix);
		else if (type == 2)
        {
            string name = prefix + icon + suffix;
            sprite = AssetManager.GetSprite("Scenes/scene_lobby_avatar", name);
            // Avatars missing from the first bundle are tried again in a second avatar bundle.
            if (sprite == null)
                sprite = AssetManager.GetSprite("Scenes/scene_lobby_avatar_update", name);
        } 
		else if(type == 3)
			sprite = AssetManager.GetSprite ("Scenes/scene_lobby_item", prefix + icon + suffix);
		else
			sprite = AssetManager.GetSprite ("Scenes/scene_lobby_asset", prefix + icon + suffix);
        return sprite;
    }
	/// <summary>
	/// 获取Sprite，获取不到则返回null
	/// </summary>
	/// <param name="sbid">Sbid.</param>
	public static Sprite getSprite(long sbid)
	{
        // A storage id of 0 is treated as no item.
        if (sbid == 0)
            return null;
        else
        {
            // The map is keyed by the id as a string, and the entry's type and tid are passed on
            // with the default subid 0.
            StorageBean sb = LobbyManager.Instance.userInfo.storageMap[sbid.ToString()] as StorageBean;
            return getSprite(sb.type, sb.tid);
        }
	}

    /// <summary>
    /// 适应容器大小 无图片不处理，仿ImageFitter自动逻辑
    /// </summary>
    /// <param name="img">Img.</param>
    /// <param name="size">Size.</param>
    public static void setImageSize(UnityEngine.UI.Image img, Vector2 size, bool pad = true)
    {
        if (img != null && img.sprite != null)
        {
            // Native size makes sizeDelta equal the sprite's pixel size, so the ratios below
            // compare the real image with the box.
            img.SetNativeSize();
            float width = size.x;
            float height = size.y;
            var rt = img.GetComponent<RectTransform>();
            float imageWidth = rt.sizeDelta.x;
            float imageHeight = rt.sizeDelta.y;
            if (pad)
            {
                // Unity's sprite padding is left, bottom, right, top, so x+z is cut from the width
                // and y+w from the height. The image is then fitted by its visible area.
                Vector4 p = DataUtility.GetPadding(img.sprite);
                imageWidth = imageWidth - p.x - p.z;
                imageHeight = imageHeight - p.y - p.w;
            }

            // A zero width means fit by height only, and a zero height means fit by width only. If
            // both are zero, the first branch gives a scale of 0.
            if (width == 0)
            {
                rt.localScale = new Vector3(height / imageHeight, height / imageHeight, 1);
            }
            else if (height == 0)
            {
                rt.localScale = new Vector3(width / imageWidth, width / imageWidth, 1);
            }
            else if (imageHeight / imageWidth > height / width)
                rt.localScale = new Vector3(height / imageHeight, height / imageHeight, 1);
            else
                rt.localScale = new Vector3(width / imageWidth, width / imageWidth, 1);
        }
    }
    /// <summary>
    /// 指定suize与图片的可能的最大smooth差值倍率
    /// </summary>
    /// <param name="img">Img.</param>
    /// <param name="size">Size.</param>
    /// <param name="smooth">Smooth.</param>
    public static void setImageSize(UnityEngine.UI.Image img, Vector2 size, float smooth, bool pad = true)
    {
        if (img != null && img.sprite != null)
        {
            img.SetNativeSize();
            float width = size.x;
            float height = size.y;
            var rt = img.GetComponent<RectTransform>();
            float imageWidth = rt.sizeDelta.x;
            float imageHeight = rt.sizeDelta.y;
            if (pad)
            {
                Vector4 p = DataUtility.GetPadding(img.sprite);
                imageWidth = imageWidth - p.x - p.z;
                imageHeight = imageHeight - p.y - p.w;
            }

            if (width == 0)
            {
                rt.localScale = new Vector3(height / imageHeight, height / imageHeight, 1);
            }
            else if (height == 0)
            {
                rt.localScale = new Vector3(width / imageWidth, width / imageWidth, 1);
            }
            else
            {
                float scale;
                // The axis that overflows the box more is chosen. Its final displayed size is
                // box*(r+smooth)/(2*smooth), where r is image/box on that axis: the image fits
                // exactly when r equals smooth, ends up larger than the box when r is bigger, and
                // smaller when r is smaller. For example, box 100, image 200 and smooth 2 give r=2
                // and scale 1, so the image is shown 100 tall.
                if (imageHeight / height > imageWidth / width)
                {
                    scale = (imageHeight / height + smooth) * 0.5f / smooth;//调整后的大小比例
                    rt.localScale = new Vector3(height / imageHeight * scale, height / imageHeight * scale, 1);
                }
                else
                {
                    scale = (imageWidth / width + smooth) * 0.5f / smooth;
                    rt.localScale = new Vector3(width / imageWidth * scale, width / imageWidth * scale, 1);
                }

            }
        }
    }

    /// <summary>
    /// 根据图片设置图片支点
    /// </summary>
    /// <param name="image"></param>
    public static void setImagePivotFromSprite(UnityEngine.UI.Image image)
    {
        // Requires image.sprite to be set. For example, pixel pivot (50, 25) in a 100x100 rect
        // gives pivot (0.5, 0.25).
        var pivot = image.sprite.pivot;
        var size = image.sprite.rect.size;
        image.GetComponent<RectTransform>().pivot = new Vector2(pivot.x / size.x, pivot.y / size.y);
    }

    /// <summary>
    /// 据Sprite设置Raw图片支点
    /// </summary>
    /// <param name="image"></param>
    /// <param name="scale"></param>
    public static void setRawImagePivotFromSprite(UnityEngine.UI.RawImage image,Sprite sprite, float scale = 1)
    {
        if (sprite == null)
            return;
        image.texture = sprite.texture;
        var pivot = sprite.pivot;
        var size = image.rectTransform.sizeDelta;
        var actualSize = sprite.rect.size;

        // The UV offset places the sprite's pivot at the centre of the RawImage, measured in units
        // of the sprite rect. For example, pivot (50, 50), a 100x100 rect, a 200x200 image and
        // scale 1 give uvRect (-0.5, -0.5, 2, 2).
        float x = (pivot.x * scale  - size.x / 2) / (actualSize.x * scale);
        float y = (pivot.y * scale - size.y / 2) / (actualSize.y * scale);
        image.uvRect = new Rect(new Vector2(x, y), new Vector2(size.x / actualSize.x, size.y / actualSize.y) / scale);
    }

    /// <summary>
    /// 匹配图片
    /// </summary>
    /// <param name="img">Img.</param>
    /// <param name="type">Type.</param>
    /// <param name="tid">Tid.</param>
    /// <param name="imageID">Image ID.</param>
    public static void SetImageSPS(UnityEngine.UI.Image img, int type, int tid, int imageID)
	{
		// Loads by type and tid with subid 0, and assigns the result to img even when it is null.
		Sprite sprite = SpriteProvider.getSprite (type, tid, 0);
		img.sprite = sprite;
		img.SetNativeSize ();
		string name = imageName + "_" + imageID;
		// The override is only applied when the key exists; otherwise the image stays at its
		// native size and current position.
		if (SpriteProvider.SPS.ContainsKey (name)) {
			Vector3[] sizes = SpriteProvider.SPS [name];
			img.GetComponent<RectTransform> ().anchoredPosition3D = sizes [0];
			img.GetComponent<RectTransform> ().localScale = sizes [1];
		}
	}


}
}
