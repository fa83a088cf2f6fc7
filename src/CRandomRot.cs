using UnityEngine;

public class CRandomRot : MonoBehaviour
{
	void Awake()
	{
		// Random tilt of up to 45 degrees on x and y, and 0 to 30 degrees on z.
		this.transform.localRotation = Quaternion.Euler(new Vector3(Random.Range(-45.0f, 45.0f), Random.Range(-45.0f, 45.0f), Random.Range(0.0f, 30.0f)));
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
