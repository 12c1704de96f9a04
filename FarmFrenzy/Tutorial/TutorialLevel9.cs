/*
 * Shows two hints when the selected level is 8: first the secondary button of building slot 6,
 * then a milk-producing animal. One ECS query, for producing animals without EasingProgressData,
 * gates both stages. Update waits for the level to start and for that query to match at least one
 * entity. Step 1 is tried only after step 0 is set, and each Show method guards on its own flag
 * before setting it.
 */
using System.Linq;
using FarmFrenzy.Common.Animation.Easing;
using FarmFrenzy.Core.Level.Buildings;
using FarmFrenzy.Level;
using FarmFrenzy.Level.Animals.Producing;
using FarmFrenzy.Level.Buildings.ProducerBuilding;
using FarmFrenzy.LevelUI.LevelObjects.ProducerBuilding.Buttons;
using Unity.Entities;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace FarmFrenzy.Tutorial
{
    public class TutorialLevel9: TutorialStep
    {
        #region Variables
        /// <summary>
        /// Injected by Zenject; Started gates every hint.
        /// </summary>
        [Inject] private LevelState _levelState;

        private EntityManager _entityManager;

        private EntityQuery _levelCowQuery;

        protected override TutorialSteps CurrentStep => TutorialSteps.Level9;
        #endregion Variables

        #region MonoBehaviour Methods
        private void Start()
        {
            var profile = ProfileProvider.ActiveProfile;
            if (profile.ProfileLevels.SelectedLevel != 8)
            {
                enabled = false;
                Destroy(this);
                return;
            }
            
            _entityManager = World.DefaultGameObjectInjectionWorld.EntityManager;
            // Both Update conditions use this count, so neither hint fires before a producing
            // animal without EasingProgressData exists.
            _levelCowQuery = _entityManager.CreateEntityQuery(
                ComponentType.ReadOnly<Transform>(),
                ComponentType.ReadOnly<ProducingAnimalSettingsData>(),
                ComponentType.Exclude<EasingProgressData>());
        }

        private void Update()
        {
            if (_levelState.Started == false)
            {
                return;
            }
            
            if (IsStepComplete(0) == false && _levelCowQuery.CalculateEntityCount() > 0)
            {
                ShowBuildingButton();
            }
            
            if (IsStepComplete(0) && IsStepComplete(1) == false && _levelCowQuery.CalculateEntityCount() > 0)
            {
                ShowCow();
            }
        }
        #endregion MonoBehaviour Methods

        #region Sequences
        private void ShowBuildingButton()
        {
            if (IsStepComplete(0))
            {
                return;
            }
            
            // First throws if no secondary slot-6 button is present, so this stage needs that
            // button once an animal exists.
            var button = FindObjectsOfType<ProducerBuildingButton>().First(p =>
                p.LevelBuildingSlot == LevelBuildingSlot.BuildingSlot6 &&
                p.Type == ProducerBuildingButtonType.Secondary);
            
            TutorialWindow.Instance.Show(new TutorialDescription()
            {
                Text = "tutorial_level9_1",
                ArrowType = ArrowType.Up,
                Offset = Vector3.zero,
                TutorialButtonImage = button.GetComponent<Image>(),
                TutorialEntity = Entity.Null,
                TutorialEntityPosition = Vector3.zero,
                IgnoreButton = true,
                Delay = .5f,
            });
            
            CompleteStep(0);
        }

        private void ShowCow()
        {
            if (IsStepComplete(1))
            {
                return;
            }
            
            // Both arrays come from one query, so index i is the same animal in each; the TempJob
            // settings array is disposed after the loop.
            var settings = _levelCowQuery.ToComponentDataArray<ProducingAnimalSettingsData>(Unity.Collections.Allocator.TempJob);
            var positions = _levelCowQuery.ToComponentArray<Transform>();
            
            // If no animal produces Milk, step 1 stays open and the scan repeats next frame.
            for (var i = 0; i < settings.Length; i++)
            {
                if (settings[i].ProducedGoods == Core.Level.Goods.LevelGoods.Milk)
                {
                    TutorialWindow.Instance.Show(new TutorialDescription()
                    {
                        Text = "tutorial_level9_2",
                        ArrowType = ArrowType.Down,
                        Offset = Vector3.zero,
                        TutorialButtonImage = null,
                        TutorialEntity = Entity.Null,
                        TutorialEntityPosition = positions[i].position,
                        Delay = 1.2f,
                    });
                    
                    CompleteStep(1);
                    // Stops at the first Milk producer so only one hint is sent.
                    break;
                }
            }
            
            settings.Dispose();
        }
        #endregion Sequences
    }
}
