// Stand-in for the Unity engine's scene loading: the host registers the builder of its one scene.
// Not Unity's code.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public class SceneManager
    {
        public static Action sceneBuilder;

        public static Scene GetActiveScene() => new Scene();

        /// <summary>
        /// Ends every scene object and builds the scene again with the registered builder.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuilder);
    }
}
