/*
 * Scrolls the material's main texture offset by mSpeed per second.
 */
using UnityEngine;

public class TileMaterial : MonoBehaviour
{
    public Material mTileMat;
    public Vector2 mSpeed;
    public Vector2 mCurOffset;

    // Update is called once per frame
    void Update ()
    {
        mCurOffset += mSpeed * Time.deltaTime;
        // Together these loops keep each component in [1, 2): 2.3 drops to 0.3 and then rises to
        // 1.3, and 0.5 becomes 1.5.
        while (mCurOffset.x > 1.0f)
        {
            mCurOffset.x -= 1.0f;
        }
        while (mCurOffset.y > 1.0f)
        {
            mCurOffset.y -= 1.0f;
        }
        while (mCurOffset.x < 1.0f)
        {
            mCurOffset.x += 1.0f;
        }
        while (mCurOffset.y < 1.0f)
        {
            mCurOffset.y += 1.0f;
        }
        mTileMat.SetTextureOffset("_MainTex", mCurOffset);
    }
}
