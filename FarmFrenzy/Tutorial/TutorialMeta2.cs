/*
 * Points first at the Garden, then at the build window's buy button. It waits until the House
 * level in the profile is not 0 and the House is in the building query. Start removes the
 * component if its only step is done. Otherwise it caches the map controller, the parented build
 * window, the active profile, and a query of clickable buildings carrying neither appear nor
 * disappear data. Update checks the flag, the bottom screen, then the House level, and only then
 * scans the query and sends both hints in one frame.
 */
using System.Linq;
using FarmFrenzy.Core.Meta;
using FarmFrenzy.Core.Profiles;
using FarmFrenzy.MetaMap;
using FarmFrenzy.MetaMap.MetaMap.MetaBuildings;
using Unity.Entities;
using UnityEngine;
using Zenject;

namespace FarmFrenzy.Tutorial
{
    public class TutorialMeta2 : TutorialStep
    {
        #region Variables
        private MetaMapController _metaMapController;
        private EntityManager _entityManager;
        private EntityQuery _buildingsQuery;

        private Profile _activeProfile;
        private MetaMap.MetaMap.MetaBuildingBuildWindow _buildWindow;
        #endregion Variables
        
        protected override TutorialSteps CurrentStep => TutorialSteps.Meta2;

        #region MonoBehaviour Methods
        private void Start()
        {
            _metaMapController = FindObjectOfType<MetaMapController>();
            
            if (IsStepComplete(0))
            {
                Destroy(this);
                return;
            }

            _buildWindow = Resources.FindObjectsOfTypeAll<MetaMap.MetaMap.MetaBuildingBuildWindow>().First(w => w.transform.parent != null);
            _activeProfile = ProfileProvider.ActiveProfile;
            _entityManager = World.DefaultGameObjectInjectionWorld.EntityManager;
            // Excluding both appear and disappear data keeps buildings carrying either component
            // out of the scan.
            _buildingsQuery = _entityManager.CreateEntityQuery(
                ComponentType.ReadOnly<Transform>(),
                ComponentType.ReadOnly<BuildingClickData>(),
                ComponentType.Exclude<MetaBuildingAppearData>(),
                ComponentType.Exclude<MetaBuildingDisappearData>());
        }

        private void Update()
        {
            if (IsStepComplete(0))
            {
                return;
            }
            
            if (_metaMapController.MetaScreenBottom.Shown == false)
            {
                return;
            }

            // A House level of 0 keeps the tutorial waiting without touching the query.
            if (_activeProfile.ProfileUpgrades.MetaBuildingLevels.GetValue(MetaBuilding.House) == 0)
            {
                return;
            }
            
            var data = _buildingsQuery.ToComponentDataArray<BuildingClickData>(Unity.Collections.Allocator.TempJob);
            var entities = _buildingsQuery.ToEntityArray(Unity.Collections.Allocator.TempJob);
            var positions = _buildingsQuery.ToComponentArray<Transform>();

            var isHouseAppeared = false;
            var gardenPosition = Vector3.zero;
            var gardenEntity = Entity.Null;

            // If several Gardens match, the last one in query order is used; with none, the hint
            // gets Entity.Null and Vector3.zero.
            for (var i = 0; i < data.Length; i++)
            {
                if (data[i].Type == MetaBuilding.Garden)
                {
                    gardenPosition = positions[i].position;
                    gardenEntity = entities[i];
                }
                if (data[i].Type == MetaBuilding.House)
                {
                    isHouseAppeared = true;
                }
            }

            // The House must also be in the query, not only in the profile, so the hint waits
            // until it is on the map without appear or disappear data.
            if (isHouseAppeared)
            {
                TutorialWindow.Instance.Show(new TutorialDescription()
                {
                    Text = "tutorial_meta2_1",
                    ArrowType = ArrowType.Up,
                    Offset = Vector3.zero,
                    TutorialButtonImage = null,
                    TutorialEntity = gardenEntity,
                    TutorialEntityPosition = gardenPosition,
                    Delay = 1.2f,
                });
                
                TutorialWindow.Instance.Show(new TutorialDescription()
                {
                    Text = "tutorial_meta2_1",
                    ArrowType = ArrowType.Up,
                    Offset = Vector3.zero,
                    TutorialButtonImage = _buildWindow.BuyButton.image,
                    TutorialEntity = Entity.Null,
                    TutorialEntityPosition = Vector3.zero,
                    Delay = 0.6f,
                });

                CompleteStep(0);
                // Destroy takes effect after this Update, so the disposals below still run this
                // frame.
                Destroy(this);
            }
            
            entities.Dispose();
            data.Dispose();
            
        }
        #endregion MonoBehaviour Methods
    }
}
