using System.Reflection;
using System.Runtime.CompilerServices;
using SSJJ.Login;
using Xunit;

namespace Tests.Login
{
    /// <summary>The rules the character's name rests on (LoginScene): which characters a name may hold, and its length
    /// as the create screen counts it (a platform nickname of at most 12 fills the field).</summary>
    public class LoginRulesTests
    {
        [Fact]
        public void NameTakesLettersDigitsAndCommonHanziOnlyAndHanziCountTwice()
        {
            var scene = (LoginScene)RuntimeHelpers.GetUninitializedObject(typeof(LoginScene));
            var check = typeof(LoginScene).GetMethod("checkNameSymbol", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.True((bool)check.Invoke(scene, new object[] { "英雄Hero9" }));
            Assert.False((bool)check.Invoke(scene, new object[] { "hero 1" }));
            Assert.False((bool)check.Invoke(scene, new object[] { "英雄！" }));
            Assert.False((bool)check.Invoke(scene, new object[] { "héro" }));
            Assert.Equal(6, scene.getStringLen("英雄ab"));
            Assert.Equal(13, scene.getStringLen("六个汉字名字a"));
        }
    }
}
