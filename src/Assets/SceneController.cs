/*
 * Keeps the scene list that other scripts read by index, and wraps scene loading and quitting
 * behind the first instance to wake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
    public static SceneController sceneController;
    public List<string> sceneNames = new List<string>();

    private void Awake()
    {
        if (!sceneController)
        {
            sceneController = this;
        }

        //edit based on players scene name
        sceneNames.Add("MainMenu");
        sceneNames.Add("FightScene");
        sceneNames.Add("WinScene");



    }

    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);


    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
