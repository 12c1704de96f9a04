using Unity.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace FarmFrenzy.Tutorial
{
    /// <summary>
    /// One hint for the TutorialWindow. The arrow points at the button image when one is given,
    /// else at TutorialEntityPosition, moved by Offset.
    /// </summary>
    public class TutorialDescription
    {
        /// <summary>
        /// Localisation key of the hint's text.
        /// </summary>
        public string Text;
        public ArrowType ArrowType;
        public Vector3 Offset;
        public Image TutorialButtonImage;
        public Entity TutorialEntity;
        public Vector3 TutorialEntityPosition;

        /// <summary>
        /// Seconds of game time to wait, once the window is free, before the hint appears.
        /// </summary>
        public float Delay;

        /// <summary>
        /// When set, the pointed button does not close the hint; a tap on the window does.
        /// </summary>
        public bool IgnoreButton;
        public bool Right;
        public bool MetaIgnoreWindow;
    }

    public enum ArrowType
    {
        None,
        Up,
        Down,
    }
}
