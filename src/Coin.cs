using UnityEngine;

public class Coin : MonoBehaviour {

    float mTimeBeforeCanBeCatched = 0.5f;
    bool mCatched;

    public void Update()
    {
        // Newly spawned coins cannot be picked up for 0.5 s, so they scatter first.
        if (mTimeBeforeCanBeCatched > 0)
        {
            mTimeBeforeCanBeCatched -= Time.deltaTime;
        } 
        else
        { // On peut attraper la pièce. 
            // Guards against counting a coin twice before Destroy takes effect at the end of the
            // frame.
            if (mCatched)
                return;
            foreach (Character player in Character.CHARACTER_LIST)
            {
                // Si c'est l'un des joueurs allié ET si on est bien un joueur ( oui c'est opti mais flemme d'en faire un autre : il faut que ce soit une classe player.)
                if (player.mTeam == Character.PLAYER_TEAM_NUMBER && player is Player)
                {
                    // Only the absorb radius is checked here; mAttractCoinRadius is not read in
                    // this method.
                    if (Vector2.Distance(transform.position,player.transform.position) <= ((Player)player).mAbsorbCoinRadius)
                    {
                        CatchCoin();
                        return;
                    }
                }
            }
        }
    }

    public void CatchCoin()
    {
        mCatched = true;

        MoneyStatic.AddMoney(1);
        Destroy(gameObject);
    }
}
