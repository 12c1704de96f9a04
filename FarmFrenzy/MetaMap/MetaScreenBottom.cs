using FarmFrenzy.Common;

namespace FarmFrenzy.MetaMap
{
    /// <summary>
    /// The map's bottom bar.
    /// </summary>
    public class MetaScreenBottom : Window
    {
    }
}
