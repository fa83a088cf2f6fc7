/*
 * Screen effects for hits. SlowEffect freezes the game by setting Time.timeScale to 0, restores 1
 * after mEffectDuration real seconds, then destroys itself. ZoomEffect, on the camera, blends the
 * orthographic size toward mDestSize over mEffectDuration once start is called, then blends back.
 * Both count with unscaled time, so they keep running while the game is frozen. EffectManager is
 * the scene-wide access point that spawns tinted point effects and slow effects and forwards zoom
 * requests.
 */
using UnityEngine;

public class SlowEffect : MonoBehaviour
{
    public float mEffectDuration;
    float mLifeTime;

	void Start()
    {
        Time.timeScale = 0.0f;
    }
    
	// Update is called once per frame
	void Update ()
    {
        mLifeTime += Time.unscaledDeltaTime;
        if (mLifeTime >= mEffectDuration)
        {
            Time.timeScale = 1.0f;
            Destroy(gameObject);
        }

	}
}


public class ZoomEffect : MonoBehaviour {

    public float mDestSize;
    float mStartCameraSize;
    Vector3 mCamPosAtStart;
    Vector3 mDestPosition;
    bool mStarted;
    public float mEffectDuration;
    float mEffectLifeTime;

    Camera mCam;

    // Use this for initialization
    void Start ()
    {
        mCam = GetComponent<Camera>();
        mStartCameraSize = mCam.orthographicSize;
        mCamPosAtStart = mCam.transform.position;
	}

    /// <summary>
    /// Repeated calls while a zoom is running are ignored; only x comes from position, and
    /// nothing reads mDestPosition.
    /// </summary>
    public void start(Vector3 position)
    {
        if (mStarted)
        {
            return;
        }
        mStarted = true;
        mEffectLifeTime = 0.0f;
        mDestPosition = new Vector3(position.x, transform.position.y, transform.position.z);
    }

	// Update is called once per frame
	void Update ()
    {
		if (mStarted)
        {
            mEffectLifeTime += Time.unscaledDeltaTime;
            // Lerp clamps its fraction to 0–1, so with mEffectDuration 0.5 the size is halfway at
            // 0.25 s and holds mDestSize afterwards.
            mCam.orthographicSize = Mathf.Lerp(mStartCameraSize, mDestSize, mEffectLifeTime / mEffectDuration);
            if (mEffectLifeTime >= mEffectDuration)
            {
                mStarted = false;
            }
        }
        else
        {
            // Runs every idle frame, even before any zoom: elapsed time shrinks twice as fast and
            // stops at zero, so zooming back takes half of mEffectDuration and the size then rests
            // at mStartCameraSize.
            mEffectLifeTime -= Time.unscaledDeltaTime * 2;
            if (mEffectLifeTime <= 0)
            {
                mEffectLifeTime = 0;
            }
            mCam.orthographicSize = Mathf.Lerp(mStartCameraSize, mDestSize, mEffectLifeTime / mEffectDuration);
        }
	}
}

public class EffectManager : MonoBehaviour
{
    static EffectManager sInstance;
    public SlowEffect mSlowEffect;
    public ZoomEffect mZoomEffect;
    public GameObject mPointEffect;

    public static EffectManager getInstance() { return sInstance; }

    private void Awake()
    {
        // The last EffectManager to wake wins; getInstance returns null before any Awake.
        sInstance = this;
    }

    public void instanciatePointEffect(Vector3 position, Color color)
    {
        GameObject tmp = GameObject.Instantiate(mPointEffect, position, Quaternion.identity);
        tmp.GetComponent<SpriteRenderer>().color = color;
    }

    public void instanciateSlowEffect()
    {
        GameObject.Instantiate(mSlowEffect);
    }

    public void startZoomEffect(Vector3 position)
    {
        mZoomEffect.start(position);
    }

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update (){}
}
