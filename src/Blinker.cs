/*
 * Every mBlinkDelay seconds of unscaled time, flips the enabled state of all listed texts, images
 * and mesh renderers together, so the blinking ignores Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Blinker : MonoBehaviour
{
    public Text[] mTextToBlink;
    public Image[] mImageToBLink;
    public MeshRenderer[] mMeshRendererToBlink;

    public float mBlinkDelay;

    float mLastBlinkTime;
    bool mShow;

    // Start is called before the first frame update
    void Start()
    {
        mShow = true;
    }

    // Update is called once per frame
    void Update()
    {
        // mLastBlinkTime starts at 0, so the first Update toggles at once, and because Start sets
        // mShow to true, that first toggle hides everything.
        if (mLastBlinkTime + mBlinkDelay <= Time.unscaledTime)
        {
            mLastBlinkTime = Time.unscaledTime;

            mShow = !mShow;

            foreach (Text text in mTextToBlink)
            {
                text.enabled = mShow;
            }

            foreach (Image image in mImageToBLink)
            {
                image.enabled = mShow;
            }

            if(mMeshRendererToBlink != null && mMeshRendererToBlink.Length > 0)
            {
                foreach (MeshRenderer render in mMeshRendererToBlink)
                {
                    render.enabled = mShow;
                }
            }
        }
    }
}
