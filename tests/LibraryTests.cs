using FarmFrenzy.Core.Meta;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.SceneManagement;
using ValreVo.EnumedArray;
using ValreVo.SceneField;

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
            Assert.That(array.GetValue(2), Is.EqualTo("ducks"));
            Assert.That(array.GetValue(MetaBuilding.House), Is.EqualTo("house"));
        }

        [Test]
        public void LoadSceneOnStartLoadsItsSceneAfterTheDelayedFrames()
        {
            EngineHost.Reset();
            EngineHost.RegisterScene("Next", () => { });
            EngineHost.RegisterScene("Boot", () =>
            {
                var sceneField = new SceneField();
                EngineHost.SetField(sceneField, "m_SceneName", "Next");
                var loader = new GameObject("Loader").AddComponent<LoadSceneOnStart>();
                EngineHost.SetField(loader, "sceneToLoad", sceneField);
                EngineHost.SetField(loader, "framesDelay", 2);
            });
            SceneManager.LoadScene("Boot");

            EngineHost.RunFrames(2);
            Assert.That(EngineHost.ActiveScene, Is.EqualTo("Boot"));
            EngineHost.RunFrames();
            Assert.That(EngineHost.ActiveScene, Is.EqualTo("Next"));
        }
    }
}
