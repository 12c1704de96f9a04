/*
 * Guides the player through two town-map stages, and both wait for the bottom screen to be shown
 * and for the Garden to have a nonzero upgrade level. Stage 0 scans the building entities that are
 * neither appearing nor disappearing for the DuckHouse. ShowDuckHouse then queues an arrow at it
 * and at the build window's buy button, and records step 0. Stage 1 waits for the DuckHouse level
 * to become nonzero and for the building to reappear in the query. ShowFinal then queues a closing
 * dialog, records step 1 and removes the component.
 */
using System.Linq;
using FarmFrenzy.Configs;
using FarmFrenzy.Core.Meta;
using FarmFrenzy.Core.Profiles;
using FarmFrenzy.MetaMap;
using FarmFrenzy.MetaMap.MetaMap.MetaBuildings;
using Unity.Entities;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace FarmFrenzy.Tutorial
{
    /// <summary>
    /// Two-stage town-map hint. After the Garden is built it points at the DuckHouse and the buy
    /// button. After the DuckHouse is built it shows a closing dialog.
    /// </summary>
    public class TutorialMeta3 : TutorialStep
    {
        #region Variables
        [Inject] private MetaConfig _metaConfig;
        
        private MetaMapController _metaMapController;
        private EntityManager _entityManager;
        private EntityQuery _buildingsQuery;

        private Profile _activeProfile;
        private MetaMap.MetaMap.MetaBuildingBuildWindow _buildWindow;
        #endregion Variables
        
        protected override TutorialSteps CurrentStep => TutorialSteps.Meta3;

        #region MonoBehaviour Methods
        private void Start()
        {
            _metaMapController = FindObjectOfType<MetaMapController>();
            
            // The component is removed only when both steps are done, so a half-finished profile
            // resumes at step 1.
            if (IsStepComplete(0) && IsStepComplete(1))
            {
                enabled = false;
                Destroy(this);
                return;
            }
            
            // FindObjectsOfTypeAll also returns inactive objects, so the window is found while
            // hidden. Only a window with a parent transform is taken, and First throws if none has
            // one.
            _buildWindow = Resources.FindObjectsOfTypeAll<MetaMap.MetaMap.MetaBuildingBuildWindow>().First(w => w.transform.parent != null);
            _activeProfile = ProfileProvider.ActiveProfile;
            _entityManager = World.DefaultGameObjectInjectionWorld.EntityManager;
            // Because both the appear and disappear markers are excluded, a building is counted
            // only between the end of its appear animation and the start of a disappear animation.
            _buildingsQuery = _entityManager.CreateEntityQuery(
                ComponentType.ReadOnly<Transform>(),
                ComponentType.ReadOnly<BuildingClickData>(),
                ComponentType.Exclude<MetaBuildingAppearData>(),
                ComponentType.Exclude<MetaBuildingDisappearData>());
        }

        private void Update()
        {
            if (_metaMapController.MetaScreenBottom.Shown == false)
            {
                return;
            }

            // Both stages wait for the Garden to be built.
            if (_activeProfile.ProfileUpgrades.MetaBuildingLevels.GetValue(MetaBuilding.Garden) == 0)
            {
                return;
            }
            
            if (IsStepComplete(0) == false)
            {
                // All three arrays come from the same query, so index i refers to the same entity
                // in each. Only the two TempJob arrays need the Dispose calls below.
                var data = _buildingsQuery.ToComponentDataArray<BuildingClickData>(Unity.Collections.Allocator.TempJob);
                var positions = _buildingsQuery.ToComponentArray<Transform>();
                var entities = _buildingsQuery.ToEntityArray(Unity.Collections.Allocator.TempJob);

                var isDuckHouseAppeared = false;
                var duckHousePosition = Vector3.zero;
                var duckHouseEntity = Entity.Null;

                // If more than one DuckHouse matches, the last one in query order supplies the
                // position and entity.
                for (var i = 0; i < data.Length; i++)
                {
                    // The trigger is the DuckHouse's presence, once it has finished appearing.
                    if (data[i].Type == MetaBuilding.DuckHouse)
                    {
                        duckHousePosition = positions[i].position;
                        duckHouseEntity = entities[i];
                        isDuckHouseAppeared = true;
                    }
                }

                // ShowDuckHouse records step 0 itself, so with no DuckHouse present the arrays are
                // rebuilt and scanned again next frame.
                if (isDuckHouseAppeared)
                {
                    ShowDuckHouse(duckHouseEntity, duckHousePosition);
                }
            
                data.Dispose();
                entities.Dispose();
                // Returning here keeps step 1 from being evaluated in the same frame that step 0
                // completes.
                return;
            }

            if (IsStepComplete(1) == false)
            {
                // Waits for the DuckHouse to be bought, then for it to finish appearing before the
                // closing dialog.
                if (_activeProfile.ProfileUpgrades.MetaBuildingLevels.GetValue(MetaBuilding.DuckHouse) == 0)
                {
                    // A level of 0 means the DuckHouse has not been bought yet.
                    return;
                }
                
                // Only the building type is needed for this stage, so no entity or transform
                // arrays are read.
                var data = _buildingsQuery.ToComponentDataArray<BuildingClickData>(Unity.Collections.Allocator.TempJob);

                var isDuckHouseAppeared = false;

                for (var i = 0; i < data.Length; i++)
                {
                    if (data[i].Type == MetaBuilding.DuckHouse)
                    {
                        isDuckHouseAppeared = true;
                    }
                }

                // While the newly bought DuckHouse still carries its appear marker, the flag stays
                // false and the check repeats next frame.
                if (isDuckHouseAppeared)
                {
                    ShowFinal();
                }
                
                data.Dispose();
                
            }
        }
        #endregion MonoBehaviour Methods

        #region Sequences
        /// <summary>
        /// Queues the arrow at the DuckHouse with a 1.2 second delay and then the buy-button hint
        /// with a 0.6 second delay. Both use the same text key. It records step 0, and Update
        /// handles the array cleanup.
        /// </summary>
        private void ShowDuckHouse(Entity entity, Vector3 position)
        {
            TutorialWindow.Instance.Show(new TutorialDescription()
            {
                Text = "tutorial_meta3_1",
                ArrowType = ArrowType.Up,
                Offset = Vector3.zero,
                TutorialButtonImage = null,
                TutorialEntity = entity,
                TutorialEntityPosition = position,
                Delay = 1.2f,
            });
            
            TutorialWindow.Instance.Show(new TutorialDescription()
            {
                Text = "tutorial_meta3_1",
                ArrowType = ArrowType.Up,
                Offset = Vector3.zero,
                TutorialButtonImage = _buildWindow.BuyButton.image,
                TutorialEntity = Entity.Null,
                TutorialEntityPosition = Vector3.zero,
                Delay = 0.6f,
            });

            CompleteStep(0);
        }

        /// <summary>
        /// Queues the closing dialog with a 1.2 second delay and records step 1. After this, Start
        /// finds both steps done on later loads and removes the component.
        /// </summary>
        private void ShowFinal()
        {
            TutorialWindow.Instance.Show(new TutorialDescription()
            {
                Text = "dialog_meta3_2",
                ArrowType = ArrowType.None,
                Offset = Vector3.zero,
                TutorialButtonImage = null,
                TutorialEntity = Entity.Null,
                TutorialEntityPosition = Vector3.zero,
                Delay = 1.2f,
            });
            
            CompleteStep(1);
            // Destroying here stops the Update loop. The data array is still disposed by the
            // caller in the same frame.
            Destroy(this);
        }
        #endregion Sequences
    }
}
