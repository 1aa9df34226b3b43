// a plain stand-in for unity's scene manager
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // takes effect at the end of the frame; a name that no scene has is refused
        public static void LoadScene(string sceneName)
        {
            if (Engine.scenes.ContainsKey(sceneName))
            {
                Engine.nextScene = sceneName;
            }
            else
            {
                Debug.Log("Scene '" + sceneName + "' is not in the build; " + Engine.scene + " stays");
            }
        }
    }
}
