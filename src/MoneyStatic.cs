/// <summary>
/// Static coin counter shared across scenes. AddMoney always adds, Consome subtracts only when
/// enough is held, and both refresh CoinUI when an instance exists.
/// </summary>
public class MoneyStatic
{
    public static int MONEY = 0;

    public static void AddMoney(int amount)
    {
        MONEY += amount;
        if (CoinUI.INSTANCE != null)
        {
            CoinUI.INSTANCE.SetCoinAmount(MONEY);
        }
    }

    public static bool Consome(int amount)
    {
        if (MONEY >= amount)
        {
            MONEY -= amount;
            if (CoinUI.INSTANCE != null)
            {
                CoinUI.INSTANCE.SetCoinAmount(MONEY);
            }
            return true;
        }
        return false;
    }
}
