using SSJJ.Model;

namespace SSJJ.Manager
{
    public partial class ResourceManager
    {
        /// <summary>
        /// The lobby figure of a hero as AssetMgr path ("bundle/prefab"): the career's lobby avatar
        /// bundle and its display prefab (PlayerCareerConstant).
        /// </summary>
        public static string getLobbyCharResByID(int charId)
        {
            return PlayerCareerConstant.getBundleNameByCarreId(charId) + "/" + PlayerCareerConstant.getAvatarPrfebName(charId);
        }
    }
}
