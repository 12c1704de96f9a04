/*
 * Checks two pieces outside the scene tests: EnumedArray's one slot per enum member, and the boot
 * scene's delayed switch to the map.
 */
using FarmFrenzy.Core.Meta;
using FarmFrenzy.Example;
using FarmFrenzy.Level;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.SceneManagement;
using ValreVo.EnumedArray;

namespace FarmFrenzy.Tests
{
    public class LibraryTests
    {
        [Test]
        public void EnumedArrayHasOneSlotPerMemberReadBackByMemberAndIndex()
        {
            var array = EnumedArray<string, MetaBuilding>.Create();
            array.SetValue(MetaBuilding.DuckHouse, "ducks");
            array.SetValue(0, "house");

            Assert.That(array.Length, Is.EqualTo(5));
            // MetaBuilding has five members, with House at index 0 and DuckHouse at index 2, so a
            // value set by member reads back by index and the reverse.
            Assert.That(array.GetValue(2), Is.EqualTo("ducks"));
            Assert.That(array.GetValue(MetaBuilding.House), Is.EqualTo("house"));
        }

        [Test]
        public void LoadSceneOnStartLoadsItsSceneAfterTheDelayedFrames()
        {
            EngineHost.Reset();
            // The boot scene's loader waits 3 frames.
            Scenes.Register(Scenes.MetaMap, new LevelState(), Program.CreateMetaConfig());
            SceneManager.LoadScene(Scenes.Boot);

            // After 3 frames the boot scene is still active; the map replaces it on the fourth.
            EngineHost.RunFrames(3);
            Assert.That(EngineHost.ActiveScene, Is.EqualTo(Scenes.Boot));
            EngineHost.RunFrames();
            Assert.That(EngineHost.ActiveScene, Is.EqualTo(Scenes.MetaMap));
        }
    }
}
