namespace ValreVo.SceneField
{
    using UnityEngine;

    /// <summary>
    /// This is used for creating a custom SceneField. Requires use of unity's SceneManager.
    /// </summary>
    [System.Serializable]
    public class SceneField
    {
        /// <summary>
        /// Holds the editor-picked asset; only m_SceneName is read at runtime.
        /// </summary>
        [SerializeField] private Object m_SceneAsset;
        [SerializeField] private string m_SceneName = "";

        // makes it work with the existing Unity methods (LoadLevel/LoadScene)
        public static implicit operator string(SceneField sceneField)
        {
            // Throws on a null sceneField, since it dereferences without checking.
            return sceneField.SceneName;
        }

        public string SceneName
        {
            get { return this.m_SceneName;  }
        }
    }
}
