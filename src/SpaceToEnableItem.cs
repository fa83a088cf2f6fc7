/*
 * Activates mTarget when Space, Return or keypad Enter is pressed; nothing here deactivates it
 * again.
 */
using UnityEngine;

public class SpaceToEnableItem : MonoBehaviour
{
    public GameObject mTarget;

	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Space) ||
            Input.GetKeyDown(KeyCode.Return) ||
            Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            mTarget.SetActive(true);
        }
    }
}
