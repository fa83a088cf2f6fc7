/*
 * Spawns a dying character's coins at its position and throws each with a random impulse whose x
 * and y are each drawn between mSpawnForce.x and mSpawnForce.y.
 */
using UnityEngine;

public class CoinSpawner : MonoBehaviour {

    public GameObject mCoinPrefab;
    public Vector2 mSpawnForce;

    public void Init(Character charac)
    {
        for (int i = 0; i < charac.mCoinAmount; i++)
        {
            GameObject newCoin = Instantiate(mCoinPrefab, charac.transform.position, Quaternion.identity);
            newCoin.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(mSpawnForce.x,mSpawnForce.y),Random.Range(mSpawnForce.x, mSpawnForce.y)), ForceMode2D.Impulse);
        }
    }

}
