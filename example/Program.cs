using System;
using FarmFrenzy.Configs;
using FarmFrenzy.Core.Meta;
using FarmFrenzy.Core.Profiles;
using FarmFrenzy.Level;
using FarmFrenzy.Tutorial;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace FarmFrenzy.Example
{
    /// <summary>
    /// The start: plays the engine's part for a new player. The boot scene loads the town map, or
    /// with a zero-based level number the level; each hint is printed as it appears and closed as a
    /// player would.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            ProfileProvider.ActiveProfile = new Profile();
            var firstScene = Scenes.MetaMap;
            if (args.Length > 0)
            {
                ProfileProvider.ActiveProfile.ProfileLevels.SelectedLevel = int.Parse(args[0]);
                firstScene = Scenes.Level;
            }

            Scenes.Register(firstScene, new LevelState { Started = true }, CreateMetaConfig());
            SceneManager.LoadScene(Scenes.Boot);
            Play(15f, window => Console.WriteLine($"{Time.time:F2} s in {EngineHost.ActiveScene}: {Describe(window)}"));
        }

        /// <summary>
        /// The map's config data: the animal prices of the buildings that hold animals.
        /// </summary>
        public static MetaConfig CreateMetaConfig()
        {
            var metaConfig = new MetaConfig();
            metaConfig.AnimalPrices.SetValue(MetaBuilding.ChickenCoop, new[] { 50, 120, 300 });
            metaConfig.AnimalPrices.SetValue(MetaBuilding.DuckHouse, new[] { 100, 250, 600 });
            metaConfig.AnimalPrices.SetValue(MetaBuilding.DogHouse, new[] { 400 });
            return metaConfig;
        }

        /// <summary>
        /// Runs frames for the given game time. Each hint that appears is handed to onHint, then
        /// closed: the player presses the pointed button, or else taps the window.
        /// </summary>
        public static void Play(float seconds, Action<TutorialWindow> onHint)
        {
            for (var frames = (int)(seconds / Time.deltaTime); frames > 0; frames--)
            {
                EngineHost.RunFrames();
                var window = UnityEngine.Object.FindObjectOfType<TutorialWindow>();
                if (window == null || window.Label == null)
                {
                    continue;
                }

                onHint(window);
                (window.PointedButton ?? window.GetComponent<Button>()).Press();
            }
        }

        /// <summary>
        /// The hint on the window: its text key, and the arrow with where it points.
        /// </summary>
        public static string Describe(TutorialWindow window)
        {
            return window.Arrow == ArrowType.None
                ? $"{window.Label}, no arrow"
                : $"{window.Label}, arrow {window.Arrow} at {window.ArrowPosition}";
        }
    }
}
