/*
 * Builds each scene's content in code and registers it with EngineHost by name, so each load runs
 * its builder on an emptied scene and a fresh entity World. The boot scene holds only a scene
 * loader whose private fields are filled by reflection with the first scene's name and a
 * framesDelay of 3. The map and the level first build a canvas with the tutorial window, then
 * their windows, buttons, tutorial components and entities; after that every behaviour gets the
 * container's LevelState and MetaConfig injected. Register has to run before any load, because
 * EngineHost.LoadScene throws for a name that was never registered.
 */
using System;
using FarmFrenzy.Common;
using FarmFrenzy.Configs;
using FarmFrenzy.Core.Level.Buildings;
using FarmFrenzy.Core.Level.Goods;
using FarmFrenzy.Core.Level.WarehouseBox;
using FarmFrenzy.Core.Meta;
using FarmFrenzy.Level;
using FarmFrenzy.Level.Animals.Producing;
using FarmFrenzy.Level.Buildings.Plane;
using FarmFrenzy.Level.Buildings.ProducerBuilding;
using FarmFrenzy.LevelUI.Delivery.Plane;
using FarmFrenzy.LevelUI.LevelObjects.ProducerBuilding.Buttons;
using FarmFrenzy.MetaMap;
using FarmFrenzy.MetaMap.MetaMap;
using FarmFrenzy.MetaMap.MetaMap.MainShop;
using FarmFrenzy.MetaMap.MetaMap.MetaBuildings;
using FarmFrenzy.Tutorial;
using Unity.Entities;
using UnityEngine;
using UnityEngine.UI;
using ValreVo.SceneField;
using Zenject;

namespace FarmFrenzy.Example
{
    /// <summary>
    /// The content of the game's scenes, which the editor would hold: the boot scene loads the first
    /// scene after a few frames; the town map and the level hold their UI, tutorials and entities.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// These names are EngineHost's scene keys: Program loads Boot and passes MetaMap or Level
        /// as the first scene.
        /// </summary>
        public const string Boot = "Boot";
        public const string MetaMap = "MetaMap";
        public const string Level = "Level";

        /// <summary>
        /// Registers the scenes. Each scene's components get levelState and metaConfig injected.
        /// </summary>
        public static void Register(string firstScene, LevelState levelState, MetaConfig metaConfig)
        {
            // Both scenes share one container, so the same LevelState and MetaConfig instances
            // reach the map and the level across loads.
            var container = new DiContainer();
            container.BindInstance(levelState);
            container.BindInstance(metaConfig);

            // Each builder is a lambda, so nothing is created until its scene loads. Registering a
            // name a second time replaces its builder. Boot's content is not passed through
            // Inject.
            EngineHost.RegisterScene(Boot, () => CreateBoot(firstScene));
            EngineHost.RegisterScene(MetaMap, () => Inject(container, CreateMetaMap));
            EngineHost.RegisterScene(Level, () => Inject(container, CreateLevel));
        }

        private static void CreateBoot(string firstScene)
        {
            // These are private serialized fields, so SetField writes them by their exact names.
            // If a name does not match, GetField returns null and the SetValue call throws.
            var sceneField = new SceneField();
            EngineHost.SetField(sceneField, "m_SceneName", firstScene);

            var loader = new GameObject("SceneLoader").AddComponent<LoadSceneOnStart>();
            EngineHost.SetField(loader, "sceneToLoad", sceneField);
            EngineHost.SetField(loader, "framesDelay", 3);
        }

