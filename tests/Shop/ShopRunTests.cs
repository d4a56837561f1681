using System;
using Tests.Start;
using Xunit;
using static Tests.Start.LogAssert;

namespace Tests.Shop
{
    /// <summary>
    /// Jobs: the shop, buying, the warehouse, weapon storage, weapon unlock, recharge and the artifact, from the start command. A
    /// returning player logs in, leaves the welfare screen the lobby opens with (exitBtn) and uses the hall's buttons;
    /// the stand-in lobby server keeps the character's balances (GP 1000, money 0), items and artifact fragments (300).
    /// </summary>
    [Collection("ShopRunTests runs")]
    public class ShopRunTests
    {
        /// <summary>
        /// Runs a returning player to the hall, then types the steps; the run ends at their quit, or, given steps for
        /// the hall's next start (after logging in again), at theirs.
        /// </summary>
        static string RunInHall(string steps, string again = null)
        {
            using (var run = new PlayerRun())
            {
                run.PlayerPrefs("{\"PlayCG\":1,\"NewBieGuideOver\":1}");
                bool inHall = false, inHallAgain = false;
                int lobbies = 0;
                var log = run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 3\ntype nameText tester\nclick OKBtn";
                    if (line.Contains("answer callBackLoginSuccess")) return "wait 2\ntype CreateNameText hero1\nclick CreateOK";
                    if (line.StartsWith("LobbySceneUI come") && !inHall)
                    {
                        inHall = true;
                        return "wait 6\nclick exitBtn\nwait 3\n" + steps + (again == null ? "\nquit" : "");
                    }
                    if (line.StartsWith("[Player] scene Lobby")) lobbies++;
                    // the hall comes back after each screen: the steps for the next login wait for the Lobby loaded again
                    if (line.StartsWith("LobbySceneUI come") && again != null && lobbies == 2 && !inHallAgain)
                    {
                        inHallAgain = true;
                        return "wait 4\n" + again + "\nquit";
                    }
                    return null;
                }, 120);
                // no job of the run throws on its way (the hall's avatar, the lobby's loading)
                int thrown = log.IndexOf("[Exception]", StringComparison.Ordinal);
                Assert.True(thrown < 0, thrown < 0 ? "" : log.Substring(thrown, Math.Min(2000, log.Length - thrown)));
                return log;
            }
        }

        /// <summary>The weapon the hall's avatar holds in the first `show` after position from: the object under its hand's anchor.</summary>
        static string HallWeapon(string log, int from)
        {
            int at = log.IndexOf("\n  players\n", from, StringComparison.Ordinal);
            Assert.True(at >= 0, "no hall avatar shown after position " + from);
            var m = System.Text.RegularExpressions.Regex.Match(log.Substring(at), @"\n( +)WeaponAnchor\n\1  (\S+)\n");
            return m.Success ? m.Groups[2].Value : "";
        }

        [Fact]
        public void ShopListsTheGoodsBuyingTakesThePriceTheWarehouseEquipsItOnTheHallsAvatarAndComparesTheItem()
        {
            // the compare panel's exitBtn goes back to the warehouse, the warehouse's to the hall
            var log = RunInHall(
                "show\nclick ShopBtn\nwait 3\nshow\n" +
                "click 4_105/Child0\nwait 3\nclick PriceView/BuyButton\nwait 2\nshow\nclick equipButton\nwait 2\nclick exitBtn\nwait 2\n" +
                "click 1_101/Child0/BuyButton\nwait 2\nclick Price1/buybtn\nwait 2\nshow\nclick popBG\nwait 1\nclick exitBtn\nwait 2\n" +
                "click 1_102/Child0/BuyButton\nwait 2\nclick Price1/buybtn\nwait 2\nclick popSayYes_Money\nwait 2\nshow\n" +
                "click notifyPanelTwoButton/right\nwait 1\nclick Price1/buybtn\nwait 2\nclick popSayYes_Gold\nwait 2\nshow\n" +
                "click popBG\nwait 1\nclick exitBtn\nwait 2\nclick exitBtn\nwait 3\nclick equipBtn\nwait 3\nclick 3/ClickBtn\nwait 2\nshow\nclick 3/Compare\nwait 3\nshow\n" +
                "click exitBtn\nwait 3\nclick exitBtn\nwait 3\nclick SettingBtn\nwait 2\nclick QuitButton", "show");
            // the shop's goods table: the server's goods with their prices
            AssertInOrder(log, "[Player] click LobbyUI/ShopBtn", "  WeaponShop2UI", "GoodsTablePanel", "1_101", "Text text=\"300\"", "1_102", "Text text=\"50\"");
            // a pack's detail from its row, bought with GP: the server takes its price (GP 1000 - 200)
            AssertInOrder(log, "[Player] click WeaponShop2UI/Child0/GoodsTablePanel/Main/Scroll View/Viewport/Content/4_105/Child0",
                "[GameServer.Lobby] buy 105 tier 1: bought for 200", "GPText text=\"800\"", "PackageOrSuitInfoPanel", "Tital text=\"USP手枪\"", "Price text=\"200\"");
            // and the panel of what it gave, whose equip sends the given item's storage id
            AssertInOrder(log, "[GameServer.Lobby] buy 105 tier 1", "goodsInfo text=\"USP手枪 永久\"", "equipButton [button]", "[GameServer.Lobby] equip 2 (item 9)");
            // the pack's contents (tpl_shop_pack 1101: the USP, storage id 2) are in the warehouse, equipped
            AssertInOrder(log, "[Player] click LobbyUI/equipBtn", "  WarehouseUI", "WeaponPanel", "2 [button]", "Child0 text=\"USP手枪\"", "Bag text=\"(1)\"");
            // a weapon's detail, bought with GP: the top bar shows the new balance, the bought-item panel opens
            AssertInOrder(log, "[GameServer.Lobby] buy 101 tier 1: bought for 300", "GPText text=\"500\"", "newBuyConfirmPanel(Clone)");
            // a money good with no money: the code's own shortage question, and no purchase reaches the server;
            // paid in gold instead, the server takes it from the gold
            // (the server's own log lines may come before the click's, so they are ordered against the shows)
            AssertInOrder(log, "buyConfirmPanel2(Clone)/popSayYes_Money", "notifyText text=\"钻石不足，是否前往充值？\"",
                "[GameServer.Lobby] buy 102 tier 1: bought for 50", "GoldText text=\"950\"", "moneyText text=\"0\"");
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "buy 102 tier"));
            // the warehouse lists the bought weapon (storage id 3); equipping it calls the server and shows its bag
            AssertInOrder(log, "[Player] click LobbyUI/equipBtn", "[GameServer.Lobby] equip 3 (item 5)",
                "  WarehouseUI", "WeaponPanel", "3 [button]", "Bag text=\"(1)\"");
            // weapon compare from that weapon: its name and stats
            AssertInOrder(log, "[Player] click WarehouseUI/Child0/WeaponPanel/Child0/Child0/3/Compare", "WeaponComparePanel(Clone)",
                "WeaponUp", "weaponName text=\"步枪\"", "Text text=\"弹夹\"", "bullet text=\"30/90\"", "Text text=\"威力\"");
            // the hall's avatar holds the equipped weapon: the default pistol, then the rifle equipped in the warehouse
            AssertInOrder(log, "[GameServer.Lobby] equip 3 (item 5)", "  players", "HaBoAv8(Clone)", "WeaponAnchor");
            Assert.Equal("usp45", HallWeapon(log, 0));
            Assert.Equal("weapon5", HallWeapon(log, log.IndexOf("[GameServer.Lobby] equip 3 (item 5)", StringComparison.Ordinal)));
            // logged in again, the server's bags hold the equipped weapon, and so does the avatar
            Assert.Equal("weapon5", HallWeapon(log, log.LastIndexOf("[Player] scene Lobby", StringComparison.Ordinal)));
        }

        [Fact]
        public void RechargeStaysUnpaidArtifactCastsForItsCostWeaponStorageDrawsForItsCostAndWeaponUnlockGivesItsWeapon()
        {
            var log = RunInHall(
                "click MoneyIcon\nwait 2\nclick recharge_btn_1\nwait 3\nshow\nclick recharge_close_btn\nwait 1\n" +
                "click ArtifactBtn\nwait 3\nclick ReceiveButton\nwait 3\nshow\nclick ReceiveButton\nwait 2\n" +
                "click exitBtn\nwait 3\nclick WeaponStorageBtn\nwait 3\nshow\nclick buy1Btn\nwait 1\nclick BuyAlert/AlertBg/OK\nwait 2\nshow\n" +
                "click notifyPanelTwoButton/right\nwait 1\nclick SilverBtn\nwait 3\nclick buy1Btn\nwait 1\nclick BuyAlert/AlertBg/OK\nwait 3\n" +
                "click okBtn\nwait 2\nshow\nclick exitBtn\nwait 2\n" +
                "click changeAvatar\nwait 1\nclick btn_Avatar\nwait 2\nclick CharacterBtn\nwait 2\nclick LvRBtn\nwait 2\nshow\n" +
                "click weaponItem1\nwait 1\nclick chainImg\nwait 1\nclick weaponItem0\nwait 1\nclick chainImg\nwait 2\nshow\n" +
                "click popBG\nwait 1\nclick exitBtn\nwait 3\nclick equipBtn\nwait 3\nshow");
            // money is bought through the payment stand-in, which answers unpaid: the balance stays 0
            AssertInOrder(log, "[Player] click LobbyUI/MoneyIcon", "payment of 30 for product 1002 : unpaid",
                "\"code\":1", "moneyText text=\"0\"");
            // the recharge items' bonus: the sign, then the amount
            AssertInOrder(log, "[Player] click LobbyUI/MoneyIcon", "  RechargeUI(Clone)", "item1", "diamond_num_1 text=\"+30\"");
            // artifact: casting takes its 300 fragments and gives the pool's first good; the next costs 500
            AssertInOrder(log, "[Player] click LobbyUI/ArtifactBtn", "[GameServer.Lobby] casting artifact 1: gives 261, fragments left 0",
                "  ArtifactUI", "CostText text=\"500\"", "BalanceText text=\"碎片:0\"");
            // with too few fragments the code opens its fragment panel instead of casting
            int second = log.LastIndexOf("ArtifactCastingPanel/OptionPanel/ReceiveButton", StringComparison.Ordinal);
            Assert.Contains("callRemote getMultipleActInfo", log.Substring(second));
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "casting artifact 1:"));
            // weapon storage: the gold box's energy and its super row of tpl_weapon_storage; a draw without the money
            // for its crystals is refused with the code's question, the silver box's is paid in gold (30) and gives its row
            AssertInOrder(log, "answer callBackGetWeaponStorageInfo", "  WeaponStorageUI", "energy text=\"能量：0\"",
                "reviewGird", "roleName text=\"黄金M4A1   永久\"", "[GameServer.Lobby] lucky draw type 5: refused",
                "notifyText text=\"钻石不足，是否前往充值？\"", "[GameServer.Lobby] lucky draw type 1: gives rows 1 for gold 30, money 0, energy 10",
                "GoldText text=\"970\"", "energy text=\"能量：10\"", "roleName text=\"<size=24><color=#ffffffff>步枪 7天</color></size>\"");
            // weapon unlock at level 1: the level-10 row is not reached (the code's label, nothing sent), the level-1 row
            // is unlocked and its pack's rifle shows in the warehouse
            AssertInOrder(log, "[Player] click LobbyUI/changeAvatar", "click UserInfoUI(Clone)/closeBtnAn/panel1/LvRBtn",
                "  WeaponUnlockUI", "WeaponName text=\"步枪\"", "weaponItem0 [button]", "name text=\"步枪\"", "state1",
                "weaponItem1 [button]", "state3", "Text text=\"10级解锁\"", "[GameServer.Lobby] weapon unlock 1: gives pack 1001",
                "goodsInfo text=\"步枪 3天\"", "  WeaponUnlockUI", "weaponItem0 [button]", "state2",
                "  WarehouseUI", "4 [button]", "Child0 text=\"步枪\"", "Time text=\"3天\"");
            Assert.DoesNotContain("weapon unlock 2", log);
        }
    }
}
