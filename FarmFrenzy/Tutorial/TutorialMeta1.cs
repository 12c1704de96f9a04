/*
 * Guides the player on the town map in four steps: two dialog lines, then an arrow at the House
 * building, then an arrow at the build window's buy button. Start exits if step 3 is set.
 * Otherwise it finds the map controller and the build window, and builds a query of clickable
 * buildings without MetaBuildingAppearData. Update does nothing until the bottom map screen is
 * shown, then moves through steps 0 to 3 in order and removes the component after the last one.
 */
using System.Linq;
using FarmFrenzy.MetaMap;
using FarmFrenzy.MetaMap.MetaMap.MetaBuildings;
using Unity.Entities;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace FarmFrenzy.Tutorial
{
    public class TutorialMeta1 : TutorialStep
    {
        #region Variables
        private MetaMapController _metaMapController;
        
        private EntityManager _entityManager;
        private EntityQuery _buildingsQuery;

        private MetaMap.MetaMap.MetaBuildingBuildWindow _buildWindow;
        #endregion Variables
        
        protected override TutorialSteps CurrentStep => TutorialSteps.Meta1;

        #region MonoBehaviour Methods
        private void Start()
        {
            // The component is removed only when the last step is done, so a half-finished profile
            // resumes where it stopped.
            if (IsStepComplete(3))
            {
                enabled = false;
                Destroy(this);
                return;
            }
            
            _metaMapController = FindObjectOfType<MetaMapController>();
            // The parent check skips any window instance without a parent transform; First throws
            // if every instance lacks one.
            _buildWindow = Resources.FindObjectsOfTypeAll<MetaMap.MetaMap.MetaBuildingBuildWindow>()
                .First(w => w.transform.parent != null);
            
            _entityManager = World.DefaultGameObjectInjectionWorld.EntityManager;
            _buildingsQuery = _entityManager.CreateEntityQuery(
                ComponentType.ReadOnly<Transform>(),
                ComponentType.ReadOnly<BuildingClickData>(),
                ComponentType.Exclude<MetaBuildingAppearData>());
        }

        private void Update()
        {
            if (_metaMapController.MetaScreenBottom.Shown == false)
            {
                return;
            }

            // Both dialog descriptions are sent in the same frame and step 0 is set right after,
            // so they go out only once.
            if (IsStepComplete(0) == false)
            {
                TutorialWindow.Instance.Show(new TutorialDescription()
                {
                    Text = "dialog_meta1_1",
                    ArrowType = ArrowType.None,
                    Offset = Vector3.zero,
                    TutorialButtonImage = null,
                    TutorialEntity = Entity.Null,
                    TutorialEntityPosition = Vector3.zero,
                    Delay = 0.5f,
                });
            
                TutorialWindow.Instance.Show(new TutorialDescription()
                {
                    Text = "dialog_meta1_2",
                    ArrowType = ArrowType.None,
                    Offset = Vector3.zero,
                    TutorialButtonImage = null,
                    TutorialEntity = Entity.Null,
                    TutorialEntityPosition = Vector3.zero,
                    Delay = 0.5f,
                });
                
                CompleteStep(0);
            }

            // Step 1 has no hint of its own and is set in the same Update call as step 0.
            if (IsStepComplete(0) && IsStepComplete(1) == false)
            {
                CompleteStep(1);
            }

            if (IsStepComplete(1) && IsStepComplete(2) == false)
            {
                // Returning here also skips step 3 for this frame, which cannot start before step
                // 2 anyway.
                if (_buildingsQuery.CalculateEntityCount() == 0)
                {
                    return;
                }
                
                // All three arrays follow the query's order, so index i is one building across
                // them.
                var data = _buildingsQuery.ToComponentDataArray<BuildingClickData>(Unity.Collections.Allocator.TempJob);
                var entities = _buildingsQuery.ToEntityArray(Unity.Collections.Allocator.TempJob);
                var positions = _buildingsQuery.ToComponentArray<Transform>();

                for (var i = 0; i < data.Length; i++)
                {
                    // Only a House triggers the hint; without one, step 2 stays open and the scan
                    // runs again next frame.
                    if (data[i].Type == Core.Meta.MetaBuilding.House)
                    {
                        TutorialWindow.Instance.Show(new TutorialDescription()
                        {
                            Text = "tutorial_meta1_2",
                            ArrowType = ArrowType.Up,
                            Offset = Vector3.zero,
                            TutorialButtonImage = null,
                            TutorialEntity = entities[i],
                            TutorialEntityPosition = positions[i].position,
                            Delay = 0.5f,
                        });
                        CompleteStep(2);
						break;
                    }
                }
                // The TempJob arrays are freed each time this branch runs, whether or not a House
                // was found.
                entities.Dispose();
                data.Dispose();
            }

            if (IsStepComplete(2) && IsStepComplete(3) == false && _buildWindow.Shown)
            {
                TutorialWindow.Instance.Show(new TutorialDescription()
                {
                    Text = "tutorial_meta1_2",
                    ArrowType = ArrowType.Up,
                    Offset = Vector3.zero,
                    TutorialButtonImage = _buildWindow.BuyButton.GetComponent<Image>(),
                    TutorialEntity = Entity.Null,
                    TutorialEntityPosition = Vector3.zero,
                    Delay = 0.3f,
                });
                
                // Step 3 is the flag Start checks, so once it is set a later Start removes the
                // component straight away.
                CompleteStep(3);
                
                Destroy(this);
            }
        }
        #endregion MonoBehaviour Methods
    }
}
