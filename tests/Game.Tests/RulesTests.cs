using Assets.Scripts;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RulesTests
    {
        [Fact]
        public void UpdateLevelResultKeepsTheBetterResult()
        {
            PlayerPrefs.Open(null);
            PlayerPrefs.SetInt("MaxLevel", 3);
            var settings = new GameObject().AddComponent<GameSettings>();
            settings.LoadSetting();

            settings.UpdateLevelResult(1, 3);
            settings.UpdateLevelResult(1, 1);

            Assert.Equal(3, settings.GetStarCount(1));
            Assert.Equal(3, PlayerPrefs.GetInt("Level_1"));
            Assert.Equal(0, settings.GetStarCount(4));
        }
    }
}
