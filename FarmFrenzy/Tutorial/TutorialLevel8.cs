/*
 * Walks the player through three hints in turn: a producer-building button, then an idle plane,
 * then the plane delivery window. Start removes the component unless the selected level is 7.
 * Otherwise it builds two ECS queries, one for producer buildings without EasingProgressData and
 * one for idle planes, and finds the delivery window. Update waits for the level to start, then
 * checks the step flags in order, so a stage fires only after the one before it is complete and
 * its target exists. Each Show method guards on its own flag, sends a description to
 * TutorialWindow, then sets that flag.
 */
using System.Linq;
using FarmFrenzy.Common.Animation.Easing;
using FarmFrenzy.Core.Level;
using FarmFrenzy.Core.Level.Buildings;
using FarmFrenzy.Core.Level.WarehouseBox;
using FarmFrenzy.Level;
using FarmFrenzy.Level.Buildings.Plane;
using FarmFrenzy.Level.Buildings.ProducerBuilding;
using FarmFrenzy.LevelUI.Delivery.Plane;
using FarmFrenzy.LevelUI.LevelObjects.ProducerBuilding.Buttons;
using Unity.Entities;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace FarmFrenzy.Tutorial
{
    public class TutorialLevel8: TutorialStep
    {
        #region Variables
        /// <summary>
        /// Supplied by Zenject injection; Update reads Started to hold every hint until the level
        /// is running.
        /// </summary>
        [Inject] private LevelState _levelState;

        private EntityManager _entityManager;

        private EntityQuery _buildingQuery;
        private EntityQuery _planeQuery;

        private PlaneDeliveryWindow _planeDeliveryWindow;
        #endregion Variables
        protected override TutorialSteps CurrentStep => TutorialSteps.Level8;
        #region MonoBehaviour Methods
        private void Start()
        {
            var profile = ProfileProvider.ActiveProfile;
            // Leaving on any other level means Update never runs with the queries and window
            // unset.
            if (profile.ProfileLevels.SelectedLevel != 7)
            {
                enabled = false;
                Destroy(this);
                return;
            }
            
            _entityManager = World.DefaultGameObjectInjectionWorld.EntityManager;
            // Excluding EasingProgressData keeps buildings that still carry it out of the count,
            // so the first hint waits until a building has none.
            _buildingQuery = _entityManager.CreateEntityQuery(
                ComponentType.ReadOnly<Transform>(),
                ComponentType.ReadOnly<ProducerBuildingSettingsData>(),
                ComponentType.Exclude<EasingProgressData>());

            _planeQuery = _entityManager.CreateEntityQuery(
                ComponentType.ReadOnly<Transform>(),
                ComponentType.ReadOnly<PlaneIdleStateData>());
            
            // FindObjectsOfTypeAll also returns inactive objects, so the window is found while
            // hidden; index 0 requires at least one to exist.
            _planeDeliveryWindow = Resources.FindObjectsOfTypeAll<PlaneDeliveryWindow>()[0];
        }

        private void Update()
        {
            if (_levelState.Started == false)
            {
                return;
            }
            
            if (IsStepComplete(0) == false && _buildingQuery.CalculateEntityCount() > 0)
            {
                ShowBuildingButton();
            }
            
            if (IsStepComplete(0) && !IsStepComplete(1) && _planeQuery.CalculateEntityCount() > 0)
            {
                ShowPlane();
            }
            
            // Step 2 is not completed anywhere in this class, so this branch is entered every
            // frame the window is shown; the guards on steps 3 and 4 inside the two methods stop
            // the hints from repeating.
            if (IsStepComplete(1) && !IsStepComplete(2) && _planeDeliveryWindow.Shown)
            {
                ShowPlaneShop(); 
                ShowOK();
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
            
            // Picks the primary button of slot 5; with no such button FirstOrDefault returns null
            // and the GetComponent call below throws.
            var button = FindObjectsOfType<ProducerBuildingButton>().FirstOrDefault(p =>
                p.LevelBuildingSlot == LevelBuildingSlot.BuildingSlot5 &&
                p.Type == ProducerBuildingButtonType.Primary);
            
            TutorialWindow.Instance.Show(new TutorialDescription()
            {
                Text = "tutorial_level8_1",
                ArrowType = ArrowType.Up,
                Offset = Vector3.zero,
                TutorialButtonImage = button.GetComponent<Image>(),
                TutorialEntity = Entity.Null,
                TutorialEntityPosition = Vector3.zero,
                Delay = 1f,
            });
            
            // Setting step 0 stops Update from calling this again and opens the plane stage.
            CompleteStep(0);
        }

        private void ShowPlane()
        {
            if (IsStepComplete(1))
            {
                return;
            }
            
            // Both arrays come from the same query in the same frame, so index 0 of each is the
            // same plane; only that first plane gets the arrow.
            var positions = _planeQuery.ToComponentArray<Transform>();
            // The TempJob entity array must be disposed after Show; the Transform array is a
            // managed array and needs no disposal.
            var entities = _planeQuery.ToEntityArray(Unity.Collections.Allocator.TempJob);
            
            TutorialWindow.Instance.Show(new TutorialDescription()
            {
                Text = "tutorial_level8_2",
                ArrowType = ArrowType.Down,
                Offset = Vector3.up * 10f,
                TutorialButtonImage = null,
                TutorialEntity = entities[0],
                TutorialEntityPosition = positions[0].position,
                Delay = 2f,
            });
            
            entities.Dispose();
            CompleteStep(1);
        }

        private void ShowPlaneShop()
        {
            if (IsStepComplete(3))
            {
                return;
            }

            // Targets the first order button of the Cream slot in the delivery window, which
            // Update has already seen as shown.
            var button = FindObjectsOfType<PlaneGoodsSlot>().FirstOrDefault(c => c.GoodsType == LevelWarehouseBox.Cream);
            
            TutorialWindow.Instance.Show(new TutorialDescription()
            {
                Text = "tutorial_level8_3",
                ArrowType = ArrowType.Up,
                Offset = Vector3.up * -60f,
                TutorialButtonImage = button.OrderButtons[0].GetComponent<Image>(),
                TutorialEntity = Entity.Null,
                TutorialEntityPosition = Vector3.zero,
                Delay = 0f,
            });
            
            CompleteStep(3);
        }

        private void ShowOK()
        {
            if (IsStepComplete(4))
            {
                return;
            }
            
            // FindObjectOfType returns only active objects, so this relies on the window being
            // shown, which the calling branch checks first.
            var window = FindObjectOfType<PlaneDeliveryWindow>();
            
            TutorialWindow.Instance.Show(new TutorialDescription()
            {
                Text = "tutorial_level8_3",
                ArrowType = ArrowType.Up,
                Offset = Vector3.zero,
                TutorialButtonImage = window.OrderButton.GetComponent<Image>(),
                TutorialEntity = Entity.Null,
                TutorialEntityPosition = Vector3.zero,
                Delay = 0.0f,
            });

            CompleteStep(4);
        }
        #endregion Sequences
    }
}
