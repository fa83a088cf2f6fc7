using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {

    public float mLifeTimeRemaining = 5.0f;

    // Update is called once per frame
    void Update ()
    {

        mLifeTimeRemaining -= Time.deltaTime;
		if (mLifeTimeRemaining <= 0)
        {
            Destroy(gameObject);
        }
	}
}
