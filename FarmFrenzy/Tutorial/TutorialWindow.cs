using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FarmFrenzy.Tutorial
{
    /// <summary>
    /// Shows the tutorials' hints one at a time, in the order they were given. A hint appears once
    /// its Delay has passed since the window was free, and closes when the player presses the
    /// pointed button, or taps the window when the hint points at no button or ignores it. The
    /// window's tap area is the Button beside it.
    /// </summary>
    public class TutorialWindow : MonoBehaviour
    {
        public static TutorialWindow Instance { get; private set; }

        private readonly Queue<TutorialDescription> _hints = new Queue<TutorialDescription>();
        private TutorialDescription _shown;
        private float _waited;

        /// <summary>
        /// The label's text while a hint is up, else null. There is no strings table, so the
        /// label shows the localisation key.
        /// </summary>
        public string Label => _shown?.Text;

        /// <summary>
        /// The arrow's direction; None while it is hidden.
        /// </summary>
        public ArrowType Arrow => _shown?.ArrowType ?? ArrowType.None;
        public Vector3 ArrowPosition { get; private set; }

        /// <summary>
        /// The button whose press closes the hint, or null when a tap on the window closes it.
        /// </summary>
        public Button PointedButton { get; private set; }

        public void Show(TutorialDescription description)
        {
            _hints.Enqueue(description);
        }

        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            GetComponent<Button>().onClick.AddListener(OnWindowTapped);
        }

        private void Update()
        {
            if (_shown != null || _hints.Count == 0)
            {
                return;
            }

            _waited += Time.deltaTime;
            if (_waited < _hints.Peek().Delay)
            {
                return;
            }

            _waited = 0f;
            _shown = _hints.Dequeue();

            var image = _shown.TutorialButtonImage;
            var target = image != null ? image.transform.position : _shown.TutorialEntityPosition;
            ArrowPosition = target + _shown.Offset;

            PointedButton = image != null && !_shown.IgnoreButton ? image.GetComponent<Button>() : null;
            if (PointedButton != null)
            {
                PointedButton.onClick.AddListener(Close);
            }
        }

        private void OnWindowTapped()
        {
            if (_shown != null && PointedButton == null)
            {
                Close();
            }
        }

        private void Close()
        {
            if (PointedButton != null)
            {
                PointedButton.onClick.RemoveListener(Close);
            }

            _shown = null;
            PointedButton = null;
        }
    }
}
