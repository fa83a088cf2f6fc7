using UnityEngine;

/// <summary>
/// A pit: any character entering its trigger starts falling toward the pit's position.
/// </summary>
public class WholeZone : MonoBehaviour
{
    private Collider2D mCollider;
    // Start is called before the first frame update
    void Start()
    {
        mCollider = GetComponent<Collider2D>();
        if (mCollider != null)
        {
            // Forced to a trigger so characters pass in and fire OnTriggerEnter2D instead of
            // colliding.
            mCollider.isTrigger = true;
        }
        else
        {
            // Without a collider there is no trigger, so the component turns itself off.
            enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Character charac = collision.GetComponent<Character>();

        // The falling check keeps a character already falling from being started again by another
        // overlap.
        if (charac != null && !charac.isFalling())
        {
            charac.Setfalling(transform.position);
        }
    }
}
