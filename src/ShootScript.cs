/*
 * Makes a player clickable for aiming: a click hands this script to MouseSelection only on that
 * player's turn, when it can be shot and hasn't been yet. MouseSelection later calls shoot, which
 * applies the impulse times mForceMult and tells the Player it fired; mMinForce and mMaxForce
 * bound the aim length there.
 */
using UnityEngine;

public class ShootScript : MonoBehaviour {


    public LineRenderer mLineRenderer;

    Rigidbody2D mBody;
    Player      mPlayer;

    public float mMinForce = 1.0f;
    public float mMaxForce = 5.0f;
    public float mForceMult = 1.0f;

    // Use this for initialization
    void Start ()
    {
        mBody = GetComponent<Rigidbody2D>();
        mPlayer = GetComponent<Player>();
    }

    // Update is called once per frame
    void Update () {
		
	}

	void OnMouseDown()
    {
        Debug.Log("Select : " + name);
        if (mPlayer.mIsMyTurn && mPlayer.mCanBeShooted && !mPlayer.mHasBeenShot)
        {
            MouseSelection.getInstance().mShootScript = this;
        }
    }

    public void shoot(Vector2 dir)
    {
        mBody.AddForce(dir * mForceMult, ForceMode2D.Impulse);

        mPlayer.Shoot();
    }
}
