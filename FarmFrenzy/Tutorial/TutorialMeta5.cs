/*
 * Explains buying an animal for the duck house once the player can afford it. Update waits until
 * the bottom meta screen is shown and the wallet holds at least the price at index 1 of the
 * DuckHouse animal price array. It then scans the clickable meta buildings and, for each duck
 * house, shows four descriptions in a row: an arrow at the building, an arrow at the animal
 * upgrade window's buy button, and two text-only messages. The step is tracked under
 * TutorialSteps.Meta6.
 */
using FarmFrenzy.Configs;
using FarmFrenzy.Core.Meta;
using FarmFrenzy.Core.Profiles;
using FarmFrenzy.Core.Tutorial;
using FarmFrenzy.MetaMap;
using FarmFrenzy.MetaMap.MetaMap.MetaBuildings;
using Unity.Collections;
using Unity.Entities;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace FarmFrenzy.Tutorial
{
	public class TutorialMeta5 : TutorialStep
	{
		[Inject] private MetaConfig _metaConfig;
		private MetaMapController _metaMapController;
		private Profile _activeProfile;
		private EntityManager _entityManager;
		private EntityQuery _buildingsQuery;
		
		protected override TutorialSteps CurrentStep => TutorialSteps.Meta6;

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

			_entityManager = World.DefaultGameObjectInjectionWorld.EntityManager;
			_buildingsQuery = _entityManager.CreateEntityQuery(new[]
			{
				ComponentType.ReadOnly<Transform>(),
				ComponentType.ReadOnly<BuildingClickData>(),
			});
		}

		private void Update()
		{
			if (!_metaMapController.MetaScreenBottom.Shown)
				return;

			// Example: if that price array holds 100 at index 1, a wallet of 99 coins keeps the
			// tutorial waiting and 100 lets it run.
			if (_activeProfile.ProfileWallet.Coins < _metaConfig.GetAnimalPriceArray(MetaBuilding.DuckHouse)[1])
				return;

			if (IsStepComplete(0))
				return;

			var buildingsDataArray = _buildingsQuery.ToComponentDataArray<BuildingClickData>(Allocator.Temp);
			var transformsArray = _buildingsQuery.ToComponentArray<Transform>();
			var buildingEntitiesArray = _buildingsQuery.ToEntityArray(Allocator.Temp);

			// The query's data, transform and entity arrays are read with the same index i, so
			// position and entity belong to the same building.
			for (var i = 0; i < buildingsDataArray.Length; i++)
			{
				if (buildingsDataArray[i].Type == MetaBuilding.DuckHouse)
				{
					TutorialWindow.Instance.Show(new TutorialDescription
					{
						Text = "tutorial_meta5_1",
						ArrowType = ArrowType.Up,
						Offset = Vector3.zero,
						TutorialButtonImage = null,
						TutorialEntity = buildingEntitiesArray[i],
						TutorialEntityPosition = transformsArray[i].position,
						Delay = 0.5f
					});

					TutorialWindow.Instance.Show(new TutorialDescription
					{
						Text = "tutorial_meta5_1",
						ArrowType = ArrowType.Up,
						Offset = Vector3.zero,
						TutorialButtonImage = _metaMapController.MetaAnimalUpgradeWindow.BuyAnimalButton.GetComponent<Image>(),
						TutorialEntity = Entity.Null,
						TutorialEntityPosition = Vector3.zero,
						Delay = 0.5f
					});

					TutorialWindow.Instance.Show(new TutorialDescription
					{
						Text = "tutorial_meta5_2",
						ArrowType = ArrowType.None,
						Offset = Vector3.zero,
						TutorialButtonImage = null,
						TutorialEntity = Entity.Null,
						TutorialEntityPosition = Vector3.zero,
						Delay = 0.5f
					});

					TutorialWindow.Instance.Show(new TutorialDescription
					{
						Text = "dialog_meta5_3",
						ArrowType = ArrowType.None,
						Offset = Vector3.zero,
						TutorialButtonImage = null,
						TutorialEntity = Entity.Null,
						TutorialEntityPosition = Vector3.zero,
						Delay = 0.5f
					});
				}
			}
			
			// Step 0 is recorded after the loop whether or not a duck house was matched, so once
			// the coin gate passes this code runs only once per profile.
			CompleteStep(0);
			buildingEntitiesArray.Dispose();
			buildingsDataArray.Dispose();
		}
	}
}
