/*
 * Shows two dialog lines on the town map once the profile's level result at index 24 reaches Done,
 * then sets its only step. Start exits if that step is already set. Update waits for the bottom
 * map screen, then the level result, then checks the flag.
 */
using FarmFrenzy.Configs;
using FarmFrenzy.Core.Profiles;
using FarmFrenzy.MetaMap;
using Unity.Entities;
using UnityEngine;
using Zenject;

namespace FarmFrenzy.Tutorial
{
    /// <summary>
    /// Dialog pair shown on the town map once the level with zero-based index 24 is Done.
    /// </summary>
    public class TutorialMeta25 : TutorialStep
    {
        #region Variables
        [Inject] private MetaConfig _metaConfig;

        private MetaMapController _metaMapController;

        private Profile _activeProfile;
        #endregion Variables
        
        protected override TutorialSteps CurrentStep => TutorialSteps.Meta25;

        #region MonoBehaviour Methods
        private void Start()
        {
            if (IsStepComplete(0))
            {
                enabled = false;
                Destroy(this);
                return;
            }
            
            _metaMapController = FindObjectOfType<MetaMapController>();
            _activeProfile = ProfileProvider.ActiveProfile;
        }

        private void Update()
        {
            if (_metaMapController.MetaScreenBottom.Shown == false)
            {
                return;
            }

            // Relies on LevelResult's ordering: any result that compares at or above Done passes.
            if (_activeProfile.ProfileLevels.LevelResults[24] < LevelResult.Done)
            {
                return;
            }

            // The component stays after completing, so this guard is what keeps later frames from
            // sending the dialogs again.
            if (IsStepComplete(0))
            {
                return;
            }
            
            TutorialWindow.Instance.Show(new TutorialDescription()
            {
                Text = "dialog_meta25_1",
                ArrowType = ArrowType.None,
                Offset = Vector3.zero,
                TutorialButtonImage = null,
                TutorialEntity = Entity.Null,
                TutorialEntityPosition = Vector3.zero,
                Delay = 0.5f,
            });

            TutorialWindow.Instance.Show(new TutorialDescription()
            {
                Text = "dialog_meta25_2",
                ArrowType = ArrowType.None,
                Offset = Vector3.zero,
                TutorialButtonImage = null,
                TutorialEntity = Entity.Null,
                TutorialEntityPosition = Vector3.zero,
                Delay = 0.5f,
            });
            
            // Both dialogs are sent in the same frame, just before the flag is set.
            CompleteStep(0);
        }
        #endregion MonoBehaviour Methods
    }
}