        private static void CreateMetaMap()
        {
            // The canvas comes first, so the TutorialWindow's Awake has set Instance before any
            // tutorial component is added and woken.
            var canvas = CreateCanvas();

            var controller = new GameObject("MetaMapController").AddComponent<MetaMapController>();
            // Only the bottom bar starts active. Every other window starts inactive, so its Shown
            // is false.
            controller.MetaScreenBottom = CreateWindow<MetaScreenBottom>("MetaScreenBottom", canvas, true);
            controller.ShopButton = CreateButton("ShopButton", canvas, new Vector3(300f, -400f, 0f));

            controller.MainShopWindow = CreateWindow<MainShopWindow>("MainShopWindow", canvas, false);
            // Enum.GetValues returns the values in ascending order. Slots[(int)building] fills
            // every index only while LevelBuilding runs 0 to n-1 with no gaps.
            var buildings = Enum.GetValues<LevelBuilding>();
            controller.MainShopWindow.Slots = new BuildingUpgradeSlot[buildings.Length];
            foreach (var building in buildings)
            {
                // Slots sit 100 apart from x = -200: Car at -200, Warehouse at -100, WaterPump at
                // 0, BearCage at 100 and Bakery at 200, all at y = 100.
                var position = new Vector3(-200f + 100f * (int)building, 100f, 0f);
                var slotImage = CreateImage($"{building}Slot", controller.MainShopWindow.transform, position);
                var slot = slotImage.gameObject.AddComponent<BuildingUpgradeSlot>();
                slot.LevelBuilding = building;
                // Each slot's button is parented to the slot image and sits 40 below it, at y =
                // 60.
                slot.Button = CreateButton($"{building}SlotButton", slotImage.transform, position + Vector3.up * -40f);
                controller.MainShopWindow.Slots[(int)building] = slot;
            }

            controller.BuildingUpgradeDetailsWindow = CreateWindow<BuildingUpgradeDetailsWindow>("BuildingUpgradeDetailsWindow", canvas, false);
            controller.BuildingUpgradeDetailsWindow.BuyButton = CreateButton("DetailsBuyButton", controller.BuildingUpgradeDetailsWindow.transform, new Vector3(0f, -150f, 0f));
            controller.MetaAnimalUpgradeWindow = CreateWindow<MetaAnimalUpgradeWindow>("MetaAnimalUpgradeWindow", canvas, false);
            controller.MetaAnimalUpgradeWindow.BuyAnimalButton = CreateButton("BuyAnimalButton", controller.MetaAnimalUpgradeWindow.transform, new Vector3(0f, -200f, 0f));
            // Unlike the other windows, no controller field references the build window.
            var buildWindow = CreateWindow<MetaBuildingBuildWindow>("MetaBuildingBuildWindow", canvas, false);
            buildWindow.BuyButton = CreateButton("BuildBuyButton", buildWindow.transform, new Vector3(0f, -250f, 0f));

            var tutorials = new GameObject("Tutorials");
            tutorials.AddComponent<TutorialMeta1>();
            tutorials.AddComponent<TutorialMeta2>();
            tutorials.AddComponent<TutorialMeta3>();
            tutorials.AddComponent<TutorialMeta4>();
            tutorials.AddComponent<TutorialMeta5>();
            tutorials.AddComponent<TutorialMeta25>();
            tutorials.AddComponent<TutorialMeta30>();
            tutorials.AddComponent<TutorialMeta36>();
            tutorials.AddComponent<TutorialMeta42>();
            tutorials.AddComponent<TutorialMeta48>();
            tutorials.AddComponent<TutorialMeta56>();
            tutorials.AddComponent<TutorialMeta62>();
            tutorials.AddComponent<TutorialMeta90>();
            tutorials.AddComponent<TutorialMeta110>();
            tutorials.AddComponent<TutorialPurpleStars>();

            // The map's buildings stand in a row, 10 apart, from the House at (10, 5, 0).
            foreach (var building in Enum.GetValues<MetaBuilding>())
            {
                var position = new Vector3(10f * ((int)building + 1), 5f, 0f);
                // Each map building is an entity that carries BuildingClickData with its type,
                // plus a Transform at its row position.
                CreateEntity(building.ToString(), position, new BuildingClickData { Type = building });
            }
        }

