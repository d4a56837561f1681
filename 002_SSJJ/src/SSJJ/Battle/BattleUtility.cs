/*
 * Static battle helpers that pick a player's honor icons for the current game mode, show them on
 * UI images, cache assets loaded from asset bundles, swap shaders on weapon models and fade UI
 * groups. The two honor builders fill a shared static StringBuilder and the parallel honorList;
 * DrawHornorIcons then reads that list by index, so it must run after the matching builder call
 * and before any other. All asset loading funnels into AssetBundleTable, keyed by bundle name and
 * then asset name. SetShader loads its shader through that cache, and CleanPool empties both the
 * cache and the shader record.
 */
using DG.Tweening;
using Loader;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Render;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SSJJ.Battle
{
    /// <summary>
    /// Has no instance state: every member is static, so the builder, honor list and caches are
    /// shared by all callers.
    /// </summary>
    public class BattleUtility
    {
        /// <summary>
        /// Shader names passed to SetShader; choosing MobileDiffuse also resets each swapped
        /// material's color to white.
        /// </summary>
        public const string MobileTransparent = "MobileTransparent";
        public const string MobileDiffuse = "MobileDiffuse";

        /// <summary>
        /// Reused by both honor builders and cleared at the start of each call; ToString hands back
        /// a separate string, so later calls do not change a string already returned.
        /// </summary>
        private static StringBuilder builder = new StringBuilder();

        /// <summary>
        /// Two-level asset cache: bundle name maps to a dictionary of asset name to loaded object.
        /// An entry for a bundle name is created on its first LoadAsset even when nothing loads,
        /// and it lives until CleanPool.
        /// </summary>
        private static Dictionary<string, Dictionary<string, Object>> AssetBundleTable = new Dictionary<string, Dictionary<string, Object>>();
        /// <summary>
        /// Index-aligned with the comma-separated names built in the same call: entry i holds the
        /// caption style for icon i, or null when that icon has no caption. Each builder call
        /// overwrites it.
        /// </summary>
        private static List<TextAttribute> honorList = new List<TextAttribute>();
        /// <summary>
        /// Records, by GameObject instance ID, the shader name SetShader last applied, so a repeat
        /// request with the same name does nothing.
        /// </summary>
        private static Dictionary<int, string> shaderDic = new Dictionary<int, string>();
        /// <summary>
        /// Returns the honor icon sprite names for player cid as a comma-terminated list, for
        /// example "MVP_icon,KD_icon,", and fills honorList in step. The mode checks pick which
        /// honors apply and in what order, which decides which three icons DrawHornorIcons shows.
        /// </summary>
        public static string GetPlayerHornorIcon(PlayerInfoListModel playerInfo, long cid, OneKillInfoData killInfo = null)
        {
            // Resetting both the builder and the list keeps names and captions aligned; skipping
            // either would carry honors over from a previous player.
            builder.Remove(0, builder.Length);
            honorList.Clear();
            // This is a separate if, not part of the chain below, so in bounty mode GoldHunter
            // comes first and the honors of whichever branch matches next are appended after it.
            if (Rule.IsBountyMode(BattleGameManager.Instance.RaceType))
            {
                if (playerInfo.getGoldHunter(cid))
                {
                    builder.Append("GoldHunter,");
                    // Unlike most honors, this one carries a caption style, so DrawHornorIcons
                    // adds text on top of the sprite.
                    honorList.Add(new TextAttribute(20, 2509, FontStyle.Bold, new Vector3(1, -17, 0), new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#fae591"), GameObjectExt.ConvetFromHtml(default(Color), "#ebaf0c")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1.0f)));
                }
            }

            if (Rule.isBigHeadMode(BattleGameManager.Instance.RaceType))
            {
                // Ace1, Ace2 and Ace3 form an else-if chain, so at most one placement icon is
                // added even if several flags are set.
                if (playerInfo.getAce1(cid))
                {
                    builder.Append("ACE_icon,");
                    // A null entry is still added so that honorList index i keeps matching the
                    // i-th name in the builder.
                    honorList.Add(null);
                }
                else if (playerInfo.getAce2(cid))
                {
                    builder.Append("2nd_icon,");
                    honorList.Add(null);
                }
                else if (playerInfo.getAce3(cid))
                {
                    builder.Append("3rd_icon,");
                    honorList.Add(null);
                }

                if (playerInfo.getBigheadKing(cid))
                {
                    builder.Append("bigheadKing_icon,");
                    honorList.Add(null);
                }
                if (playerInfo.getKillBigheadKing(cid))
                {
                    builder.Append("killBigheadKing_icon,");
                    honorList.Add(null);
                }

                if (playerInfo.getWet(cid))
                {
                    builder.Append("Wet_icon,");
                    honorList.Add(null);
                }
            }
            else if (Rule.isBioMode(BattleGameManager.Instance.RaceType))
            {
                // In bio mode the three flags are checked independently, so a player can receive
                // dominate, survivor and spree together, each with its own caption style.
                if (playerInfo.getAce1(cid))
                {
                    builder.Append("dominate,");
                    honorList.Add(new TextAttribute(20, GameObjectExt.ConvetFromHtml(default(Color), "#ffae00"), 156, FontStyle.Bold, new Vector3(1, -17, 0), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1.0f)));
                }
                if (playerInfo.getAce2(cid))
                {
                    builder.Append("survivor,");
                    honorList.Add(new TextAttribute(20, 190, FontStyle.Bold, new Vector3(1, -17, 0), new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#93ffff"), GameObjectExt.ConvetFromHtml(default(Color), "#07a2b5")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1.0f)));
                }
                if (playerInfo.getAce3(cid))
                {
                    builder.Append("spree,");
                    honorList.Add(new TextAttribute(20, 187, FontStyle.Bold, new Vector3(1, -17, 0), new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#9afc8d"), GameObjectExt.ConvetFromHtml(default(Color), "#20c40a")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1.0f)));
                }
            }
            else if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
            {
                // Group gun king uses the same single-placement chain as the default branch, but
                // shows a different icon for first place.
                if (playerInfo.getAce1(cid))
                {
                    builder.Append("groupgunking,");
                    honorList.Add(null);
                }
                else if (playerInfo.getAce2(cid))
                {
                    builder.Append("2nd_icon,");
                    honorList.Add(null);
                }
                else if (playerInfo.getAce3(cid))
                {
                    builder.Append("3rd_icon,");
                    honorList.Add(null);
                }
                if (playerInfo.getKD(cid))
                {
                    builder.Append("KD_icon,");
                    honorList.Add(null);
                }
            }
            else if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
            {
                // Plain gun king only marks first place; there are no second or third place icons.
                if (playerInfo.getAce1(cid))
                {
                    builder.Append("groupgunking,");
                    honorList.Add(null);
                }
                if (playerInfo.getKD(cid))
                {
                    builder.Append("KD_icon,");
                    honorList.Add(null);
                }
            }
            else if (Rule.isRobChickenRule(BattleGameManager.Instance.RaceType))
            {
                // Rob-chicken checks each flag separately, so up to five icons can be added,
                // although DrawHornorIcons shows only the first three.
                if (playerInfo.getAce1(cid))
                {
                    builder.Append("chicken_ace1,");
                    honorList.Add(null);
                }
                if (playerInfo.getAce2(cid))
                {
                    builder.Append("chicken_ace2,");
                    honorList.Add(null);
                }
                if (playerInfo.getAce3(cid))
                {
                    builder.Append("chicken_ace3,");
                    honorList.Add(null);
                }
                if (playerInfo.getMvp(cid))
                {
                    builder.Append("MVP_icon,");
                    honorList.Add(null);
                }
                if (playerInfo.getKD(cid))
                {
                    builder.Append("KD_icon,");
                    honorList.Add(null);
                }
            }
            else if (Rule.isMechRule(BattleGameManager.Instance.RaceType))
            {
                // In the player list, mech honors have no captions; GetHeadHornorIcon adds caption
                // styles for the same three icons.
                if (playerInfo.getAce1(cid))
                {
                    builder.Append("mech_ace_icon,");
                    honorList.Add(null);
                }
                if (playerInfo.getKD(cid))
                {
                    builder.Append("mech_kd_icon,");
                    honorList.Add(null);
                }
                if (playerInfo.getMvp(cid))
                {
                    builder.Append("mech_mvp_icon,");
                    honorList.Add(null);
                }
            }
            else
            {
                // This is the default for modes not matched above. MVP comes first, so a player
                // with MVP, Ace1 and KD shows "MVP_icon,ACE_icon,KD_icon,".
                if (playerInfo.getMvp(cid))
                {
                    builder.Append("MVP_icon,");
                    honorList.Add(null);
                }
                if (playerInfo.getAce1(cid))
                {
                    builder.Append("ACE_icon,");
                    honorList.Add(null);
                }
                else if (playerInfo.getAce2(cid))
                {
                    builder.Append("2nd_icon,");
                    honorList.Add(null);
                }
                else if (playerInfo.getAce3(cid))
                {
                    builder.Append("3rd_icon,");
                    honorList.Add(null);
                }
                if (playerInfo.getKD(cid))
                {
                    builder.Append("KD_icon,");
                    honorList.Add(null);
                }

                // Honors specific to bomb modes are appended after the general ones, so they only
                // appear if fewer than three honors came before them.
                if (Rule.isExploade(BattleGameManager.Instance.RaceType))
                {
                    if (killInfo != null)
                    {
                        // The C4 holder icon needs a kill record, and it is added only when the
                        // local player's team equals the team stored in that record.
                        if (playerInfo.getHasC4(cid) && MyPlayerManager.Instance.MyEntity.Team == killInfo.Team)
                        {
                            // Ghost bomb mode replaces the plain C4 icon with a captioned
                            // ghost_king icon.
                            if (BattleGameManager.Instance.RaceType == GameModeType.GHOST_BOMB)
                            {
                                builder.Append("ghost_king,");
                                honorList.Add(new TextAttribute(20, 209, FontStyle.Bold, new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#FFACACFF"), GameObjectExt.ConvetFromHtml(default(Color), "#970000FF")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1.0f)));
                            }
                            else
                            {
                                builder.Append("C4_icon,");
                                honorList.Add(null);
                            }
                        }
                    }
                    // getBlaster and getSpecialists are reused in blade stronghold mode below,
                    // where the same flags map to different icon names.
                    if (playerInfo.getBlaster(cid))
                    {
                        builder.Append("blasterlist,");
                        honorList.Add(null);
                    }
                    if (playerInfo.getSpecialists(cid))
                    {
                        builder.Append("specialists,");
                        honorList.Add(null);
                    }
                    if (BattleGameManager.Instance.RaceType == GameModeType.GHOST_BOMB)
                    {
                        if (playerInfo.getTerminator(cid))
                        {
                            builder.Append("ghost_terminator,");
                            honorList.Add(null);
                        }
                    }
                }

                if (Rule.isBladeStronghold(BattleGameManager.Instance.RaceType))
                {
                    if (playerInfo.getBlaster(cid))
                    {
                        builder.Append("bladestronghold_hide,");
                        honorList.Add(null);
                    }
                    if (playerInfo.getSpecialists(cid))
                    {
                        builder.Append("bladestronghold_open,");
                        honorList.Add(null);
                    }
                }
            }
            // The result always ends with a comma when anything was added, and is empty when no
            // honor applies.
            return builder.ToString();
        }
        /// <summary>
        /// Matches GetPlayerHornorIcon branch for branch, except that the mech branch attaches
        /// caption styles to its three icons. It uses the same builder and honorList, so calling
        /// either method replaces what the other produced.
        /// </summary>
        public static string GetHeadHornorIcon(PlayerInfoListModel playerInfo, long cid, OneKillInfoData killInfo = null)
        {
            // Both shared buffers are reset here as well, so results left over from
            // GetPlayerHornorIcon do not leak into this call.
            builder.Remove(0, builder.Length);
            honorList.Clear();
            if (Rule.IsBountyMode(BattleGameManager.Instance.RaceType))
            {
                if (playerInfo.getGoldHunter(cid))
                {
                    builder.Append("GoldHunter,");
                    honorList.Add(new TextAttribute(20, 2509, FontStyle.Bold, new Vector3(1, -17, 0), new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#fae591"), GameObjectExt.ConvetFromHtml(default(Color), "#ebaf0c")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1.0f)));
                }
            }
            if (Rule.isBigHeadMode(BattleGameManager.Instance.RaceType))
            {
                if (playerInfo.getAce1(cid))
                {
                    builder.Append("ACE_icon,");
                    honorList.Add(null);
                }
                else if (playerInfo.getAce2(cid))
                {
                    builder.Append("2nd_icon,");
                    honorList.Add(null);
                }
                else if (playerInfo.getAce3(cid))
                {
                    builder.Append("3rd_icon,");
                    honorList.Add(null);
                }

                if (playerInfo.getBigheadKing(cid))
                {
                    builder.Append("bigheadKing_icon,");
                    honorList.Add(null);
                }
                if (playerInfo.getKillBigheadKing(cid))
                {
                    builder.Append("killBigheadKing_icon,");
                    honorList.Add(null);
                }

                if (playerInfo.getWet(cid))
                {
                    builder.Append("Wet_icon,");
                    honorList.Add(null);
                }
            }
            else if (Rule.isBioMode(BattleGameManager.Instance.RaceType))
            {
                if (playerInfo.getAce1(cid))
                {
                    builder.Append("dominate,");
                    honorList.Add(new TextAttribute(20, GameObjectExt.ConvetFromHtml(default(Color), "#ffae00"), 156, FontStyle.Bold, new Vector3(1, -17, 0), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1.0f)));
                }
                if (playerInfo.getAce2(cid))
                {
                    builder.Append("survivor,");
                    honorList.Add(new TextAttribute(20, 190, FontStyle.Bold, new Vector3(1, -17, 0), new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#93ffff"), GameObjectExt.ConvetFromHtml(default(Color), "#07a2b5")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1.0f)));
                }
                if (playerInfo.getAce3(cid))
                {
                    builder.Append("spree,");
                    honorList.Add(new TextAttribute(20, 187, FontStyle.Bold, new Vector3(1, -17, 0), new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#9afc8d"), GameObjectExt.ConvetFromHtml(default(Color), "#20c40a")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1.0f)));
                }
            }
            else if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
            {
                if (playerInfo.getAce1(cid))
                {
                    builder.Append("groupgunking,");
                    honorList.Add(null);
                }
                else if (playerInfo.getAce2(cid))
                {
                    builder.Append("2nd_icon,");
                    honorList.Add(null);
                }
                else if (playerInfo.getAce3(cid))
                {
                    builder.Append("3rd_icon,");
                    honorList.Add(null);
                }
                if (playerInfo.getKD(cid))
                {
                    builder.Append("KD_icon,");
                    honorList.Add(null);
                }
            }
            else if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
            {
                if (playerInfo.getAce1(cid))
                {
                    builder.Append("groupgunking,");
                    honorList.Add(null);
                }
                if (playerInfo.getKD(cid))
                {
                    builder.Append("KD_icon,");
                    honorList.Add(null);
                }
            }
            else if (Rule.isRobChickenRule(BattleGameManager.Instance.RaceType))
            {
                if (playerInfo.getAce1(cid))
                {
                    builder.Append("chicken_ace1,");
                    honorList.Add(null);
                }
                if (playerInfo.getAce2(cid))
                {
                    builder.Append("chicken_ace2,");
                    honorList.Add(null);
                }
                if (playerInfo.getAce3(cid))
                {
                    builder.Append("chicken_ace3,");
                    honorList.Add(null);
                }
                if (playerInfo.getMvp(cid))
                {
                    builder.Append("MVP_icon,");
                    honorList.Add(null);
                }
                if (playerInfo.getKD(cid))
                {
                    builder.Append("KD_icon,");
                    honorList.Add(null);
                }
            }
            else if (Rule.isMechRule(BattleGameManager.Instance.RaceType))
            {
                // In this variant each mech honor gets a size-16 caption with its own gradient,
                // where the player-list variant gives them none.
                if (playerInfo.getAce1(cid))
                {
                    builder.Append("mech_ace_icon,");
                    honorList.Add(new TextAttribute(16, 2770, FontStyle.Bold, new Vector3(1, -17, 0), new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#FFFF64FF"), GameObjectExt.ConvetFromHtml(default(Color), "#DB8200FF")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1.0f)));
                }
                if (playerInfo.getKD(cid))
                {
                    builder.Append("mech_kd_icon,");
                    honorList.Add(new TextAttribute(16, 2772, FontStyle.Bold, new Vector3(1, -17, 0), new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#f4e8e4"), GameObjectExt.ConvetFromHtml(default(Color), "#e75d3f")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1.0f)));
                }
                if (playerInfo.getMvp(cid))
                {
                    builder.Append("mech_mvp_icon,");
                    honorList.Add(new TextAttribute(16, 2771, FontStyle.Bold, new Vector3(1, -17, 0), new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#92e3ff"), GameObjectExt.ConvetFromHtml(default(Color), "#005fb8")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1.0f)));
                }
            }
            else
            {

                if (playerInfo.getMvp(cid))
                {
                    builder.Append("MVP_icon,");
                    honorList.Add(null);
                }
                if (playerInfo.getAce1(cid))
                {
                    builder.Append("ACE_icon,");
                    honorList.Add(null);
                }
                else if (playerInfo.getAce2(cid))
                {
                    builder.Append("2nd_icon,");
                    honorList.Add(null);
                }
                else if (playerInfo.getAce3(cid))
                {
                    builder.Append("3rd_icon,");
                    honorList.Add(null);
                }
                if (playerInfo.getKD(cid))
                {
                    builder.Append("KD_icon,");
                    honorList.Add(null);
                }

                // The bomb and blade stronghold logic below is the same as in GetPlayerHornorIcon,
                // including the team check for the C4 holder icon.
                if (Rule.isExploade(BattleGameManager.Instance.RaceType))
                {
                    if (killInfo != null)
                    {
                        if (playerInfo.getHasC4(cid) && MyPlayerManager.Instance.MyEntity.Team == killInfo.Team)
                        {
                            if (BattleGameManager.Instance.RaceType == GameModeType.GHOST_BOMB)
                            {
                                builder.Append("ghost_king,");
                                honorList.Add(new TextAttribute(20, 209, FontStyle.Bold, new GradientAttr(GameObjectExt.ConvetFromHtml(default(Color), "#FFACACFF"), GameObjectExt.ConvetFromHtml(default(Color), "#970000FF")), new OutLineAttr(GameObjectExt.ConvetFromHtml(default(Color), "#000000"), 1.0f)));
                            }
                            else
                            {
                                builder.Append("C4_icon,");
                                honorList.Add(null);
                            }
                        }
                    }
                    if (playerInfo.getBlaster(cid))
                    {
                        builder.Append("blasterlist,");
                        honorList.Add(null);
                    }
                    if (playerInfo.getSpecialists(cid))
                    {
                        builder.Append("specialists,");
                        honorList.Add(null);
                    }
                    if (BattleGameManager.Instance.RaceType == GameModeType.GHOST_BOMB)
                    {
                        if (playerInfo.getTerminator(cid))
                        {
                            builder.Append("ghost_terminator,");
                            honorList.Add(null);
                        }
                    }
                }

                if (Rule.isBladeStronghold(BattleGameManager.Instance.RaceType))
                {
                    if (playerInfo.getBlaster(cid))
                    {
                        builder.Append("bladestronghold_hide,");
                        honorList.Add(null);
                    }
                    if (playerInfo.getSpecialists(cid))
                    {
                        builder.Append("bladestronghold_open,");
                        honorList.Add(null);
                    }
                }
            }

            // Pass this string straight to DrawHornorIcons before any other honor builder call,
            // because captions are read from the shared honorList.
            return builder.ToString();
        }
        /// <summary>
        /// Fills up to three image slots from a comma-separated honor string, usually the result of
        /// the builder called just before. images must hold at least three elements; unused slots
        /// are hidden.
        /// </summary>
        public static void DrawHornorIcons(Image[] images, string honors)
        {
            string tempPath;
            // Bio mode loads its icon sprites from a separate scene bundle; every other mode uses
            // the shared battle scene bundle.
            if (Rule.isBioMode(BattleGameManager.Instance.RaceType))
            {
                tempPath = "Scenes/scene_battle_asset_bio";
            }
            else
            {
                tempPath = "Scenes/scene_battle_asset";
            }
            // Splitting a trailing-comma string gives an empty last element; the IsNullOrEmpty
            // check below treats that element as an unused slot.
            string[] horArr = honors.Split(',');
            // Only three slots are filled. For example, "A,B,C,D," fills slots 0 to 2 with A, B
            // and C, and D is dropped.
            for (int i = 0; i < 3; i++)
            {
                if (horArr.Length > i && !string.IsNullOrEmpty(horArr[i]))
                {
                    // The caption at index i is applied only when honorList has that many entries
                    // and the entry is not null; most icons have no caption.
                    if (honorList.Count > i && honorList[i] != null)
                    {
                        images[i].gameObject.AddText(honorList[i]);
                    }
                    // Trim strips stray spaces around a name before it is used as the sprite key.
                    images[i].sprite = AssetManager.GetSprite(tempPath, horArr[i].Trim());
                    images[i].gameObject.SetActive(true);
                    // Resizes the image according to its current rect size once the new sprite is
                    // assigned.
                    SpriteProvider.setImageSize(images[i], images[i].rectTransform.rect.size, true);
                }
                else images[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Loads an asset synchronously through the cache. A cached entry that is still alive is
        /// returned without touching the bundle, so bundle may be null on later calls. Without a
        /// bundle name, all calls share the "" cache key.
        /// </summary>
        public static Object LoadAsset(AssetBundle bundle, string objName, string assetBundleName = "")
        {
            Dictionary<string, Object> asstDic;
            Object obj;
            //已经加载了
            if (AssetBundleTable.ContainsKey(assetBundleName))
            {
                // The second branch only creates a dictionary for a new bundle name, so for every
                // later call the bundle key already exists and this branch runs.
                asstDic = AssetBundleTable[assetBundleName];
                // UnityEngine.Object overloads ==, so an entry whose asset has been destroyed
                // counts as null here and is loaded again.
                if (!asstDic.ContainsKey(objName)
                    || asstDic[objName] == null)
                {
                    if (bundle != null)
                    {
                        // A failed load, or a null bundle, returns null and leaves any stale entry
                        // in place.
                        obj = bundle.LoadAsset(objName);
                        if (obj != null)
                        {

                            // The key may already exist holding a destroyed object, so it is
                            // overwritten instead of added again.
                            if (!asstDic.ContainsKey(objName))
                                asstDic.Add(objName, obj);
                            else
                                asstDic[objName] = obj;
                        }
                        else return null; //加载失败
                    }
                    else return null;

                }
                // For example, a second call for "gun" in bundle "Weapons" returns the cached
                // object here without calling the bundle.
                return asstDic[objName];
            }
            else
            {
                // The dictionary is registered before the load is tried, so even a failed first
                // load leaves an empty entry for this bundle name.
                asstDic = new Dictionary<string, Object>();
                AssetBundleTable.Add(assetBundleName, asstDic);
                if (bundle != null)
                {
                    obj = bundle.LoadAsset(objName);
                    if (obj != null)
                    {
                        asstDic.Add(objName, obj);
                        return obj;
                    }
                }
            }
            // Reached only when this bundle name was new and the bundle was null or held no such
            // asset.
            return null;
        }

        /// <summary>
        /// Cache-only lookup; the bundle argument is not used and nothing is loaded. An asset
        /// cached under objName as another type comes back as null because of the as T cast.
        /// </summary>
        public static T GetCacheAsset<T>(AssetBundle bundle, string objName, string bundleName) where T : UnityEngine.Object
        {
            if (AssetBundleTable.ContainsKey(bundleName))
            {
                Dictionary<string, Object> asstDic = AssetBundleTable[bundleName];
                if (asstDic.ContainsKey(objName))
                    return asstDic[objName] as T;
                else return null;
            }
            return null;
        }
        /// <summary>
        /// Stores an asset in the cache under the bundle and asset name, adding or replacing it and
        /// creating the bundle's dictionary if needed. This lets assets loaded elsewhere be found
        /// by GetCacheAsset and LoadAsset.
        /// </summary>
        public static void SetCacheAsset(UnityEngine.Object asset, string objName, string bundleName)
        {
            // Null assets are ignored, so an existing entry is never cleared through this method.
            if (asset == null) return;
            Dictionary<string, Object> asstDic;
            if (AssetBundleTable.ContainsKey(bundleName))
            {
                asstDic = AssetBundleTable[bundleName];
                if (asstDic.ContainsKey(objName))
                {
                    asstDic[objName] = asset;
                }
                else
                {
                    asstDic.Add(objName, asset);
                }
            }
            else
            {
                asstDic = new Dictionary<string, Object>();
                AssetBundleTable.Add(bundleName, asstDic);
                asstDic.Add(objName, asset);
            }
        }
        /// <summary>
        /// Untyped form of the cache-only lookup: the bundle argument is ignored, and null is
        /// returned if either key is missing.
        /// </summary>
        public static Object GetCacheAsset(AssetBundle bundle, string objName, string bundleName)
        {
            if (AssetBundleTable.ContainsKey(bundleName))
            {
                Dictionary<string, Object> asstDic = AssetBundleTable[bundleName];
                if (asstDic.ContainsKey(objName))
                    return asstDic[objName];
                else return null;
            }
            return null;
        }
        /// <summary>
        /// Starts an async load directly on the bundle. It neither reads nor fills the cache, and
        /// assetBundleName is not used.
        /// </summary>
        public static AssetBundleRequest LoadAssetAsync(AssetBundle bundle, string objName, string assetBundleName = "")
        {
            return bundle.LoadAssetAsync(objName);
        }

        /// <summary>
        /// 从bundle包中加载资源（同步模式）
        /// </summary>

        public static Object LoadAsset(string bundleName, string objName)
        {

            // Resolves the bundle by name and uses that same name as the cache key, so cached
            // entries line up with the name-based GetCacheAsset.
            return LoadAsset(AssetManager.GetBundle(bundleName), objName, bundleName);
        }

        /// <summary>
        /// Unlike the other name-based wrappers, this one checks for a missing bundle, logs an
        /// error and returns null.
        /// </summary>
        public static AssetBundleRequest LoadAssetAsync(string bundleName, string objName)
        {
            AssetBundle bundle = AssetManager.GetBundle(bundleName);
            if (bundle == null)
            {
                UnityEngine.Debug.LogError("Cann't Find Bundle : " + bundleName);
                return null;
            }
            return LoadAssetAsync(bundle, objName, bundleName);
        }
        /// <summary>
        /// Looks up the bundle by name but only consults the cache; the bundle is passed through
        /// and not used.
        /// </summary>
        public static Object GetCacheAsset(string bundleName, string objName)
        {
            return GetCacheAsset(AssetManager.GetBundle(bundleName), objName, bundleName);
        }


        /// <summary>
        /// Typed form of LoadAsset with the same caching rules; it loads with LoadAsset&lt;T&gt;,
        /// so the bundle asset is filtered by type.
        /// </summary>
        public static T LoadAsset<T>(AssetBundle bundle, string objName, string bundleName) where T : UnityEngine.Object
        {
            Dictionary<string, Object> asstDic;
            T obj;
            //已经加载了
            if (AssetBundleTable.ContainsKey(bundleName))
            {
                asstDic = AssetBundleTable[bundleName];
                // Only a missing or destroyed entry causes a reload; a live entry of a different
                // type is not reloaded and instead yields null at the cast below.
                if (!asstDic.ContainsKey(objName)
                    || asstDic[objName] == null)
                {
                    if (bundle != null)
                    {
                        obj = bundle.LoadAsset<T>(objName);
                        if (obj != null)
                        {

                            if (!asstDic.ContainsKey(objName))
                                asstDic.Add(objName, obj);
                            else
                                asstDic[objName] = obj;
                        }
                        else return null; //加载失败
                    }
                    else return null;

                }
                // The as T cast returns null if the cached object is not a T, for example a
                // Texture cached under a name later requested as a Shader.
                return asstDic[objName] as T;
            }
            else
            {
                // As in the untyped overload, a new bundle name gets an empty dictionary before
                // the load is tried.
                asstDic = new Dictionary<string, Object>();
                AssetBundleTable.Add(bundleName, asstDic);
                if (bundle != null)
                {
                    obj = bundle.LoadAsset<T>(objName);
                    if (obj != null)
                    {
                        asstDic.Add(objName, obj);
                        return obj;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Typed async load straight from the bundle; the bundle name is not used and the result is
        /// not cached.
        /// </summary>
        public static AssetBundleRequest LoadAssetAsync<T>(AssetBundle bundle, string objName, string bundleName) where T : UnityEngine.Object
        {
            return bundle.LoadAssetAsync<T>(objName);
        }


        /// <summary>
        /// 从bundle包中加载资源（同步模式）
        /// </summary>
        public static T LoadAsset<T>(string bundleName, string objName) where T : Object
        {

            // SetShader loads its shader through this wrapper, so shaders are cached under the
            // "Weapons/weapon_shader" key.
            return LoadAsset<T>(AssetManager.GetBundle(bundleName), objName, bundleName);
        }
        /// <summary>
        /// The bundle is looked up by name but not used; the result comes only from the cache.
        /// </summary>
        public static T GetCacheAsset<T>(string bundleName, string objName) where T : Object
        {
            return GetCacheAsset<T>(AssetManager.GetBundle(bundleName), objName, bundleName);
        }

        /// <summary>
        /// Resolves the bundle and starts a typed async load, bypassing the cache.
        /// </summary>
        public static AssetBundleRequest LoadAssetAsync<T>(string bundleName, string objName) where T : UnityEngine.Object
        {
            return LoadAssetAsync<T>(AssetManager.GetBundle(bundleName), objName, bundleName);
        }

        /// <summary>
        /// 释放缓存池
        /// </summary>
        public static void CleanPool()
        {
            // Each inner dictionary is cleared before the outer table, dropping the cache's
            // references to every loaded asset; the assets themselves are not unloaded here.
            foreach (var keyVal in AssetBundleTable)
            {
                var asstDic = keyVal.Value;
                asstDic.Clear();
            }
            AssetBundleTable.Clear();
            // Clearing the shader record makes the next SetShader call on any object apply its
            // shader again, even if the name matches.
            shaderDic.Clear();
        }
        /// <summary>
        /// Switches the materials of every SkinnedMeshRenderer under go to the named shader from
        /// the weapon shader bundle, keeping each material's main texture. A ColorBlink component
        /// is added to each renderer first if it does not already have one.
        /// </summary>
        public static void SetShader(GameObject go, string shaderName)
        {
            string preShader = null;
            // Instance IDs are the key, so asking twice for the same shader on the same object
            // returns early; the record is updated before the shader is loaded.
            if (shaderDic.TryGetValue(go.GetInstanceID(), out preShader))
            {
                if (preShader == shaderName)
                    return;
                else shaderDic[go.GetInstanceID()] = shaderName;
            }
            else
            {
                shaderDic[go.GetInstanceID()] = shaderName;
            }
            Shader shader = LoadAsset<Shader>("Weapons/weapon_shader", shaderName);
            // GetComponentsInChildren includes go itself but skips inactive children by default,
            // so renderers under inactive objects keep their old shaders.
            SkinnedMeshRenderer[] skins = go.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer skin in skins)
            {
                // ColorBlink is resolved through AssemblyManager by assembly and type name instead
                // of a direct type reference, and this is repeated for each renderer.
                System.Type componentType = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Render.ColorBlink");
                Component component = null;
                if (skin != null)
                {
                    component = skin.GetComponent(componentType);
                    if (component == null)
                    {
                        component = skin.gameObject.AddComponent(componentType);
                    }
                }
                if (skin != null && component != null)
                {
                    // Reading skin.materials gives this renderer its own material instances, so
                    // the shader change affects only this renderer and not other users of the
                    // shared materials.
                    foreach (Material mat in skin.materials)
                    {
                        // Materials whose shader name contains any of these four substrings are
                        // left untouched.
                        if (!mat.shader.name.Contains("Particle")
                            && !mat.shader.name.Contains("AlphaGlow")
                            && !mat.shader.name.Contains("FrameAnimation")
                            && !mat.shader.name.Contains("UVMove"))
                        {
                            // The texture is saved before the shader is assigned so it can be put
                            // back on the material under the new shader.
                            Texture tmpTexture = mat.mainTexture;

                            //set mainTexture
                            mat.shader = shader;
                            mat.mainTexture = tmpTexture;
                            // Only the diffuse shader resets the tint to white; the transparent
                            // shader keeps the material's existing color.
                            if (shaderName == MobileDiffuse)
                            {
                                mat.color = Color.white;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fades every Image, Outline and Text under go (go itself included) from srcalpha to
        /// toalpha over time seconds, after delay seconds. The defaults fade from invisible to
        /// opaque over one second after a one-second delay.
        /// </summary>
        public static void Fade(GameObject go, float toalpha = 1, float srcalpha = 0, float time = 1, float delay = 1, UnityAction action = null)
        {
            // Captured by every completion callback, so action runs once, when the first tween
            // finishes. If go has none of these components, no tween is made and action never
            // runs.
            bool ActionDone = false;
            Image[] ims = go.GetComponentsInChildren<Image>();
            foreach (Image im in ims)
            {
                // Killing existing tweens on the component first stops an earlier Fade on the same
                // object from fighting this one; completion callbacks of the killed tweens do not
                // run.
                im.DOKill();
                var tmp = im.color;
                // The start alpha is set at once, so during the delay the graphic already shows at
                // srcalpha; only alpha changes, and RGB is kept.
                tmp.a = srcalpha;
                im.color = tmp;
                // For example, with three Images and the defaults, all go to alpha 0 now, begin
                // fading at 1s and finish at about 2s; the first finisher calls action and the
                // others see ActionDone set.
                im.DOFade(toalpha, time).OnComplete(() =>
                {
                    if (action != null && !ActionDone)
                    {
                        action();
                        ActionDone = true;
                    }
                }).SetDelay(delay);
            }
            // Outlines are faded through their effect color's alpha, so an outline fades along
            // with the text or image it surrounds.
            UnityEngine.UI.Outline[] ol = go.GetComponentsInChildren<UnityEngine.UI.Outline>();
            foreach (var item in ol)
            {
                item.DOKill();
                var tmp = item.effectColor;
                tmp.a = srcalpha;
                item.effectColor = tmp;
                // SetDelay and OnComplete configure the same tween, so calling them in a different
                // order than the Image loop gives the same result.
                item.DOFade(toalpha, time).SetDelay(delay).OnComplete(() =>
                {
                    if (action != null && !ActionDone)
                    {
                        action();
                        ActionDone = true;
                    }
                });
            }
            // Text alpha fades with the same timing and shares the once-only callback with the
            // Images and Outlines above.
            Text[] texts = go.GetComponentsInChildren<Text>();
            foreach (Text tx in texts)
            {
                tx.DOKill();
                var tmp = tx.color;
                tmp.a = srcalpha;
                tx.color = tmp;
                tx.DOFade(toalpha, time).OnComplete(() =>
                {
                    if (action != null && !ActionDone)
                    {
                        action();
                        ActionDone = true;
                    }
                }).SetDelay(delay);
            }
        }



    }
}
