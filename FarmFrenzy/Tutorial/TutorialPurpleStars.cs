/*
 * Introduces purple stars once the wallet holds at least seven and a chicken coop exists on the
 * meta map. Start caches the controller and, unless step 0 is already complete, finds the building
 * build window and builds a query of clickable buildings that are neither appearing nor
 * disappearing. Update rescans that query each frame until a chicken coop is present, then points
 * first at the dog house and then at the build window's buy button, records step 0 and removes the
 * component.
 */
using System.Linq;
using FarmFrenzy.Core.Meta;
using FarmFrenzy.Core.Profiles;
using FarmFrenzy.Core.Tutorial;
using FarmFrenzy.MetaMap;
using FarmFrenzy.MetaMap.MetaMap;
using FarmFrenzy.MetaMap.MetaMap.MetaBuildings;
using Unity.Collections;
using Unity.Entities;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace FarmFrenzy.Tutorial
{
	public class TutorialPurpleStars : TutorialStep
	{
		private MetaMapController _metaMapController;
		private EntityManager _entityManager;
		private EntityQuery _buildingsQuery;
		private Profile _activeProfile;
		private MetaBuildingBuildWindow _buildWindow;

		protected override TutorialSteps CurrentStep => TutorialSteps.PurpleStars;

		private void Start()
		{
			_metaMapController = FindObjectOfType<MetaMapController>();
			
			// This removes the component without disabling it; Update also returns early when step
			// 0 is complete.
			if (IsStepComplete(0))
			{
				Destroy(this);
				return;
			}
			
			// FindObjectsOfTypeAll also returns inactive objects, so the window is found even
			// while hidden; objects without a parent are skipped. First throws if no window
			// qualifies.
			_buildWindow = Resources.FindObjectsOfTypeAll<MetaBuildingBuildWindow>().First(w => w.transform.parent != null);
			_activeProfile = ProfileProvider.ActiveProfile;

			_entityManager = World.DefaultGameObjectInjectionWorld.EntityManager;
			_buildingsQuery = _entityManager.CreateEntityQuery(new[]
			{
				ComponentType.ReadOnly<Transform>(),
				ComponentType.ReadOnly<BuildingClickData>(),
				ComponentType.Exclude<MetaBuildingAppearData>(),
				ComponentType.Exclude<MetaBuildingDisappearData>(),
			});
		}

		private void Update()
		{
			if (IsStepComplete(0))
				return;
			
			if (!_metaMapController.MetaScreenBottom.Shown)
				return;

			// Six or fewer purple stars keep the tutorial waiting; seven is the first value that
			// passes.
			if (_activeProfile.ProfileWallet.PurpleStars < 7)
				return;

			var buildingsDataArray = _buildingsQuery.ToComponentDataArray<BuildingClickData>(Allocator.Temp);
			var buildingEntitiesArray = _buildingsQuery.ToEntityArray(Allocator.Temp);
			var transformsArray = _buildingsQuery.ToComponentArray<Transform>();
			var found = false;

			var desiredEntity = Entity.Null;
			var desiredPosition = Vector3.zero;

			for (var i = 0; i < buildingsDataArray.Length; i++)
			{
				// If several dog houses match, the last one in query order wins; with none, the
				// first description gets Entity.Null and a zero position.
				if (buildingsDataArray[i].Type == MetaBuilding.DogHouse)
				{
					desiredPosition = transformsArray[i].position;
					desiredEntity = buildingEntitiesArray[i];
				}
				
				// The coin-free chicken coop check is only a presence test; its position is not
				// used.
				if (buildingsDataArray[i].Type == MetaBuilding.ChickenCoop)
				{
					found = true;
				}
			} 
			
			if (found)
			{
				TutorialWindow.Instance.Show(new TutorialDescription
				{
					Text = "tutorial_meta_purple_stars_1",
					ArrowType = ArrowType.Up,
					Offset = Vector3.zero,
					TutorialButtonImage = null,
					TutorialEntity = desiredEntity,
					TutorialEntityPosition = desiredPosition,
					Delay = 1.2f
				});
				
				TutorialWindow.Instance.Show(new TutorialDescription
				{
					Text = "tutorial_meta_purple_stars_2",
					ArrowType = ArrowType.Up,
					Offset = Vector3.zero,
					TutorialButtonImage = _buildWindow.BuyButton.image,
					TutorialEntity = Entity.Null,
					TutorialEntityPosition = Vector3.zero,
					Delay = 0.6f
				});

				CompleteStep(0);
				// Destroy takes effect after this frame's Update finishes, so the native arrays
				// below are still disposed.
				Destroy(this);
			}
			
			buildingEntitiesArray.Dispose();
			buildingsDataArray.Dispose();
		}
	}
}
