using FarmFrenzy.Configs;
using FarmFrenzy.Core.Profiles;
using FarmFrenzy.Core.Tutorial;
using FarmFrenzy.MetaMap;
using Unity.Entities;
using UnityEngine;
using Zenject;

namespace FarmFrenzy.Tutorial
{
	/// <summary>
	/// Shows one dialog the first time the meta map is open after level 42 is done. The step is
	/// saved as complete, so the dialog never returns.
	/// </summary>
	public class TutorialMeta42 : TutorialStep
	{
		[Inject] private MetaConfig _metaConfig;
		private MetaMapController _metaMapController;
		private Profile _activeProfile;

		protected override TutorialSteps CurrentStep => TutorialSteps.Meta42;

		private void Start()
		{
			if (IsStepComplete(0))
			{
				enabled = false;
				Destroy(this);
				return;
			}

			_metaMapController = FindObjectOfType<MetaMapController>();
			_activeProfile = ProfileProvider.ActiveProfile;
		}

		private void Update()
		{
			if (!_metaMapController.MetaScreenBottom.Shown)
				return;

			// LevelResults is zero-based, so index 41 is level 42. The hint waits until that
			// result is Done or later in the enum.
			if (_activeProfile.ProfileLevels.LevelResults[41] < LevelResult.Done)
				return;

			// Once CompleteStep(0) runs, this guard stops the dialog from being queued again on
			// every later frame.
			if (IsStepComplete(0))
				return;

			TutorialWindow.Instance.Show(new TutorialDescription
			{
				Text = "dialog_meta42_1",
				ArrowType = ArrowType.None,
				Offset = Vector3.zero,
				TutorialButtonImage = null,
				TutorialEntity = Entity.Null,
				TutorialEntityPosition = Vector3.zero,
				Delay = 0.5f
			});

			CompleteStep(0);
		}
	}
}
