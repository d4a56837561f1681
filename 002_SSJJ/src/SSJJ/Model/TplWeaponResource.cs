/*
 * Weapon display data for the lobby: code name, layer, animation, anchor, bundle, child object and
 * offset strings, with a hit-back of 15 by default. The name setter parses a language id and
 * throws on non-numeric input, and the getter resolves it through LanguageManager.
 */
using Loader;


namespace SSJJ.Model
{
    public class TplWeaponResource
    {
        public int id = 0;
        public string codeName = "";  // 武器代码名 枪名字 XXXXXX瞄准镜	
        public int ThirdWeaponLayerIndex = 0;			// 武器层级
        public bool ThirdWeaponLobbyPrefabeEnable = true;	// 武器渲染布尔值
        public string ThirdWeaponAnimationDataName = "";	// 武器动画名
        public string LobbyWeaponAnchorName = "";	// 武器锚点名称
        public string WeaponAssetBundleName = "";	// 武器Assetbundle名		
        public string DefaultWeaponName = "";	// 武器预设子对象名
        public string WeaponOffset = "";	// 武器偏移
        public int ThirdWeaponHitBack = 15;		// 角色后坐力
        private int nameID = 0;
        public string name {
            get { return LanguageManager.GetString(nameID); }
            set { nameID = int.Parse(value); }
        }	// 名称
    }
}
