using System.Collections.Generic;
using FarmFrenzy.Configs;
using FarmFrenzy.Core.Profiles;
using FarmFrenzy.Example;
using FarmFrenzy.Level;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FarmFrenzy.Tests
{
    /// <summary>
    /// Loads a scene of the game for a new player, as the start does, before each test.
    /// </summary>
    public abstract class SceneTests
    {
        protected Profile Profile;
        protected LevelState LevelState;
        protected MetaConfig MetaConfig;

        protected abstract string Scene { get; }

        [SetUp]
        public void LoadScene()
        {
            EngineHost.Reset();
            Profile = ProfileProvider.ActiveProfile = new Profile();
            LevelState = new LevelState { Started = true };
            MetaConfig = Program.CreateMetaConfig();
            Scenes.Register(Scene, LevelState, MetaConfig);
            SceneManager.LoadScene(Scene);
        }

        // The hints that appear in the given game time, each closed as the player would.
        protected static List<string> Play(float seconds = 5f)
        {
            var hints = new List<string>();
            Program.Play(seconds, window => hints.Add(Program.Describe(window)));
            return hints;
        }
    }
}
