/*
 * Each time the object is enabled, plays a randomly picked clip from mHitClip.
 */
using UnityEngine;

public class HitSound : MonoBehaviour
{
    public AudioClip[] mHitClip;

    void OnEnable ()
    {
        GetComponent<AudioSource>().clip = mHitClip[Random.Range(0, mHitClip.Length)];
        GetComponent<AudioSource>().Play();
    }
}
