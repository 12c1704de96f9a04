using FarmFrenzy.Core.Profiles;

namespace FarmFrenzy
{
    /// <summary>
    /// Holds the profile being played. The start gives it a new profile.
    /// </summary>
    public static class ProfileProvider
    {
        public static Profile ActiveProfile { get; set; }
    }
}
