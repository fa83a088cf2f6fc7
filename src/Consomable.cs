using UnityEngine;
using UnityEngine.UI;

public abstract class Consomable : MonoBehaviour {

    public Text mUiText;

    // Amount from start //
    public int mAmount;

    // Use this for initialization
    void Start () {
        // Init UI
        if (mUiText != null)
        {
            // The displayed count is set in Start, so changes to mAmount before Start still show.
            mUiText.text = mAmount + string.Empty;
        }
	}

	// Update is called once per frame
	void Update () {
		
	}

    // return TRUE if amount > 0, so we can use it 
    public virtual bool Consome(Player player)
    {
        // Takes one from the stock and returns true only with a non-null player and stock above 0.
        if (mAmount > 0 && player != null)
        {
            mAmount--;
            if (mUiText != null)
            {
                mUiText.text = mAmount + string.Empty;
            }
            return true;
        }
        return false;
    }

    public void add(int amount)
    {
        // Zero or negative amounts are ignored, so this method can never reduce the stock.
        if (amount > 0)
        {
            mAmount += amount;
            if (mUiText != null)
            {
                mUiText.text = mAmount + string.Empty;
            }
        }
    }
}
