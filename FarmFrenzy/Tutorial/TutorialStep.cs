using UnityEngine;

namespace FarmFrenzy.Tutorial
{
    /// <summary>
    /// Base of the tutorial components. A tutorial's progress is one number in the active profile
    /// whose bit n means "step n done", so steps can be completed in any order.
    /// </summary>
    public abstract class TutorialStep : MonoBehaviour
    {
        protected abstract TutorialSteps CurrentStep { get; }

        protected bool IsStepComplete(int step)
        {
            return (ProfileProvider.ActiveProfile.Tutorials.GetStep(CurrentStep) & (1 << step)) != 0;
        }

        protected void CompleteStep(int step)
        {
            var tutorials = ProfileProvider.ActiveProfile.Tutorials;
            tutorials.SetStep(CurrentStep, tutorials.GetStep(CurrentStep) | (1 << step));
        }
    }
}
