using FarmFrenzy.Tutorial;
using ValreVo.EnumedArray;

namespace FarmFrenzy.Core.Tutorial
{
    /// <summary>
    /// The profile's tutorial progress: per tutorial one number whose bit n means "step n done".
    /// </summary>
    public class ProfileTutorials
    {
        private readonly EnumedArray<int, TutorialSteps> _steps = EnumedArray<int, TutorialSteps>.Create();

        public int GetStep(TutorialSteps tutorial)
        {
            return _steps.GetValue(tutorial);
        }

        public void SetStep(TutorialSteps tutorial, int steps)
        {
            _steps.SetValue(tutorial, steps);
        }
    }
}
