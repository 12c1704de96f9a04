namespace FarmFrenzy.Level
{
    /// <summary>
    /// The state of the level being played, injected.
    /// </summary>
    public class LevelState
    {
        public bool Started;
    }
}
