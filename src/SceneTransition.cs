/*
 * Loads the scene named in its scene field when PerformTransition is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransition : MonoBehaviour
{
    public string scene;

    public void PerformTransition()
    {
        SceneManager.LoadScene(scene);
    }
}
