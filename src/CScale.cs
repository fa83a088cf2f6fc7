/*
 * Pops a sprite in and out: its uniform scale grows from zero toward m_Max, then its alpha falls
 * by m_FadeSpeed per second until the object is destroyed. m_IsFading switches the phase once and
 * never switches back.
 */
using UnityEngine;

public class CScale : MonoBehaviour {

    public float m_Min;
    public float m_Max = 1.0f;
    public float m_Time = 0.75f;
    public float m_FadeSpeed = 5.0f;
    public float m_Mult = 4.0f;


    bool m_IsFading = false;
    float m_Cur = 0.0f;

    SpriteRenderer m_Renderer;

    // Use this for initialization

    void Awake()
    {
        m_Renderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update ()
    {
		if (!m_IsFading)
        {
            // The scale is written before the step, so it trails m_Cur by one frame; with the
            // defaults and a 0.1 s frame, 0 steps to 0.1·1.33 + 1·0.1·4 ≈ 0.53.
            transform.localScale = new Vector3(m_Cur, m_Cur, m_Cur);

            // constant part first, 
            // then speed accorting to difference
            m_Cur += Time.deltaTime * ((m_Max - m_Min) / m_Time) + 
                     (m_Max - m_Cur) * Time.deltaTime * m_Mult;

            if (m_Cur >= m_Max)
            {
                m_IsFading = true;
            }
        }
        else
        {
            Color tmp = m_Renderer.color;
            tmp.a -= Time.deltaTime * m_FadeSpeed;

            if (tmp.a <= 0.0f)
            {
                DestroyImmediate(gameObject);
            }
            else
            {
                m_Renderer.color = tmp;
            }
        }
	}
}
