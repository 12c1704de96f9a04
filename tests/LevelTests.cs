/*
 * Checks the level-scene tutorials for a player starting out. Each test picks a level by its
 * zero-based index, optionally flips the LevelState or opens a window, then compares the hints
 * that Play collected as "key, arrow direction at position". On level 8 the hints stop until the
 * plane window opens, and they are saved as step bits in the profile. Levels other than 8 and 9
 * lose both tutorial components.
 */
using FarmFrenzy.Example;
using FarmFrenzy.LevelUI.Delivery.Plane;
using FarmFrenzy.Tutorial;
using NUnit.Framework;
using UnityEngine;

namespace FarmFrenzy.Tests
{
    public class LevelTests : SceneTests
    {
        protected override string Scene => Scenes.Level;

        [Test]
        public void Level8PointsAtTheBuildingButtonThePlaneThenThePlaneOrderOnce()
        {
            // SelectedLevel counts from zero, so 7 is the level whose hints carry the level8 keys.
            Profile.ProfileLevels.SelectedLevel = 7;
            Assert.That(Play(), Is.EqualTo(new[]
            {
                "tutorial_level8_1, arrow Up at (0.00, -300.00, 0.00)",
                "tutorial_level8_2, arrow Down at (40.00, 30.00, 0.00)",
            }));

            // The window is reached through Resources because Object.FindObjectOfType skips
            // inactive objects; turning it on is what the step-3 hints wait for.
            Resources.FindObjectsOfTypeAll<PlaneDeliveryWindow>()[0].gameObject.SetActive(true);
            Assert.That(Play(), Is.EqualTo(new[]
            {
                "tutorial_level8_3, arrow Up at (-100.00, -60.00, 0.00)",
                "tutorial_level8_3, arrow Up at (0.00, -200.00, 0.00)",
            }));
            // Steps 0, 1, 3 and 4 are saved as bits; step 2 stays open.
            Assert.That(Profile.Tutorials.GetStep(TutorialSteps.Level8), Is.EqualTo(0b11011));
        }

        [Test]
        public void Level9PointsAtTheSecondaryButtonThenAtTheMilkAnimal()
        {
            Profile.ProfileLevels.SelectedLevel = 8;
            Assert.That(Play(), Is.EqualTo(new[]
            {
                "tutorial_level9_1, arrow Up at (100.00, -350.00, 0.00)",
                "tutorial_level9_2, arrow Down at (-30.00, 0.00, 0.00)",
            }));
        }

        [Test]
        public void OtherLevelsRemoveTheLevelTutorials()
        {
            Profile.ProfileLevels.SelectedLevel = 3;
            Assert.That(Play(), Is.Empty);
            // Outside levels 8 and 9 the tutorial components are gone from the scene, not merely
            // silent.
            Assert.That(Object.FindObjectOfType<TutorialLevel8>(), Is.Null);
            Assert.That(Object.FindObjectOfType<TutorialLevel9>(), Is.Null);
        }

        [Test]
        public void NoLevelHintShowsBeforeTheLevelHasStarted()
        {
            Profile.ProfileLevels.SelectedLevel = 7;
            LevelState.Started = false;
            Assert.That(Play(), Is.Empty);

            // Only the first hint fits in 2 s of play, so the earlier 5 s with Started false
            // neither showed step 1 nor used it up.
            LevelState.Started = true;
            Assert.That(Play(2f), Is.EqualTo(new[] { "tutorial_level8_1, arrow Up at (0.00, -300.00, 0.00)" }));
        }
    }
}
