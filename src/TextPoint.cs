/*
 * HP label that detaches from its parent on Awake, then follows mTarget's position with no
 * rotation in both FixedUpdate and Update, and destroys itself in Update once the target is gone.
 * setHp shows negative values as 0.
 */
using UnityEngine;

public class TextPoint : MonoBehaviour
{
    public Transform mTarget;

    // Use this for initialization
    void Awake()
    {
        transform.SetParent(null);
    }

    public void setHp(int hp)
    {
        if (hp < 0)
            hp = 0;
        GetComponent<TextMesh>().text = hp.ToString();
    }

    private void FixedUpdate()
    {
        if (mTarget == null)
        {
            return;
        }

        transform.position = mTarget.position;
        transform.rotation = Quaternion.identity;
    }

    // Update is called once per frame
    void Update ()
    {
        if (mTarget == null)
        {
            Destroy(gameObject);
            return;
        }
        transform.position = mTarget.position;
        transform.rotation = Quaternion.identity;
	}
}
