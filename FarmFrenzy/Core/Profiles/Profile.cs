using FarmFrenzy.Core.Meta;
using FarmFrenzy.Core.Tutorial;
using ValreVo.EnumedArray;

namespace FarmFrenzy.Core.Profiles
{
    /// <summary>
    /// A player's progress. A new profile starts empty: no level played, nothing built, no coins
    /// and no tutorial step done.
    /// </summary>
    public class Profile
    {
        public readonly ProfileLevels ProfileLevels = new ProfileLevels();
        public readonly ProfileUpgrades ProfileUpgrades = new ProfileUpgrades();
        public readonly ProfileWallet ProfileWallet = new ProfileWallet();
        public readonly ProfileTutorials Tutorials = new ProfileTutorials();
    }

    public class ProfileLevels
    {
        /// <summary>
        /// Zero-based index of the level being played.
        /// </summary>
        public int SelectedLevel;

        /// <summary>
        /// One result per level, by zero-based index.
        /// </summary>
        public readonly LevelResult[] LevelResults = new LevelResult[110];
    }

    public class ProfileUpgrades
    {
        /// <summary>
        /// Each map building's level; 0 means not built.
        /// </summary>
        public readonly EnumedArray<int, MetaBuilding> MetaBuildingLevels = EnumedArray<int, MetaBuilding>.Create();
    }

    public class ProfileWallet
    {
        public int Coins;
        public int PurpleStars;
    }

    /// <summary>
    /// A level's result. The map tutorials compare it with Done.
    /// </summary>
    public enum LevelResult
    {
        None = 0,
        Done = 2,
    }
}
