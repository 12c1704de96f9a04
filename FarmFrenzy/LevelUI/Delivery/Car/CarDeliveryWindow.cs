using FarmFrenzy.Common;

namespace FarmFrenzy.LevelUI.Delivery.Car
{
    /// <summary>
    /// The window where the player sends goods by car.
    /// </summary>
    public class CarDeliveryWindow : Window
    {
    }
}
