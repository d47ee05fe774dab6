/*
 * Applies shop purchases to the shared GameController instance. Each method changes flags, rates
 * or the coin count and then calls Save.
 */
using UnityEngine;

public class ShopFunctions : MonoBehaviour
{

    public void NoAds()
    {
        GameController.instance.noAds = true;
        GameController.instance.Save();
        Debug.Log(" +NoAds");
    }

    public void DoubleCoins()
    {
        // SkeletonController reads the coin and bottle rates through GetRateCoins and
        // GetRatBottleOfLife and compares them with a 0 to 100 roll when a monster dies. These
        // calls pass 20 for the bottle and 70 for coins.
        GameController.instance.SetRatBottleOfLife(20);
        GameController.instance.SetRateCoin(70);
        GameController.instance.Save();
        Debug.Log(" +Couble Coins");
    }
    public void NoAdsDoubleCoins()
    {
        GameController.instance.noAds = true;
        GameController.instance.SetRatBottleOfLife(20);
        GameController.instance.SetRateCoin(70);
        GameController.instance.Save();
        Debug.Log(" +NoAds + DoubleCoins");
    }

    public void Gold1()
    {
        // Coins are added to the current balance, so repeated purchases stack.
        GameController.instance.coins += 5000;
        GameController.instance.Save();
        Debug.Log(" +5.000 coins");
    }

    public void Gold2()
    {
        GameController.instance.coins += 45000;
        GameController.instance.Save();
        Debug.Log(" +45.000 coins");
    }

    public void Gold3()
    {
        GameController.instance.coins += 100000;
        GameController.instance.Save();
        Debug.Log(" +100.000 coins");
    }

    public void BuyAsteroidSkill()
    {
        // The asteroid purchase sets index 1 and the dragon purchase sets index 0; the combination
        // purchase sets both.
        GameController.instance.specialSkills[1] = true;
        GameController.instance.Save();
    }

    public void BuyDragonSkill()
    {
        GameController.instance.specialSkills[0] = true;
        GameController.instance.Save();
    }

    public void BuyCombinatieSkill()
    {
        GameController.instance.specialSkills[0] = true;
        GameController.instance.specialSkills[1] = true;
        GameController.instance.Save();
    }

}
