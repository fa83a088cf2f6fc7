/*
 * Plain serializable weapon data (damage, price, name and sprite) with a helper that formats a
 * padded shop line.
 */
using UnityEngine;

[System.Serializable]
public class Weapon
{
    [Header("Weapon Stats")]
    public int mDamageAmount;

    public int mPrice;
    public string name;

    [Header("Weapon UI")]
    public Sprite mSprite;

    public Weapon()
    {
        
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public int getDamage()
    {
        return mDamageAmount;
    }

    public string getNameAndPrice(int totalStringLength)
    {
        string res = string.Empty;

        string price = mPrice + " PO";
            
        int writingSize = name.Length + 1 + price.Length; // +1 is for the space on the end
        // For "Wood Stick" priced 10 ("10 PO") with width 30, writingSize is 16 and 14 dashes
        // follow; a negative count adds no dashes.
        int numDash = totalStringLength - writingSize;
        
        res += name;
        res += " ";
        for(int i =0;i < numDash;++i)
        {
            res += "-";
        }
        res += " " + price;
        return res;
    }
}
