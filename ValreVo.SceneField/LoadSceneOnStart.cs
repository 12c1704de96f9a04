/*
 * Waits a serialized number of frames after the component starts, then loads the scene named by
 * its SceneField through Unity's SceneManager.
 */
namespace ValreVo.SceneField
{
    using System.Collections;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class LoadSceneOnStart : MonoBehaviour
    {
        [SerializeField]
        private SceneField sceneToLoad;

        [SerializeField]
        private int framesDelay;

        private IEnumerator Start()
        {
            // Each yield waits one frame, so zero or negative delays load the scene immediately.
            for (int frames = this.framesDelay; frames > 0; frames--)
            {
                yield return null;
            }

            SceneManager.LoadScene(this.sceneToLoad.SceneName);
        }
    }
}
