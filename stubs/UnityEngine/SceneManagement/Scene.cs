// Stand-in for Unity's UnityEngine.SceneManagement.Scene: a loaded scene's name, path and build index.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly string mName;
        private readonly int mBuildIndex;

        internal Scene(string name, int buildIndex)
        {
            mName = name;
            mBuildIndex = buildIndex;
        }

        public string name
        {
            get { return mName; }
        }

        /// <summary>"Assets/Scenes/&lt;name&gt;.unity"; SceneManager.LoadScene accepts it as well as the name.</summary>
        public string path
        {
            get { return mName == null ? null : SceneRegistry.PathOf(mName); }
        }

        /// <summary>-1 for the default (invalid) scene, as in Unity.</summary>
        public int buildIndex
        {
            get { return mName == null ? -1 : mBuildIndex; }
        }
    }
}
