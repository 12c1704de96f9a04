/*
 * Walks the player through a ten-step chain on the meta map: point at a collectible coin, at the
 * shop button, then at several building slots inside the main shop, the upgrade details buy
 * button, and a closing message. Update is polled every frame and is gated on the bottom meta
 * screen being shown and on the Meta3 tutorial having passed step 1. Each step is shown only when
 * the previous step index is complete and the window it targets is open. Because the checks read
 * the recorded step indices, a profile that stopped midway continues from its first incomplete
 * step.
 */
using System.Linq;
using FarmFrenzy.Core.Level.Buildings;
using FarmFrenzy.Core.Profiles;
using FarmFrenzy.Core.Tutorial;
using FarmFrenzy.MetaMap;
using FarmFrenzy.MetaMap.MetaMap.Coin;
using FarmFrenzy.MetaMap.MetaMap.MainShop;
using Unity.Collections;
using Unity.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace FarmFrenzy.Tutorial
{
	public class TutorialMeta4 : TutorialStep
	{
		private MetaMapController _metaMapController;
		private EntityManager _entityManager;
		private EntityQuery _coinsQuery;
		private Profile _activeProfile;
		private float _time;

		protected override TutorialSteps CurrentStep => TutorialSteps.Meta4;

		private void Start()
		{
			// The component stays alive until the chain's last step is complete, so a half-finished
			// profile resumes where it stopped.
			if (IsStepComplete(9))
			{
				enabled = false;
				Destroy(this);
				return;
			}

			_metaMapController = FindObjectOfType<MetaMapController>();
			_entityManager = World.DefaultGameObjectInjectionWorld.EntityManager;
			// Matches coins that have a Transform and CoinData but no CoinAppearData, so coins
			// still carrying appear data are not pointed at.
			_coinsQuery = _entityManager.CreateEntityQuery(new[]
			{
				ComponentType.ReadOnly<Transform>(),
				ComponentType.ReadOnly<CoinData>(),
				ComponentType.Exclude<CoinAppearData>()
			});
			_activeProfile = ProfileProvider.ActiveProfile;
		}

		private void Update()
		{
			if (!_metaMapController.MetaScreenBottom.Shown)
				return;
			
			// GetStep must return 2 or more; values 0 and 1 keep the whole chain waiting.
			if (ProfileProvider.ActiveProfile.Tutorials.GetStep(TutorialSteps.Meta3) <= 1)
				return;

			if (!IsStepComplete(0))
			{
				// With no matching coin the frame ends here, and step 0 is retried next frame.
				if (_coinsQuery.CalculateEntityCount() == 0)
					return;

				var coinsDataArray = _coinsQuery.ToComponentDataArray<CoinData>(Allocator.Temp);
				var transformsArray = _coinsQuery.ToComponentArray<Transform>();
				var coinEntitiesArray = _coinsQuery.ToEntityArray(Allocator.Temp);

				// Only the first coin returned by the query is pointed at; its entity and current
				// world position go into the description.
				TutorialWindow.Instance.Show(new TutorialDescription
				{
					Text = "tutorial_meta4_1",
					ArrowType = ArrowType.Up,
					Offset = Vector3.zero,
					TutorialButtonImage = null,
					TutorialEntity = coinEntitiesArray[0],
					TutorialEntityPosition = transformsArray[0].position,
					Delay = 0.5f
				});

				// The two Temp native arrays are disposed here; transformsArray comes from
				// ToComponentArray and is a managed array, so it has no Dispose.
				coinsDataArray.Dispose();
				coinEntitiesArray.Dispose();

				CompleteStep(0);
			}

			// Step 0 does not return, so in the frame it completes, control reaches this check and
			// step 1 can follow at once. From here the chain is an if/else-if with a return in
			// each branch, so at most one of steps 1–9 is shown per frame.
			if (IsStepComplete(0) && !IsStepComplete(1))
			{
				TutorialWindow.Instance.Show(new TutorialDescription
				{
					Text = "tutorial_meta4_2",
					ArrowType = ArrowType.Down,
					Offset = Vector3.right * 60,
					TutorialButtonImage = _metaMapController.ShopButton.GetComponent<Image>(),
					TutorialEntity = Entity.Null,
					TutorialEntityPosition = Vector3.zero,
					Delay = 0.5f,
					Right = true,
					MetaIgnoreWindow = true
				});

				CompleteStep(1);
				return;
			}
			else if (IsStepComplete(1) && !IsStepComplete(2) && _metaMapController.MainShopWindow.Shown)
			{
				TutorialWindow.Instance.Show(new TutorialDescription
				{
					Text = "tutorial_meta4_3",
					ArrowType = ArrowType.None,
					Offset = Vector3.zero,
					TutorialButtonImage = null,
					TutorialEntity = Entity.Null,
					TutorialEntityPosition = Vector3.zero,
					IgnoreButton = true,
					Delay = 0.5f,
					Right = true
				});

				CompleteStep(2);
				return;
			}
			else if (IsStepComplete(2) && !IsStepComplete(3) && _metaMapController.MainShopWindow.Shown)
			{
				// The first slot whose building is Car is chosen; the same lookup pattern is used
				// for the warehouse, water pump, bear cage and bakery steps.
				BuildingUpgradeSlot carSlot =
					_metaMapController.MainShopWindow.Slots.FirstOrDefault(s =>
						s.LevelBuilding == LevelBuilding.Car);

				// A missing slot returns without completing the step, so it is retried next frame
				// while the shop is open.
				if (carSlot == null)
					return;

				TutorialWindow.Instance.Show(new TutorialDescription
				{
					Text = "tutorial_meta4_4",
					ArrowType = ArrowType.Down,
					Offset = Vector3.zero,
					TutorialButtonImage = carSlot.GetComponent<Image>(),
					TutorialEntity = Entity.Null,
					TutorialEntityPosition = Vector3.zero,
					IgnoreButton = true,
					Delay = 0.5f,
					Right = true
				});

				CompleteStep(3);
				return;
			}
			else if (IsStepComplete(3) && !IsStepComplete(4) && _metaMapController.MainShopWindow.Shown)
			{
				BuildingUpgradeSlot warehouseSlot =
					_metaMapController.MainShopWindow.Slots.FirstOrDefault(s =>
						s.LevelBuilding == LevelBuilding.Warehouse);

				if (warehouseSlot == null)
					return;

				TutorialWindow.Instance.Show(new TutorialDescription
				{
					Text = "tutorial_meta4_5",
					ArrowType = ArrowType.Down,
					Offset = Vector3.zero,
					TutorialButtonImage = warehouseSlot.GetComponent<Image>(),
					TutorialEntity = Entity.Null,
					TutorialEntityPosition = Vector3.zero,
					IgnoreButton = true,
					Delay = 0.5f
				});

				CompleteStep(4);
				return;
			}
			else if (IsStepComplete(4) && !IsStepComplete(5) && _metaMapController.MainShopWindow.Shown)
			{
				BuildingUpgradeSlot waterPumpSlot =
					_metaMapController.MainShopWindow.Slots.FirstOrDefault(s =>
						s.LevelBuilding == LevelBuilding.WaterPump);

				if (waterPumpSlot == null)
					return;

				TutorialWindow.Instance.Show(new TutorialDescription
				{
					Text = "tutorial_meta4_6",
					ArrowType = ArrowType.Down,
					Offset = Vector3.zero,
					TutorialButtonImage = waterPumpSlot.GetComponent<Image>(),
					TutorialEntity = Entity.Null,
					TutorialEntityPosition = Vector3.zero,
					IgnoreButton = true,
					Delay = 0.5f,
					Right = true
				});

				CompleteStep(5);
				return;
			}
			else if (IsStepComplete(5) && !IsStepComplete(6) && _metaMapController.MainShopWindow.Shown)
			{
				BuildingUpgradeSlot bearCageSlot =
					_metaMapController.MainShopWindow.Slots.FirstOrDefault(s =>
						s.LevelBuilding == LevelBuilding.BearCage);

				if (bearCageSlot == null)
					return;

				TutorialWindow.Instance.Show(new TutorialDescription
				{
					Text = "tutorial_meta4_7",
					ArrowType = ArrowType.Down,
					Offset = Vector3.zero,
					TutorialButtonImage = bearCageSlot.GetComponent<Image>(),
					TutorialEntity = Entity.Null,
					TutorialEntityPosition = Vector3.zero,
					IgnoreButton = true,
					Delay = 0.5f,
					Right = true
				});

				CompleteStep(6);
				return;
			}
			else if (IsStepComplete(6) && !IsStepComplete(7) && _metaMapController.MainShopWindow.Shown)
			{
				BuildingUpgradeSlot bakerySlot =
					_metaMapController.MainShopWindow.Slots.FirstOrDefault(s =>
						s.LevelBuilding == LevelBuilding.Bakery);

				if (bakerySlot == null)
					return;

				// Unlike the earlier slot steps, this highlights the slot's Button image rather
				// than the slot's own image, and sets MetaIgnoreWindow.
				TutorialWindow.Instance.Show(new TutorialDescription
				{
					Text = "tutorial_meta4_8",
					ArrowType = ArrowType.Down,
					Offset = Vector3.zero,
					TutorialButtonImage = bakerySlot.Button.GetComponent<Image>(),
					TutorialEntity = Entity.Null,
					TutorialEntityPosition = Vector3.zero,
					Delay = 0.5f,
					Right = true,
					MetaIgnoreWindow = true
				});

				CompleteStep(7);
				return;
			}
			else if (IsStepComplete(7) && !IsStepComplete(8) && _metaMapController.BuildingUpgradeDetailsWindow.Shown)
			{
				TutorialWindow.Instance.Show(new TutorialDescription
				{
					Text = "tutorial_meta4_8",
					ArrowType = ArrowType.Down,
					Offset = Vector3.zero,
					TutorialButtonImage = _metaMapController.BuildingUpgradeDetailsWindow.BuyButton.GetComponent<Image>(),
					TutorialEntity = Entity.Null,
					TutorialEntityPosition = Vector3.zero,
					Delay = 0.1f,
					Right = true,
					MetaIgnoreWindow = true
				});

				CompleteStep(8);
				return;
			}
			else if (IsStepComplete(8) && !IsStepComplete(9) && _metaMapController.MainShopWindow.Shown)
			{
				TutorialWindow.Instance.Show(new TutorialDescription
				{
					Text = "tutorial_meta4_9",
					ArrowType = ArrowType.None,
					Offset = Vector3.zero,
					TutorialButtonImage = null,
					TutorialEntity = Entity.Null,
					TutorialEntityPosition = Vector3.zero,
					IgnoreButton = true,
					Delay = 0.5f,
					Right = true
				});

				CompleteStep(9);
				return;
			}
		}
	}
}
