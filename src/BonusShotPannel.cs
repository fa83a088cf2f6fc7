/*
 * UI panel, reached through a static instance, that shows the playing character's hit progress:
 * each counted hit lights one ball and one checkmark, and two texts flag a free shot and a kill.
 * The panel hides itself once the turn manager leaves the playing state.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusShotPannel : MonoBehaviour
{

	public Image[] mCheckmark;
	public Image[] mBallDisp;
	public Text mFreeShotText;
	public Text mKilledText;

	public GameObject mBallContainer;

	public Color mOkColor = Color.green;
	public Color mNopeColor = Color.grey;

	public static BonusShotPannel INSTANCE;

	//  Awake
	private void Awake()  {
		INSTANCE = this;
	}


	private void Update()  {
		if(TurnManager.INSTANCE.mGameState != TurnManager.gameState.playing)
			gameObject.SetActive(false);
	}

	public void SetFreeShotAvailable(bool available) {
		mFreeShotText.gameObject.SetActive(available);
	}

	public void SetKill(bool Kill) {
		mKilledText.gameObject.SetActive(Kill);
	}

	public void SetCurrentShotCount(int shotCount) {
		// shotCount is one-based, so a count of 0, or one past the end of an array, lights nothing
		// in that array.
		if(shotCount - 1 < mBallDisp.Length && shotCount > 0)
			mBallDisp[shotCount - 1].color = mOkColor;
		if(shotCount - 1 < mCheckmark.Length && shotCount > 0)
			mCheckmark[shotCount - 1].gameObject.SetActive(true);
	}


	/* PUBLIC : reset Everything */
	public void ResetStuff() {
		SetKill(false);
		SetFreeShotAvailable(false);
		for(int i = 0; i < mCheckmark.Length; i++) mCheckmark[i].gameObject.SetActive(false);
		for(int i = 0; i < mBallDisp.Length; i++) mBallDisp[i].color = mNopeColor;
	}
}
