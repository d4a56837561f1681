/*
 * Extension methods that set a GameObject's Text label to a weapon's display name and tint it
 * through its Gradient component. SetColorName(string) finds the weapon by codeName in the shop
 * template table and falls back to a fixed name list. The colour-ID overloads map IDs 1 to 5 to
 * top and bottom colour pairs and add a Gradient if absent. SetColorNameWithOutline also adds a
 * black Outline.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using SSJJ.Model;
namespace SSJJ.UI
{
    public static class WeaponNameColor
    {
        //自动取得名字
        public static void SetColorName(this GameObject g, string weaponName)
        {
            //服务器id变化了 导致codename不同的可能性很多（如普通类型的翻译名称改变），
            //所以在客户端，只用codename做关联
            Dictionary<int, TplShopWeaponItem> t = TplManager.Instance.getShopWeapon();
            // A linear scan of every shop entry, where the first matching codeName wins. The
            // GameObject needs a Text component, since GetComponent returns null otherwise.
            foreach (var item in t)
            {
                if (item.Value.codeName.Equals(weaponName))
                {
                    g.GetComponent<Text>().text = item.Value.name;
                    SetColorName(g, item.Value.color);
                    return;
                }
            }
            // No shop entry matched, so the name comes from the fixed list.
            SetColorName_NoShop(weaponName, g);
        }

        //根据颜色ID设置颜色
        public static void SetColorName(this GameObject g, int colorID)
        {
            // Reuses an existing Gradient, so repeated calls just recolour it.
            Gradient GrdUsd = g.GetComponent<Gradient>();
            if (GrdUsd == null) GrdUsd = g.AddComponent<Gradient>();
            // Any ID outside 1 to 5, including 0 and negatives, falls through to the final pair.
            if (colorID == 1)
            {
                //绿色
                GrdUsd.topColor = getColor(0x3DBC46);
                GrdUsd.bottomColor = getColor(0x0D8B15);
            } else if (colorID == 2) {
                //蓝色
                GrdUsd.topColor = getColor(0x67BCF7);
                GrdUsd.bottomColor = getColor(0x67BCF7);
            } else if (colorID == 3) {
                //传奇
                GrdUsd.topColor = getColor(0xDA7AE5);
                GrdUsd.bottomColor = getColor(0x8F4C91);
            } else if (colorID == 4) {
                GrdUsd.topColor = getColor(0xEFA86E);
                GrdUsd.bottomColor = getColor(0xE97850);
            } else if (colorID == 5) {
                GrdUsd.topColor = getColor(0xFCD77C);
                GrdUsd.bottomColor = getColor(0xF9B25A);
            } else {
                //白色
                GrdUsd.topColor = getColor(0xCACACA);
                GrdUsd.bottomColor = getColor(0xCFCFCF);
            }
        }

        //根据颜色ID设置颜色 带描边
        public static void SetColorNameWithOutline(this GameObject g, int colorID)
        {
            Gradient GrdUsd = g.GetComponent<Gradient>();
            if (GrdUsd == null) GrdUsd = g.AddComponent<Gradient>();
            if (colorID == 1)
            {
                //绿色
                GrdUsd.topColor = getColor(0x3DBC46);
                GrdUsd.bottomColor = getColor(0x0D8B15);
            } else if (colorID == 2) {
                //蓝色
                GrdUsd.topColor = getColor(0x67BCF7);
                GrdUsd.bottomColor = getColor(0x67BCF7);
            } else if (colorID == 3) {
                //传奇
                GrdUsd.topColor = getColor(0xDA7AE5);
                GrdUsd.bottomColor = getColor(0x8F4C91);
            } else if (colorID == 4) {
                GrdUsd.topColor = getColor(0xEFA86E);
                GrdUsd.bottomColor = getColor(0xE97850);
            } else if (colorID == 5) {
                GrdUsd.topColor = getColor(0xFCD77C);
                GrdUsd.bottomColor = getColor(0xF9B25A);
            } else {
                //白色
                GrdUsd.topColor = getColor(0xCACACA);
                GrdUsd.bottomColor = getColor(0xCFCFCF);
            }

            // Beyond the gradient, which matches SetColorName case for case, this ensures an
            // Outline exists and makes it black.
            Outline outline = g.GetComponent<Outline>();
            if (outline == null) outline = g.AddComponent<Outline>();
            outline.effectColor = Color.black;
        }


        //设置黑色武器的名称颜色
        private static void SetColorName_NoShop(string weaponName, GameObject g)
        {
            // Every name here, known or not, gets colour ID 3, and an unknown name gets an empty
            // label.
            if (weaponName == "mechfar")
            {
                g.GetComponent<Text>().text = "火神导弹发射器";
                SetColorName(g, 3);
            } else if (weaponName == "mechnear") {
                g.GetComponent<Text>().text = "AQM战术光束剑";
                SetColorName(g, 3);
            } else if (weaponName == "doun") {
                g.GetComponent<Text>().text = "疾风体";
                SetColorName(g, 3);
            } else if (weaponName == "twine") {
                g.GetComponent<Text>().text = "缠绕体";
                SetColorName(g, 3);
            } else if (weaponName == "phantom") {
                g.GetComponent<Text>().text = "魅影";
                SetColorName(g, 3);
            } else if (weaponName == "petrified") {
                g.GetComponent<Text>().text = "石化体";
                SetColorName(g, 3);
            } else if (weaponName == "death") {
                g.GetComponent<Text>().text = "死神";
                SetColorName(g, 3);
            } else if (weaponName == "queen") {
                g.GetComponent<Text>().text = "女王";
                SetColorName(g, 3);
            } else  if (weaponName == "death_ray") {
                g.GetComponent<Text>().text = "死亡射线";
                SetColorName(g, 3);
            } else {
                g.GetComponent<Text>().text = "";
                SetColorName(g, 3);
            }
        }

        



        /// <summary>
        /// Unpacks a 0xRRGGBB int into a Color with alpha 1, dividing each byte by 255: for
        /// example, 0xFF8000 gives r 1, g 128/255 ≈ 0.50 and b 0.
        /// </summary>
        private static Color getColor(int c)
        {
            float r = (float)(c >> 16) / 255;
            float g = (float)((c >> 8) & 0xFF) / 255;
            float b = (float)(c & 0xFF) / 255;
            return new Color(r, g, b);
        }
    }
}
