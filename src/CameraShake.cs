using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public static CameraShake INSTANCE;


    // Transform of the camera to shake. Grabs the gameObject's transform
    // if null.
    public Transform camTransform;

    // How long the object should shake for.
    private float shake = 0f;
    public float shakeDuration = 0f;
    public float BigshakeDuration = 0f;
    public float SmallshakeDuration = 0f;
    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;
    public float BigShakeAmount = 0.7f;
    public float SmallShakeAmount = 0.7f;

    Vector3 originalPos;


    void Awake()
    {
      INSTANCE = this;
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    public void Shake()
    {
      // Keeps the current shakeAmount, so a plain Shake uses whatever amplitude the last Big or
      // Small shake set.
      shake = shakeDuration;
    }

    public void BigShake()
    {
      shake = BigshakeDuration;
      shakeAmount = BigShakeAmount;
    }

    public void SmallShake()
    {
      shake = SmallshakeDuration;
      shakeAmount = SmallShakeAmount;
    }
    void OnEnable()
    {
        // The rest position is captured on enable; moving the camera while it is enabled is
        // overwritten when the shake ends.
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (shake > 0)
        {
            // The offset scales with Time.deltaTime, so at 60 fps an amount of 0.7 moves the
            // camera at most about 0.012 units.
            camTransform.localPosition = originalPos + Random.insideUnitSphere * Time.deltaTime * shakeAmount  ;
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shake = 0f;
            // Snaps back to the rest position on every frame with no shake, which holds the camera
            // fixed at originalPos.
            camTransform.localPosition = originalPos;
        }
    }
}
