using UnityEngine;

public class CCircularLifeBar : MonoBehaviour
{

	private float m_currentLerpTime;

	// Offset where the texture start so the 0% is when the sprite is empty 
	private float mOffset = 0.06f;

	private float m_CurPercent = 1.0f;
	private float m_PreviousPercent = 1.0f;
	private float m_TargetPercent = 1.0f;

	// Time with wich the lifebar going from 100% to 0%
	private float m_lerpTime = 1.0f;


	// Assign the current hp and max hp to the lifebar
	// UI viewing of the lifebar is managed on the update on its own //
    public void SetPercent(int Cur, int Max)
    {
        // Max of 0 makes this division give NaN or infinity; callers pass mMaxHp.
        m_TargetPercent = (float) Cur / Max;
    }

    public void SetPercent(float Cur, float Max)
    {
        m_TargetPercent = Cur / Max;
    }

    void Start()
    {
        m_CurPercent = m_PreviousPercent;
    }

    // Update is called once per frame
    void Update()
    {
        // Idem as the healthbar, but its actually the visuals 
        // Checks the percentage of the life // 
        if (m_CurPercent != m_TargetPercent)
        {
            m_currentLerpTime += Time.deltaTime;
            if (m_currentLerpTime > m_lerpTime)
            {
                m_currentLerpTime = m_lerpTime;
            }
            float percent = m_currentLerpTime / m_lerpTime;
            // Lerps from the current value with a growing factor, so the bar eases in and reaches
            // the target once the timer reaches m_lerpTime.
            m_CurPercent
                = Mathf.Lerp(m_CurPercent, m_TargetPercent, percent);

            
			// Put the percentage so it ends when it reaches x% //
            if (Mathf.Abs(m_CurPercent - m_TargetPercent) < 0.01f)
            {
                m_CurPercent = m_TargetPercent;
                m_currentLerpTime = 0.0f;
            }
        }

        
		// Modifs the Offset depending on the lifebar //
        if (m_CurPercent != m_PreviousPercent)
        {
            float tmp = mOffset + 1.0f - m_CurPercent;
            if (tmp > 1) tmp = 1;
            // Accessing .material creates a per-renderer material instance, so each bar scrolls
            // its own texture.
            GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(tmp, 0));
            m_PreviousPercent = m_CurPercent;
        }
    }
}
