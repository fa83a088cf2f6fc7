/*
 * Loads the scene at the next build index when Space, Return or keypad Enter is pressed; that
 * scene must be in the build.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LaunchGameOnKeyStroke : MonoBehaviour
{
    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Space) 
            || Input.GetKeyDown(KeyCode.Return) 
            || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            int nextIndex = SceneManager.GetActiveScene().buildIndex + 1;
            SceneManager.LoadScene(nextIndex);
        }
	}
}
