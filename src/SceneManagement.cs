using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Component whose Failed method reloads the active scene.
/// </summary>
public class 	SceneManagement	:	MonoBehaviour
{
	public	void		Failed							()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}
}
