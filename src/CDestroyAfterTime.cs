using UnityEngine;

public class CDestroyAfterTime : MonoBehaviour {

	//        VARIABLES

	private float m_StartTime;
	public float m_Time = 2.0f;



	//        FONCTIONS

	// Use this for initialization
	void Start () {
		m_StartTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        // Measured from Start, so the countdown starts on the first frame, not at instantiation.
        if (m_StartTime + m_Time <= Time.time)
        {
            Destroy(gameObject);
        }
	}
}
