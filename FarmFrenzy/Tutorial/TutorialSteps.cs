namespace FarmFrenzy.Tutorial
{
    /// <summary>
    /// The tutorials whose progress the profile keeps.
    /// </summary>
    public enum TutorialSteps
    {
        Level8,
        Level9,
        Meta1,
        Meta2,
        Meta3,
        Meta4,
        Meta6,
        Meta25,
        Meta30,
        Meta36,
        Meta42,
        Meta48,
        Meta56,
        Meta62,
        Meta90,
        Meta110,
        PurpleStars,
    }
}
