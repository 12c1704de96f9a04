/*
 * A plain class that holds an entity manager, an entity query for cars and a reference to the car
 * delivery window.
 */
using FarmFrenzy.Common.Animation.Easing;
using FarmFrenzy.LevelUI.Delivery.Car;
using Unity.Entities;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace FarmFrenzy.Tutorial
{
    public class TutorialLevelUnknownCar
    {
        #region Variables
        private EntityManager _entityManager;
        private EntityQuery _carQuery;

        private CarDeliveryWindow _carDeliveryWindow;
        #endregion Variables
    }
}
