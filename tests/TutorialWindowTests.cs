/*
 * Tests TutorialWindow on a bare scene. A Button on the window's own object is its tap area, and a
 * separate Button with an Image at (5, 6, 0) is a hint target. Hints queue and show one at a time,
 * each after its own delay, counted from when the window became free.
 */
using FarmFrenzy.Example;
using FarmFrenzy.Tutorial;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.UI;

namespace FarmFrenzy.Tests
{
    public class TutorialWindowTests
    {
        private TutorialWindow _window;
        private Button _tapArea;
        private Button _button;

        [SetUp]
        public void SetUp()
        {
            EngineHost.Reset();
            var windowObject = new GameObject("TutorialWindow");
            // Added before TutorialWindow on the same object; pressing it is how the player closes
            // a plain hint.
            _tapArea = windowObject.AddComponent<Button>();
            _window = windowObject.AddComponent<TutorialWindow>();

            var buttonObject = new GameObject("Button");
            buttonObject.transform.position = new Vector3(5f, 6f, 0f);
            buttonObject.AddComponent<Image>();
            _button = buttonObject.AddComponent<Button>();
        }

        [Test]
        public void HintsAppearInOrderEachAfterItsDelaySinceTheWindowWasFree()
        {
            TutorialWindow.Instance.Show(new TutorialDescription { Text = "first", Delay = 1f });
            TutorialWindow.Instance.Show(new TutorialDescription { Text = "second", Delay = 0.5f, TutorialEntityPosition = new Vector3(1f, 2f, 3f), Offset = Vector3.up, ArrowType = ArrowType.Down });

            // Frames last 1/32 s, so the 1 s delay ends after 32 frames: nothing after 31, the
            // first hint on the 32nd.
            EngineHost.RunFrames(31);
            Assert.That(_window.Label, Is.Null);
            EngineHost.RunFrames();
            Assert.That(Program.Describe(_window), Is.EqualTo("first, no arrow"));

            EngineHost.RunFrames(40);
            Assert.That(_window.Label, Is.EqualTo("first"));
            _tapArea.Press();
            // The second hint's 0.5 s delay counts from the close, which is 16 frames, so nothing
            // shows after 15.
            EngineHost.RunFrames(15);
            Assert.That(_window.Label, Is.Null);
            EngineHost.RunFrames();
            // The arrow sits at the entity position plus Offset: (1, 2, 3) + up gives (1, 3, 3).
            Assert.That(Program.Describe(_window), Is.EqualTo("second, arrow Down at (1.00, 3.00, 3.00)"));
        }

        [Test]
        public void AHintOnAButtonClosesWhenTheButtonIsPressedUnlessItIgnoresTheButton()
        {
            TutorialWindow.Instance.Show(new TutorialDescription { Text = "press", ArrowType = ArrowType.Up, TutorialButtonImage = _button.image, Offset = Vector3.right });
            TutorialWindow.Instance.Show(new TutorialDescription { Text = "tap", ArrowType = ArrowType.Up, TutorialButtonImage = _button.image, IgnoreButton = true });
            EngineHost.RunFrames();
            // A button hint's arrow is at the button's position plus Offset: (5, 6, 0) + right
            // gives (6, 6, 0).
            Assert.That(Program.Describe(_window), Is.EqualTo("press, arrow Up at (6.00, 6.00, 0.00)"));

            // The tap area does not close a hint on a button; only pressing that button does.
            _tapArea.Press();
            Assert.That(_window.Label, Is.EqualTo("press"));
            _button.Press();
            EngineHost.RunFrames();
            Assert.That(_window.Label, Is.EqualTo("tap"));

            // With IgnoreButton the button press leaves the hint open, and the tap area closes it
            // instead.
            _button.Press();
            Assert.That(_window.Label, Is.EqualTo("tap"));
            _tapArea.Press();
            Assert.That(_window.Label, Is.Null);
        }
    }
}
