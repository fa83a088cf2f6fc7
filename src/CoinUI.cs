/*
 * Shows the given coin amount behind a dollar sign and starts a blink effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinUI : MonoBehaviour {

    public static CoinUI INSTANCE;



	void Awake () {
        INSTANCE = this;
	}

    public void SetCoinAmount(int amount)
    {
        GetComponent<Text>().text = "$" + amount;
        GetComponent<BlinkColor>().StartEffect();
    }
}
