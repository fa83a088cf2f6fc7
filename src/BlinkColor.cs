/*
 * Samples a gradient at a position that moves between 0 and 1, and copies that color each frame to
 * whichever sprite renderer, UI text or text mesh sits on the same object. Enabling the component
 * restarts from the gradient's start. Update then moves the position by mBlinkSpeed per second and
 * reverses direction at each end.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkColor : MonoBehaviour
{
    public float mBlinkSpeed;
    public Gradient mColor;

    public SpriteRenderer mSpRend;
    public Text mText;
    public TextMesh mTextMes;

    public bool mDisableAfterFirstPass;
    float mCurrentValue;
    float mCurrentMult = 1.0f;
    
    void Awake()
    {
        // These calls overwrite any references set in the Inspector. A reference stays null when
        // its component is absent, and null references are skipped.
        mSpRend = GetComponent<SpriteRenderer>();
        mText = GetComponent<Text>();
        mTextMes = GetComponent<TextMesh>();
    }

    public void StartEffect()
    {
        enabled = true;

        mCurrentValue = 0.0f;
        mCurrentMult = 1.0f;

        Color colValue = mColor.Evaluate(mCurrentValue);

        if (mSpRend != null)
        {
            mSpRend.color = colValue;
        }

        if (mText != null)
        {
            mText.color = colValue;
        }

        if (mTextMes != null)
        {
            mTextMes.color = colValue;
        }
    }

    private void OnEnable()
    {
        StartEffect();
    }

    // Update is called once per frame
    void Update()
    {
        mCurrentValue += Time.deltaTime * mBlinkSpeed * mCurrentMult;

        // With mBlinkSpeed 2 the rising pass takes half a second. When mDisableAfterFirstPass is
        // set, the first turnaround stops further updates, but this frame still applies the
        // clamped end color.
        if (mCurrentMult > 0 && mCurrentValue >= 1.0f)
        {
            if(mDisableAfterFirstPass)
                enabled = false;

            mCurrentValue = 1.0f;
            mCurrentMult = -mCurrentMult;
        }
        else if (mCurrentMult < 0 && mCurrentValue <= 0)
        {
            if(mDisableAfterFirstPass)
                enabled = false;

            mCurrentValue = 0.0f;
            mCurrentMult = -mCurrentMult;
        }

        Color colValue = mColor.Evaluate(mCurrentValue);

        if (mSpRend != null)
        {
            mSpRend.color = colValue;
        }

        if (mText != null)
        {
            mText.color = colValue;
        }

        if (mTextMes != null)
        {
            mTextMes.color = colValue;
        }
    }
}
