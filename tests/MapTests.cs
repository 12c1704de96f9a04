/*
 * Drives the meta-map tutorials through profile changes and ECS entities, then compares the hints
 * that Play collected. Each test sets tutorial step bits, wallet amounts, building levels, level
 * results or entity components, and runs game time. NUnit runs the base class SetUp first, so the
 * scene is loaded before this class's SetUp marks Meta1 done and caches the controller and build
 * window. The profile outlives a scene reload, which is how tests check that a hint never repeats.
 */
using FarmFrenzy.Core.Meta;
using FarmFrenzy.Core.Profiles;
using FarmFrenzy.Example;
using FarmFrenzy.MetaMap;
using FarmFrenzy.MetaMap.MetaMap;
using FarmFrenzy.MetaMap.MetaMap.Coin;
using FarmFrenzy.MetaMap.MetaMap.MetaBuildings;
using FarmFrenzy.Tutorial;
using NUnit.Framework;
using Unity.Entities;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FarmFrenzy.Tests
{
    public class MapTests : SceneTests
    {
        /// <summary>
        /// Position of the build window's buy button, where several tutorials end by pointing.
        /// </summary>
        private const string BuildBuyButton = "(0.00, -250.00, 0.00)";

        /// <summary>
        /// Belongs to the loaded scene; a reload makes new objects, so a test that reloads must
        /// fetch it again.
        /// </summary>
        private MetaMapController _controller;
        private MetaBuildingBuildWindow _buildWindow;

        protected override string Scene => Scenes.MetaMap;

        // Unless a test says otherwise, the player is past the first map tutorial.
        [SetUp]
        public void FinishFirstTutorial()
        {
            // Four step bits are set, which these tests treat as a finished Meta1.
            Profile.Tutorials.SetStep(TutorialSteps.Meta1, 0b1111);
            _controller = Object.FindObjectOfType<MetaMapController>();
            // Resources also finds components on inactive objects; the tests turn this window on
            // themselves.
            _buildWindow = Resources.FindObjectsOfTypeAll<MetaBuildingBuildWindow>()[0];
        }

        [Test]
        public void Meta1WelcomesANewPlayerPointsAtTheHouseThenAtTheBuyButtonAndNeverRepeats()
        {
            // Zero clears every Meta1 step bit, giving a new player.
            Profile.Tutorials.SetStep(TutorialSteps.Meta1, 0);

            Assert.That(Play(), Is.EqualTo(new[]
            {
                "dialog_meta1_1, no arrow",
                "dialog_meta1_2, no arrow",
                "tutorial_meta1_2, arrow Up at (10.00, 5.00, 0.00)",
            }));
            // Opening the build window moves the Meta1 arrow from the house to the buy button; the
            // 2 s run shows just that hint.
            _buildWindow.gameObject.SetActive(true);
            Assert.That(Play(2f), Is.EqualTo(new[] { "tutorial_meta1_2, arrow Up at " + BuildBuyButton }));

            // The reload rebuilds the scene but keeps the profile, so the saved steps keep Meta1
            // from showing again even with the window open.
            SceneManager.LoadScene(Scenes.MetaMap);
            Resources.FindObjectsOfTypeAll<MetaBuildingBuildWindow>()[0].gameObject.SetActive(true);
            Assert.That(Play(), Is.Empty);
        }

        [Test]
        public void NoHintShowsWhileTheBottomBarIsHidden()
        {
            Profile.Tutorials.SetStep(TutorialSteps.Meta1, 0);
            // Every other trigger is met here (coins, stars, a built house and all levels done),
            // so an empty result can only come from the hidden bottom bar.
            Profile.ProfileWallet.Coins = 10000;
            Profile.ProfileWallet.PurpleStars = 7;
            Profile.ProfileUpgrades.MetaBuildingLevels.SetValue(MetaBuilding.House, 1);
            for (var level = 0; level < Profile.ProfileLevels.LevelResults.Length; level++)
            {
                Profile.ProfileLevels.LevelResults[level] = LevelResult.Done;
            }

            _controller.MetaScreenBottom.gameObject.SetActive(false);
            Assert.That(Play(), Is.Empty);
            // Once the bar is back, 1 s of play is enough for the first Meta1 dialog.
            _controller.MetaScreenBottom.gameObject.SetActive(true);
            Assert.That(Play(1f), Is.EqualTo(new[] { "dialog_meta1_1, no arrow" }));
        }

        [Test]
        public void Meta2PointsAtTheGardenOnceTheHouseIsBuilt()
        {
            // A house at level 1 opens Meta2, which points at the garden and then at the buy
            // button.
            Profile.ProfileUpgrades.MetaBuildingLevels.SetValue(MetaBuilding.House, 1);

            Assert.That(Play(), Is.EqualTo(new[]
            {
                "tutorial_meta2_1, arrow Up at (20.00, 5.00, 0.00)",
                "tutorial_meta2_1, arrow Up at " + BuildBuyButton,
            }));
        }

        [Test]
        public void Meta3PointsAtTheDuckHouseOnceTheGardenIsBuiltThenClosesWhenItIsBuilt()
        {
            Profile.ProfileUpgrades.MetaBuildingLevels.SetValue(MetaBuilding.Garden, 1);
            // The map's buildings are its first entities, in MetaBuilding order.
            var duckHouse = new Entity((int)MetaBuilding.DuckHouse + 1);
            var entityManager = World.DefaultGameObjectInjectionWorld.EntityManager;
            // While the duck-house entity carries MetaBuildingAppearData, Meta3 shows nothing;
            // removing it releases the hints.
            entityManager.AddComponentData(duckHouse, new MetaBuildingAppearData());
            Assert.That(Play(1f), Is.Empty);

            entityManager.RemoveComponent<MetaBuildingAppearData>(duckHouse);
            Assert.That(Play(), Is.EqualTo(new[]
            {
                "tutorial_meta3_1, arrow Up at (30.00, 5.00, 0.00)",
                "tutorial_meta3_1, arrow Up at " + BuildBuyButton,
            }));

            // Building the duck house ends Meta3 with its closing dialog.
            Profile.ProfileUpgrades.MetaBuildingLevels.SetValue(MetaBuilding.DuckHouse, 1);
            Assert.That(Play(), Is.EqualTo(new[] { "dialog_meta3_2, no arrow" }));
        }

        [Test]
        public void Meta4LeadsFromASettledCoinThroughTheShop()
        {
            // Meta3 bits 0 and 1 are set, which lets Meta4 start.
            Profile.Tutorials.SetStep(TutorialSteps.Meta3, 0b11);
            var entityManager = World.DefaultGameObjectInjectionWorld.EntityManager;
            // The coin carries its Transform as a managed component, so the first Meta4 arrow
            // lands on the coin's position (12, 8, 0).
            var coin = entityManager.CreateEntity();
            var coinTransform = new GameObject("Coin").transform;
            coinTransform.position = new Vector3(12f, 8f, 0f);
            entityManager.AddComponentObject(coin, coinTransform);
            entityManager.AddComponentData(coin, new CoinData());
            entityManager.AddComponentData(coin, new CoinAppearData());
            // While CoinAppearData remains, the coin does not count as settled and no hint shows.
            Assert.That(Play(1f), Is.Empty);

            entityManager.RemoveComponent<CoinAppearData>(coin);
            Assert.That(Play(), Is.EqualTo(new[]
            {
                "tutorial_meta4_1, arrow Up at (12.00, 8.00, 0.00)",
                "tutorial_meta4_2, arrow Down at (360.00, -400.00, 0.00)",
            }));

            // The player leaves the map and comes back before opening the shop.
            SceneManager.LoadScene(Scenes.MetaMap);
            // The reload replaced every scene object, so the controller is looked up again; the
            // tour resumes at step 3, so progress was kept in the profile.
            _controller = Object.FindObjectOfType<MetaMapController>();

            // Opening the shop walks through steps 3 to 8, and step 8 stays open.
            _controller.MainShopWindow.gameObject.SetActive(true);
            Assert.That(Play(), Is.EqualTo(new[]
            {
                "tutorial_meta4_3, no arrow",
                "tutorial_meta4_4, arrow Down at (-200.00, 100.00, 0.00)",
                "tutorial_meta4_5, arrow Down at (-100.00, 100.00, 0.00)",
                "tutorial_meta4_6, arrow Down at (0.00, 100.00, 0.00)",
                "tutorial_meta4_7, arrow Down at (100.00, 100.00, 0.00)",
                "tutorial_meta4_8, arrow Down at (200.00, 60.00, 0.00)",
            }));

            _controller.MainShopWindow.gameObject.SetActive(false);
            // With the upgrade details window open instead, step 8 moves its arrow to (0, -150,
            // 0).
            _controller.BuildingUpgradeDetailsWindow.gameObject.SetActive(true);
            Assert.That(Play(1f), Is.EqualTo(new[] { "tutorial_meta4_8, arrow Down at (0.00, -150.00, 0.00)" }));

            _controller.BuildingUpgradeDetailsWindow.gameObject.SetActive(false);
            // Back in the shop, step 9 ends the tour without an arrow.
            _controller.MainShopWindow.gameObject.SetActive(true);
            Assert.That(Play(1f), Is.EqualTo(new[] { "tutorial_meta4_9, no arrow" }));
        }

        [Test]
        public void Meta5ShowsHowToBuyADuckOnceTheCoinsCoverItsPrice()
        {
            // One coin short of the duck price at index 1 shows nothing for 1 s; one more coin
            // meets the price and Meta5 begins.
            Profile.ProfileWallet.Coins = MetaConfig.GetAnimalPriceArray(MetaBuilding.DuckHouse)[1] - 1;
            Assert.That(Play(1f), Is.Empty);

            Profile.ProfileWallet.Coins++;
            Assert.That(Play(), Is.EqualTo(new[]
            {
                "tutorial_meta5_1, arrow Up at (30.00, 5.00, 0.00)",
                "tutorial_meta5_1, arrow Up at (0.00, -200.00, 0.00)",
                "tutorial_meta5_2, no arrow",
                "dialog_meta5_3, no arrow",
            }));
        }

        /// <summary>
        /// The level argument is a zero-based index into LevelResults, so 24 marks level 25, whose
        /// dialogs carry the meta25 keys.
        /// </summary>
        [TestCase(24, "dialog_meta25_1", "dialog_meta25_2")]
        [TestCase(29, "dialog_meta30_1")]
        [TestCase(35, "dialog_meta36_1")]
        [TestCase(41, "dialog_meta42_1")]
        [TestCase(47, "dialog_meta48_1")]
        [TestCase(55, "dialog_meta56_1")]
        [TestCase(61, "dialog_meta62_1")]
        [TestCase(89, "dialog_meta90_1")]
        [TestCase(109, "dialog_meta110_1")]
        public void FinishingALevelShowsItsDialogsOnce(int level, params string[] dialogs)
        {
            Profile.ProfileLevels.LevelResults[level] = LevelResult.Done;

            // Each dialog shows once: a second run and a reload of the map both show nothing.
            Assert.That(Play(), Is.EqualTo(System.Array.ConvertAll(dialogs, d => d + ", no arrow")));
            Assert.That(Play(), Is.Empty);
            SceneManager.LoadScene(Scenes.MetaMap);
            Assert.That(Play(), Is.Empty);
        }

        [Test]
        public void Level36DialogStillShowsAfterTheLevel30Dialog()
        {
            Profile.ProfileLevels.LevelResults[29] = LevelResult.Done;
            Assert.That(Play(), Is.EqualTo(new[] { "dialog_meta30_1, no arrow" }));

            // Having seen the level-30 dialog does not block the level-36 one.
            Profile.ProfileLevels.LevelResults[35] = LevelResult.Done;
            Assert.That(Play(), Is.EqualTo(new[] { "dialog_meta36_1, no arrow" }));
        }

        [Test]
        public void PurpleStarsPointAtTheDogHouseFromSevenStars()
        {
            // Six stars are below the threshold; seven points at the dog house and then at the buy
            // button.
            Profile.ProfileWallet.PurpleStars = 6;
            Assert.That(Play(1f), Is.Empty);

            Profile.ProfileWallet.PurpleStars = 7;
            Assert.That(Play(), Is.EqualTo(new[]
            {
                "tutorial_meta_purple_stars_1, arrow Up at (40.00, 5.00, 0.00)",
                "tutorial_meta_purple_stars_2, arrow Up at " + BuildBuyButton,
            }));
        }
    }
}
