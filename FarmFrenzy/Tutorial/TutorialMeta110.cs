/*
 * Shows a one-time dialog on the town map once the level at index 109 has a result of Done or
 * higher. Start removes the component when step 0 is already recorded; otherwise it caches the map
 * controller and the active profile. Update waits until the bottom screen is shown and that result
 * is reached, then queues the dialog and records step 0.
 */
using FarmFrenzy.Configs;
using FarmFrenzy.Core.Profiles;
using FarmFrenzy.MetaMap;
using FarmFrenzy.MetaMap.MetaMap.MetaBuildings;
using Unity.Entities;
using UnityEngine;
using Zenject;

namespace FarmFrenzy.Tutorial
{
    /// <summary>
    /// Dialog shown on the town map once the level with zero-based index 109 is Done.
    /// </summary>
    public class TutorialMeta110 : TutorialStep
    {
        #region Variables
        [Inject] private MetaConfig _metaConfig;
        
        private MetaMapController _metaMapController;
        private Profile _activeProfile;
        #endregion Variables
        
        protected override TutorialSteps CurrentStep => TutorialSteps.Meta110;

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

            // Indexing assumes LevelResults holds at least 110 entries.
            if (_activeProfile.ProfileLevels.LevelResults[109] < LevelResult.Done)
            {
                // Any result ordered below Done keeps the dialog waiting, and the check repeats
                // every frame.
                return;
            }
            
            if (IsStepComplete(0) == false)
            {
                TutorialWindow.Instance.Show(new TutorialDescription()
                {
                    Text = "dialog_meta110_1",
                    ArrowType = ArrowType.None,
                    Offset = Vector3.zero,
                    TutorialButtonImage = null,
                    TutorialEntity = Entity.Null,
                    TutorialEntityPosition = Vector3.zero,
                    Delay = 0.5f,
                });
                
                // The component is not destroyed here, so Update keeps running. It still reads
                // LevelResults before reaching this completion check.
                CompleteStep(0);
            }
        }
        #endregion MonoBehaviour Methods
    }
}
