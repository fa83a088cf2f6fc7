using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Component whose Failed method has no effect.
/// </summary>
public class 	SceneManagement	:	MonoBehaviour
{
	public				SceneManagement					() { }

	public	void		Failed							()
	{
		
	}
}
