/*
 * Runs the sword shop screen. currentSword indexes both the swords prefab array and the
 * swordsGroup data taken from GameController, and one prefab copy at a time is shown under the
 * active player's attach point. Start makes sure a GameController exists, restores the saved
 * weapon choice, spawns its model and sets the arrows, labels and buttons. Next and Prev swap the
 * model and rerun the same refresh chain: stats text, equip tint, unlock banner, then Buy or
 * Equip. Buy spends coins and marks the sword owned, Equip records the index, and both save
 * through GameController.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseSword : MonoBehaviour
{
    [SerializeField] GameObject[] swords = null; //iau toate obiectele din scena
    private SwordClass[] swordsGroup; // group of :  swords class 
    /// <summary>
    /// The shown sword copy. Next and Prev destroy it before spawning the next one, so only one
    /// copy sits under the attach point.
    /// </summary>
    private GameObject currentSwordGameobject; // it stores between two classes evey time
    /// <summary>
    /// Set by UpdatePlayer to the boy or girl attach point. Next and Prev spawn under it, so
    /// UpdatePlayer must run first.
    /// </summary>
    private GameObject instantiateSword;

    [SerializeField] GameObject PlayerBoy;
    [SerializeField] GameObject PlayerGirl;

    [SerializeField] GameObject instantiateSwordGirl;
    [SerializeField] GameObject instantiateSwordBoy;

    //===butoane
    [SerializeField] GameObject btnNext;
    [SerializeField] GameObject btnPrev;

    [SerializeField] Image equipImg;

    [SerializeField] bool pcTest;
    /// <summary>
    /// Index into both swords and swordsGroup. Next and Prev keep it within 0 to swordCount - 1.
    /// </summary>
    private int currentSword;
    private int swordCount;
    //======Text

    [SerializeField] private Text swordName;
    [SerializeField] private Text weaponDamage;
    [SerializeField] private Text magicDamade;
    [SerializeField] private Text speed;
    [SerializeField] private Text valuePrice;
    [SerializeField] private Text coinsValue;
    [SerializeField] private Text currentLevelText;

    [SerializeField] private GameObject btnBuy;
    [SerializeField] private GameObject btnEquip;
    private Button scriptBuyBtn;

    //===Start & OnEnable
    [SerializeField] GameController gc;
    //==== reset scene
    [SerializeField] GameObject [] selectedPlayer;
    [SerializeField] GameObject [] selectedWeapon;

    //==== display unlock object
    [SerializeField] GameObject unlockObject;
    [SerializeField] Text unlockObjectText;

    public void Start()
    {
        if (GameController.instance == null)//verifica daca obiectul exista , la debbug , la apasarea butonului 
        {
            // Spawns the controller from the gc prefab before any GameController.instance read
            // below.
            Instantiate(gc);//creeaza un obiect
        }
        
        // Depends only on the player string. When one is already chosen, the objects in
        // selectedPlayer are hidden and those in selectedWeapon are shown.
        TransitionBetweenTwoStates();

        swordCount = swords.Length;
        scriptBuyBtn = btnBuy.GetComponent<Button>();// ia scriptul de pe obiect
        currentSword = GameController.instance.selectedWeapon; //intializam variabila curenta cu atributul ales 
        swordsGroup = GameController.instance.swordsGroup;// ia attr  swordgroup
        // Needs currentSword set just above, because it spawns that sword's prefab.
        UpdatePlayer();

        // Only one arrow is hidden here. With a single sword, index 0 is also the last, so Next is
        // hidden and Prev stays visible.
        if (currentSword == swordCount - 1) //update current weapon 
        {
            btnNext.SetActive(false);
        
        }
        else if(currentSword==0)
        {
            btnPrev.SetActive(false);
        }

        // Must follow the swordsGroup assignment and scriptBuyBtn lookup above, since it reads
        // both.
        btnBuYEquip();

        //====== current values in menu
        coinsValue.text = GameController.instance.coins.ToString();
        currentLevelText.text = GameController.instance.currentLevel.ToString();
        UpdateCurrentText();
    }

    private void OnEnable() //set the values after you closed the menu 
    {
        // On the first activation the controller may not exist yet; Start makes it and sets the
        // labels.
        if (GameController.instance != null)
        {
            coinsValue.text = GameController.instance.coins.ToString();
            currentLevelText.text = GameController.instance.currentLevel.ToString();
        }
    }

    //====is bought or not  ; equip the weapon

    private void btnBuYEquip()
    {
        // VERIFY IF THE WEAPON IS AVAILABLE
      
        if (swordsGroup[currentSword].oAmInInventar || GameController.instance.swordsGroup[currentSword].levelUnlock <= GameController.instance.currentLevel && GameController.instance.swordsGroup[currentSword].levelUnlock!=0)
        {
            // && binds tighter than ||, so Equip shows when the sword is owned, or when its
            // nonzero levelUnlock is at or below the current level. levelUnlock 0 means the sword
            // can only be bought. Example: levelUnlock 3 at level 3 shows Equip without a
            // purchase.
            btnEquip.SetActive(true);
            btnBuy.SetActive(false);

            // Only level-unlocked swords hide the banner here. An owned sword keeps whatever Next
            // or Prev set.
            if( GameController.instance.swordsGroup[currentSword].levelUnlock <= GameController.instance.currentLevel && GameController.instance.swordsGroup[currentSword].levelUnlock != 0)
            {
                unlockObject.SetActive(false);
            }
        }
        else
        {
            btnEquip.SetActive(false);
            btnBuy.SetActive(true);
        }

        // Runs on both branches, so Buy's interactable state follows the coin balance even while
        // the button is hidden.
        potCumpara();
    }

    // === functions for nex and previous a weapon
    public void Next()
    {

        // The bound check keeps the index inside the arrays. At the last sword a click only
        // refreshes the labels and buttons.
        if (currentSword < swordCount - 1)
        {
            Destroy(currentSwordGameobject);
            currentSword += 1;
            currentSwordGameobject = Instantiate(swords[currentSword], instantiateSword.transform);
        }

        if (currentSword== swordCount - 1)
        {
            btnNext.SetActive(false);
        }
        if (currentSword > 0)
        {
            btnPrev.SetActive(true);
        }

        // check if the object is unlocked or no 

        if (GameController.instance.swordsGroup[currentSword].levelUnlock != 0)
        {
            // Any sword with a nonzero levelUnlock shows the banner, e.g. "Unlock: LVL 5".
            // btnBuYEquip below hides it again once that level is reached.
            unlockObject.SetActive(true);
            unlockObjectText.text = "Unlock: LVL " + GameController.instance.swordsGroup[currentSword].levelUnlock;
        }
        else
        {
            unlockObject.SetActive(false);
        }


        UpdateCurrentText();
        // Must come after the banner block, because it may hide the banner for swords already
        // unlocked by level.
        btnBuYEquip();
    }

    public void Prev()
    {

        // Mirrors Next. At index 0 nothing is respawned, and only the refresh below runs.
        if(currentSword >0)
        {
            Destroy(currentSwordGameobject);
            currentSword -= 1;
           currentSwordGameobject= Instantiate(swords[currentSword], instantiateSword.transform);
        }

        if (currentSword== 0)
        {
            btnPrev.SetActive(false);
        }
        if (currentSword < swordCount - 1)
        {
            btnNext.SetActive(true);
        }

        // check if the object is unlocked or no 

        if (GameController.instance.swordsGroup[currentSword].levelUnlock != 0)
        {
            unlockObject.SetActive(true);
            unlockObjectText.text = "Unlock: LVL " + GameController.instance.swordsGroup[currentSword].levelUnlock;
        }
        else
        {
            unlockObject.SetActive(false);
        }

        UpdateCurrentText();
        btnBuYEquip();
    }

    //***update the Textes of the weapons
    private void UpdateCurrentText()
    {
        swordName.text = swordsGroup[currentSword].name;
        weaponDamage.text = swordsGroup[currentSword].weaponDamage.ToString();
        // Magic damage shown is weaponDamage plus a quarter, rounded. For example, 8 gives 8 *
        // 0.25 + 8 = 10.
        magicDamade.text = Mathf.Round(swordsGroup[currentSword].weaponDamage*0.25f+swordsGroup[currentSword].weaponDamage).ToString();
        speed.text = swordsGroup[currentSword].speed.ToString();
        valuePrice.text = swordsGroup[currentSword].price.ToString();
     
        // Keeps the Equip tint in step with the sword now shown.
        equipColorBtn();
    }
    public void Buy()
    {
        // A price equal to the balance is enough: 100 coins buys a 100-coin sword and leaves 0.
        if(GameController.instance.coins>= swordsGroup[currentSword].price)
        {
            GameController.instance.coins -= swordsGroup[currentSword].price;
            // Marks ownership in the data btnBuYEquip checks, then saves.
            swordsGroup[currentSword].oAmInInventar = true;
            GameController.instance.Save();
            coinsValue.text = GameController.instance.coins.ToString();
            // Switches the panel to Equip and recomputes Buy's interactable state against the
            // reduced balance.
            btnBuYEquip();
        }
        else
        {
            Debug.Log("you don't have enough coins");
        }

        
    }

    public void Equip()
    {
        // Only records and saves the choice. The shown model is already this sword.
        GameController.instance.selectedWeapon = currentSword;
        GameController.instance.Save();

        equipColorBtn();

    }

    private void equipColorBtn()
    {
        // The tint marks the equipped sword. Every other sword gets a white image color.
        if (GameController.instance.selectedWeapon == currentSword)
        {
            equipImg.color = new Color32(196,133,167,255);
        }
        else
        {
            equipImg.color = new Color32(255, 255, 255, 255);
        }
    }


    private void potCumpara()
    {
        // Disables Buy when the price exceeds the balance, e.g. a price of 150 with 100 coins.
        if(swordsGroup[currentSword].price>GameController.instance.coins)
        {
            scriptBuyBtn.interactable=false;
        }
        else
        {
            scriptBuyBtn.interactable = true;
        }

    }

    public void UpdatePlayer()
    {
        //verific felul playerului si in functie de el la spelege variabila 
        //=====
        if (GameController.instance.player.Equals("boy"))
        {
            // Player "boy" uses the boy attach point and model. Any string other than "boy" or
            // "girl" leaves instantiateSword unset and spawns nothing.
            instantiateSword = instantiateSwordBoy;
            PlayerBoy.SetActive(true);
            PlayerGirl.SetActive(false);
            currentSwordGameobject= Instantiate(swords[currentSword], instantiateSword.transform);
        }
        else if (GameController.instance.player.Equals("girl"))
        {
            instantiateSword = instantiateSwordGirl;
            PlayerBoy.SetActive(false);
            PlayerGirl.SetActive(true);
            currentSwordGameobject = Instantiate(swords[currentSword], instantiateSword.transform);
        }

    }

    public void TransitionBetweenTwoStates()
    {
        // An empty player string leaves the scene as it is. Otherwise player selection is hidden
        // and the weapon objects are shown.
        if (GameController.instance.player.Equals(string.Empty))
        {
        }
        else
        {
            foreach (GameObject x in selectedPlayer)
            {
                x.SetActive(false);
            }

            foreach(GameObject y in selectedWeapon)
            {
                y.SetActive(true);
            }
        }
    }

}
