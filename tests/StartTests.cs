/*
 * Runs Program.Main with console output captured and checks the hint keys it prints. With no
 * arguments, the boot scene leads to the map's first tutorial; with "7", it leads to the level 8
 * tutorial.
 */
using System;
using System.IO;
using System.Linq;
using FarmFrenzy.Example;
using NUnit.Framework;
using UnityEngine;

namespace FarmFrenzy.Tests
{
    public class StartTests
    {
        [TestCase(new string[0], new[] { "dialog_meta1_1", "dialog_meta1_2", "tutorial_meta1_2" })]
        [TestCase(new[] { "7" }, new[] { "tutorial_level8_1", "tutorial_level8_2" })]
        public void TheStartPrintsTheHintsOfTheSceneThatTheBootSceneLoads(string[] args, string[] hints)
        {
            EngineHost.Reset();
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                Program.Main(args);
            }
            finally
            {
                Console.SetOut(console);
            }

            var printed = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
            // Each printed line has a prefix ending in ": ", and the key is the text before the
            // first comma.
            Assert.That(printed.Select(line => line.Split(": ")[1].Split(',')[0]), Is.EqualTo(hints));
        }
    }
}
