/*
 * Checks small lobby helpers directly, with no scene or server: which warehouse tab opens for
 * received items, how expiry warnings are stored, how the web view's back and forward history
 * behaves, and which sound an animation plays. Each test builds its own object, so the tests share
 * no state.
 */
using System.Collections;
using SSJJ.Lobby;
using SSJJ.Model;
using SSJJ.Sound;
using Xunit;

namespace Tests.Lobby
{
    public class WarehouseProxyTests
    {
        [Fact]
        public void ReceivedStuffOpensTheExtrasTabOnlyForExtras()
        {
            var proxy = new WarehouseProxy();
            // The test expects the second argument to choose the tab when the first is 3: with 55
            // the tab stays 3, and with 40 it moves to 4. A first argument of 2 keeps tab 2, and
            // the sub-tab starts at 0.
            proxy.initWareHoursePara(3, 55);
            Assert.Equal(3, proxy.TypeIndex);
            proxy.initWareHoursePara(3, 40);
            Assert.Equal(4, proxy.TypeIndex);
            proxy.initWareHoursePara(2, 7);
            Assert.Equal(2, proxy.TypeIndex);
            Assert.Equal(0, proxy.SubTypeIndex);
        }

        [Fact]
        public void ExpiredWarningReplacesTheEarlierOne()
        {
            var proxy = new WarehouseProxy();
            // Ids may come as ints or strings, and each call replaces the whole list rather than
            // adding to it. After the second call only 13 is left, stored as a long, and null
            // leaves the list empty.
            proxy.saveStorageExpiredWarn(new ArrayList { 11, "12" });
            proxy.saveStorageExpiredWarn(new ArrayList { 13 });
            Assert.Equal(new long[] { 13 }, proxy.StorageExpiredWarn.ToArray());
            proxy.saveStorageExpiredWarn(null);
            Assert.Empty(proxy.StorageExpiredWarn);
        }
    }

    public class WebViewManagerTests
    {
        [Fact]
        public void OpeningAPageDropsTheForwardHistory()
        {
            var web = new WebViewManager();
            web.OpenUrl("http://127.0.0.1:18080/a");
            web.OpenUrl("http://127.0.0.1:18080/b");
            // Going back from b returns to a and keeps b as a forward page. Opening c then clears
            // the forward history while a stays reachable with Back.
            web.Back();
            Assert.True(web.canForward());
            Assert.Equal("http://127.0.0.1:18080/a", web.url);
            web.OpenUrl("http://127.0.0.1:18080/c");
            Assert.False(web.canForward());
            Assert.True(web.canBack());
            // Closing clears the back history as well as the open flag.
            web.Close();
            Assert.False(web.canBack());
            Assert.False(web.isOpen);
        }
    }

    public class LobbySoundTests
    {
        [Fact]
        public void WeaponAnimationsMapToTheirSounds()
        {
            Assert.Equal("fire", SoundManager.AnimIDMappedToSoundName(AnimationConstant.TORSO_ATTACK));
            Assert.Equal("fire2", SoundManager.AnimIDMappedToSoundName(AnimationConstant.TORSO_SECONDARY_ATTACK));
            Assert.Equal("reload", SoundManager.AnimIDMappedToSoundName(AnimationConstant.TORSO_RELOAD2));
            // An animation with no sound maps to an empty string rather than null.
            Assert.Equal("", SoundManager.AnimIDMappedToSoundName(AnimationConstant.LEGS_RUN));
        }
    }
}
