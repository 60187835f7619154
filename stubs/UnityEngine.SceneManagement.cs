// Stand-in for Unity's scene loading (UnityEngine.SceneManagement), not Unity itself: a load takes
// effect at the end of the frame and builds the scene from Engine.scenes.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            if (!Engine.scenes.ContainsKey(sceneName)) throw new ArgumentException("No scene named " + sceneName);
            Engine.sceneToLoad = sceneName;
        }

        public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }
    }
}