        private static void CreateLevel()
        {
            var canvas = CreateCanvas();

            var tutorials = new GameObject("Tutorials");
            tutorials.AddComponent<TutorialLevel8>();
            tutorials.AddComponent<TutorialLevel9>();

            foreach (var slot in Enum.GetValues<LevelBuildingSlot>())
            {
                foreach (var type in Enum.GetValues<ProducerBuildingButtonType>())
                {
                    // Slots are 100 apart and Secondary sits 50 below Primary. BuildingSlot5 gets
                    // Primary at (0, -300) and Secondary at (0, -350); BuildingSlot6 gets the same
                    // rows at x = 100.
                    var position = new Vector3(100f * (int)slot, -300f - 50f * (int)type, 0f);
                    // ProducerBuildingButton shares a GameObject with its Button and Image, so the
                    // slot and type can be read from the button's own object.
                    var button = CreateButton($"{slot}{type}Button", canvas, position).gameObject.AddComponent<ProducerBuildingButton>();
                    button.LevelBuildingSlot = slot;
                    button.Type = type;
                }
            }

            var planeWindow = CreateWindow<PlaneDeliveryWindow>("PlaneDeliveryWindow", canvas, false);
            planeWindow.OrderButton = CreateButton("PlaneOrderButton", planeWindow.transform, new Vector3(0f, -200f, 0f));
            // The cream slot has no position of its own. Its single order button sits at (-100, 0,
            // 0) under it.
            var creamSlot = new GameObject("CreamSlot").AddComponent<PlaneGoodsSlot>();
            creamSlot.transform.parent = planeWindow.transform;
            creamSlot.GoodsType = LevelWarehouseBox.Cream;
            creamSlot.OrderButtons = new[] { CreateButton("CreamOrderButton", creamSlot.transform, new Vector3(-100f, 0f, 0f)) };

            // These three entities are the only ones in the level's World: a producer building,
            // the idle plane and a cow that produces milk.
            CreateEntity("Bakery", new Vector3(20f, 0f, 0f), new ProducerBuildingSettingsData());
            CreateEntity("Plane", new Vector3(40f, 20f, 0f), new PlaneIdleStateData());
            CreateEntity("Cow", new Vector3(-30f, 0f, 0f), new ProducingAnimalSettingsData { ProducedGoods = LevelGoods.Milk });
        }

        // Zenject's scene context fills the [Inject] fields of the scene's components before the
        // first frame.
        private static void Inject(DiContainer container, Action createContent)
        {
            // Content is built first, so every behaviour exists when the loop runs. Awake already
            // ran when each component was added, so [Inject] fields are still unset inside Awake.
            // FindObjectsOfTypeAll also returns inactive objects, so hidden windows get injected
            // too.
            createContent();
            foreach (var behaviour in Resources.FindObjectsOfTypeAll<MonoBehaviour>())
            {
                container.Inject(behaviour);
            }
        }

        // Creates the UI canvas with the tutorial window on it, whose Button is its tap area.
        private static Transform CreateCanvas()
        {
            // TutorialWindow's Start takes the Button on its own GameObject as its tap area, so
            // both components must share this object.
            var canvas = new GameObject("Canvas").transform;
            var window = new GameObject("TutorialWindow");
            window.transform.parent = canvas;
            window.AddComponent<Button>();
            window.AddComponent<TutorialWindow>();
            return canvas;
        }

        /// <summary>
        /// EngineHost runs Start and Update only for objects active in the hierarchy. A window
        /// created hidden stays idle until it is activated.
        /// </summary>
        private static T CreateWindow<T>(string name, Transform parent, bool shown) where T : Window, new()
        {
            var window = new GameObject(name).AddComponent<T>();
            window.transform.parent = parent;
            window.gameObject.SetActive(shown);
            return window;
        }

        /// <summary>
        /// The position is set after parenting and is a world position, not one relative to the
        /// parent.
        /// </summary>
        private static Image CreateImage(string name, Transform parent, Vector3 position)
        {
            var image = new GameObject(name).AddComponent<Image>();
            image.transform.parent = parent;
            image.transform.position = position;
            return image;
        }

        private static Button CreateButton(string name, Transform parent, Vector3 position)
        {
            // A button is an Image with a Button on the same GameObject. TutorialWindow relies on
            // this when it takes the Button from a hint's image.
            return CreateImage(name, parent, position).gameObject.AddComponent<Button>();
        }

        // An entity with the data and a Transform at the position.
        private static void CreateEntity<T>(string name, Vector3 position, T data) where T : struct, IComponentData
        {
            // The GameObject only supplies a Transform.
            var transform = new GameObject(name).transform;
            transform.position = position;

            var entityManager = World.DefaultGameObjectInjectionWorld.EntityManager;
            var entity = entityManager.CreateEntity();
            entityManager.AddComponentData(entity, data);
            // The Transform is added to the entity as a managed component object, so the entity's
            // position can be read through it. The entity lives in the current World, which the
            // next scene load replaces.
            entityManager.AddComponentObject(entity, transform);
        }
    }
}
