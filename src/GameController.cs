/*
 * Keeps one persistent controller that holds the player's progress, weapon and level tables and
 * settings, and stores them with BinaryFormatter in GameData.dat under
 * Application.persistentDataPath. Awake registers the singleton, then InitializeGameVariables
 * calls Load. If nothing could be read, or the saved data still reports a first start, it builds
 * default tables, pushes them into a new GameData, saves and reloads. Otherwise it copies every
 * saved value back into the public fields. Save copies the fields into data and rewrites the file,
 * so changes to the public fields persist only after a Save. LoadDataInToScene reads the current
 * level and weapon entries to fill named UI Text objects.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

//-----------------------------------------------------------------------------------------------------
public class GameController : MonoBehaviour
{
    public int nrPortale;
    public int nrGems;
    public int levelMonstri;
    public int amAfisatShopMenu;
    public int increaseAttackValue;
    public int increaseDefenceValue;
    [SerializeField]
    public GameObject[] effectAttack;
    [SerializeField]
    public GameObject effectDied;

    public string scene;

    //----Gasim in scena gameControlerul----
    public static GameController instance;

    //----------------Prefab Coin si PotiuneaMagica----------------
    public GameObject coinPrefab;
    public GameObject bottleOfLifePrefab;


    //----------------Variabile----------------
    private int ratBottleOfLife;
    private int rateCoins;

    public int licoriInstantiate;
    public int licoriColectate;

    public int[] coinsLevel;	//Cand mor inamicii se vor transmite banii a caror suma este stocata intr-un vector

    public int selectedCamera;
    /// <summary>
    /// Serializable mirror of the persisted fields. Load replaces it with the deserialized object,
    /// and Save copies the fields into it before writing.
    /// </summary>
    private GameData data;
    public bool[] specialSkills;
    /// <summary>
    /// Holds 45 flags, all false, on a first start; later runs take the saved array.
    /// </summary>
    public bool[] CUSTOMLevels;
    public bool[] STORYLevels;
    public bool currentLevelPlayCUSTOM;
    public int currentLelvelPlayCUSTOMval;
    public int currentLevelPlaySTORYval;

    public string language;
    public char tipMisiuni;
    public int quality;
    public int currentExperience;

    public int currentLevelExperience;

    //Muzica
    //=======

    public float volumeValue;

    //Ad status
    //=========
    public bool noAds;

    public int currentLevel;
    private int currentScore;	//Actual score
    public int puncteLevelStanga;	//Punctele si record-ul de dinamica la nivelul curent.
    public int puncteLevelDreapta;
    public int countRedPotions;
    public int countRevivalPotions;
    public int potiniRosiiInstantiate;
    /// <summary>
    /// Set to false before the first save. Its saved value then decides in InitializeGameVariables
    /// whether defaults are rebuilt.
    /// </summary>
    public bool isGameStartedFirstTime;
    public bool isMusicOn;

    public int currentChapter; //0 -> story mode , 1-> facil , 2-> mediu , 3 -> dificil


    /// <summary>
    /// Index into swordsGroup, so it must stay within 0 to 24; LoadDataInToScene reads
    /// swordsGroup[selectedWeapon] directly.
    /// </summary>
    public int selectedWeapon; 			//Arma de atac
    public int coins;			//Monezile pe care le face player-ul
    public int coinsCurrentLevel;
    public int highScore; 		//Record-ul de dinamica atins de jucator pana in prezent


    public int valueRedPotion;				//In functie de nivelul potiunii valoarea adaugata este mai mare
    public int valueRevivalPotion;
    /// <summary>
    /// Filled with 50 tiered values by FillRevivalContainer on a first start, and restored from the
    /// save afterwards.
    /// </summary>
    public int[] valueRevivalContainer;

    public string player;

    public bool[] levels;
    public bool[] places;
    public bool[] weapons;
    public bool[] achivements;
    public bool[] collectedItems;	//True pentru colectat si False uncollectat
    public SwordClass[] swordsGroup;
    /// <summary>
    /// Per-level experience values built by CompleteazaVectorulCuExperientaPeLevele on a first
    /// start.
    /// </summary>
    public int[] vectorExperientaNivele;
    /// <summary>
    /// One InfoLevel per level, read as infoLevels[currentLevel - 1].
    /// </summary>
    public InfoLevel[] infoLevels;
    public int[] lifeLevels;


    [SerializeField]
    private AudioClip clipCoin;
    private AudioSource source;


    //Atribut

    //Initializam valorile de debut
    public int strength = 10;
    /// <summary>
    /// Like strength above, these inline defaults of 10 are only what a first start saves; every
    /// later run overwrites them from the saved GameData.
    /// </summary>
    public int agillity = 10;
    public int attack = 10;
    //--------------------------------------------------------------------
    private void Awake()
    {
        // MakeSingleton runs before loading, so the first controller is stored in instance and
        // kept across scene loads. InitializeGameVariables then reads or creates the save.
        MakeSingleton();
        InitializeGameVariables();
        // PlayClipCoin plays through this AudioSource, so the same GameObject needs one;
        // GetComponent returns null otherwise.
        source = GetComponent<AudioSource>();
        
        // Stops the device screen from dimming or sleeping while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    //--------------------------------------------------------------------
    private void FillRevivalContainer()
    {
        // Builds 50 revival values in tiers of ten indexes: 0–9 get 500, 10–19 get 750, 20–29 get
        // 1000, 30–39 get 1500 and 40–49 get 2000. For example, index 25 falls in the third tier
        // and gets 1000. In this class only the first-start path calls it.
        valueRevivalContainer = new int[50];
        for (int i = 0; i < valueRevivalContainer.Length; i++)
        {
            if( i < 10)
            {
                valueRevivalContainer[i] = 500;
            }
            else if( i < 20)
            {
                valueRevivalContainer[i] = 750;
            }
            else if( i < 30)
            {
                valueRevivalContainer[i] = 1000;
            }
            else if( i < 40)
            {
                valueRevivalContainer[i] = 1500;
            }
            else if( i < 50)
            {
                valueRevivalContainer[i] = 2000;
            }
        }
    }
    //--------------------------------------------------------------------
    //public function to play clip
    public void PlayClipCoin()
    {
        // PlayOneShot lets overlapping coin sounds play without cutting each other off. source
        // must already have been set in Awake.
        source.PlayOneShot(clipCoin);
    }
    //--------------------------------------------------------------------
    public void SetRateCoin(int val)
    {
        // rateCoins and ratBottleOfLife are private but still persisted: Save writes them into
        // data, and the loading path of InitializeGameVariables reads them back. A first start
        // sets them to 30 and 10.
        rateCoins = val;
    }
    //--------------------------------------------------------------------
    public int GetRateCoins()
    {
        return rateCoins;
    }
    //--------------------------------------------------------------------
    public void SetRatBottleOfLife(int val)
    {
        ratBottleOfLife = val;
    }
    //--------------------------------------------------------------------
    public int GetRatBottleOfLife()
    {
        return ratBottleOfLife;
    }
    //--------------------------------------------------------------------
    private void MakeSingleton()
    {
        // A controller already exists, so this object is a duplicate. It is destroyed so instance
        // keeps pointing at the original.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            // Keeps the controller, and with it all loaded progress, alive when scenes change.
            DontDestroyOnLoad(gameObject);
        }
    }
    //-------------------------------------------------------------------- 
    //Initializeaza variabilele necesare din care vor face parte valori ale personajului
    private void InitializeGameVariables()
    {
        // Load leaves data null when no save file exists or it could not be read; the code below
        // treats that as a first start.
        Load();

        if (data != null)
        {
            isGameStartedFirstTime = data.GetIsGameStartedFirstTime();
        }
        else
        {
            isGameStartedFirstTime = true;
        }

        // First-start path: every table and default is built here, copied into a fresh GameData,
        // written, then read back.
        if (isGameStartedFirstTime == true)
        {
            FillRevivalContainer();

            // New bool arrays are all false in C#, so no special skill and no custom level starts
            // unlocked. Of the 40 story flags, only the first is true.
            specialSkills = new bool[2];   //din data serializable
            CUSTOMLevels = new bool[45];   //din data serializable
            STORYLevels = new bool[]{true,false,false,false,false,false,false,false,false,false//10
                                    ,false,false,false,false,false,false,false,false,false,false//20
                                    ,false,false,false,false,false,false,false,false,false,false//30
                                    ,false,false,false,false,false,false,false,false,false,false//40
            };//din data serializable

            ratBottleOfLife = 10;
            rateCoins = 30;

            language = "ENG";

            currentChapter = 0;	//0 -> story mode , 1-> facil , 2-> mediu , 3 -> dificil

            // Both 50-entry tables must be allocated before the fill methods below, which write
            // into them by index.
            vectorExperientaNivele = new int[50];
            infoLevels = new InfoLevel[50];

            CompleteazaVectorulCuExperientaPeLevele();
            CompleteazaInfoLevels(ref infoLevels);
            // InitCoinsLevel allocates coinsLevel itself; it must run before coinsLevel is copied
            // into data below.
            InitCoinsLevel();
            selectedCamera = 1;

            tipMisiuni = 's';
            quality = 0;
            currentExperience = 0;

            valueRedPotion = 5;
            valueRevivalPotion = 3;

            noAds = false;

            // currentLevel is 1-based: LoadDataInToScene reads infoLevels[currentLevel - 1], so 1
            // selects the first table entry.
            currentLevel = 1;

            highScore = 0;
            coins = 0;

            volumeValue = 0.5f;
            countRedPotions = 5;
            countRevivalPotions = 3;
            selectedWeapon = 0;
            isMusicOn = true;



            // Cleared before data is filled, so the file written next marks the game as started
            // and the next launch takes the loading branch instead of rebuilding defaults.
            isGameStartedFirstTime = false;


            // Replaces swordsGroup with 25 new entries. Only index 0 is owned, which matches
            // selectedWeapon = 0.
            InitSwords();

            // levels and collectedItems hold 40 flags, weapons holds 5 and achivements holds 8.
            // The loops below restate the all-false default except for levels[0] and weapons[0],
            // which are unlocked.
            levels = new bool[40];
            weapons = new bool[5];
            achivements = new bool[8];
            collectedItems = new bool[40];
            //Level 1 este deja deblocat
            levels[0] = true;
            for (int i = 1; i < levels.Length; i++)
            {
                levels[i] = false;
            }
            weapons[0] = true;
            for (int i = 1; i < weapons.Length; i++)
            {
                weapons[i] = false;
            }
            for (int i = 0; i < achivements.Length; i++)
            {
                achivements[i] = false;
            }
            for (int i = 0; i < collectedItems.Length; i++)
            {
                collectedItems[i] = false;
            }
            

            // Any GameData read from disk is replaced by a new object filled from the defaults
            // above.
            data = new GameData();
            data.SetratBottleOfLife(ratBottleOfLife);
            data.SetrateCoins(rateCoins);
            data.setCurrentChapter(currentChapter);

            data.setSpecialSkills(specialSkills);
            data.setSelectedCamera(selectedCamera);            
            data.setLanguage(language);

            data.setCoinsLevel(coinsLevel);

            data.setVectorExperientaNivele(vectorExperientaNivele);

            data.setQuality(quality);

            data.setCurrentExperience(currentExperience);
            data.setCountRedPotion(countRedPotions);
            data.setValueRevivalPotion(countRevivalPotions);
            data.SetHighScore(highScore);
            data.SetCoins(coins);
            data.SetSelectedWeapon(selectedWeapon);
            data.SetIsGameStartedFirstTime(isGameStartedFirstTime);
            data.SetIsMusicOn(isMusicOn);
            data.SetLevels(levels);
            data.SetWeapons(weapons);
            data.SetAchivements(achivements);
            data.SetCollectedItems(collectedItems);
            data.SetVolumeValue(volumeValue);
            data.SetCurrentLevel(currentLevel);
            data.SetStrength(strength);
            data.SetAgillity(agillity);
            data.SetAttack(attack);
            data.setSwordsGroup(swordsGroup);
            data.setValueRedPotion(valueRedPotion);
            data.setValueRevivalPotion(valueRevivalPotion);
            data.SetPuncteLevelDreapta(puncteLevelDreapta);
            data.SetPuncteLevelStanga(puncteLevelStanga);
            data.setPlayer(player);
            data.setInfoLevels(infoLevels);

            data.SetvalueRevivalContainer(valueRevivalContainer);

            // Save writes the new object to disk. The Load that follows replaces data with the
            // copy read back from the file, so the session works on what was stored.
            Save();
            Load();
        }
        else
        {
            // Loading path: every field is taken from the saved GameData, so the inline defaults
            // and first-start tables are not used.
            rateCoins = data.GetrateCoins();
            ratBottleOfLife = data.GetratBottleOfLife();

            currentChapter = data.getCurrentChapter();	//0 -> story mode , 1-> facil , 2-> mediu , 3 -> dificil

            specialSkills = data.getSpecialSkills();

            selectedCamera = data.getSelectedCamera();


            CUSTOMLevels = data.getCUSTOMLevels();
            STORYLevels = data.getSTORYLLevels();

            language = data.getLanguage();

            //Cele mai importante
            tipMisiuni = data.getTipMisiuni();
            coinsLevel = data.getCoinsLevel();
            infoLevels = data.getInfoLevels();
            vectorExperientaNivele = data.getVectorExperientaNivele();


            quality = data.getQuality();
            currentExperience = data.getCurrentExperience();

            countRedPotions = data.getCountRedPotion();
            countRevivalPotions = data.getCountRevivalPotion();

            highScore = data.GetHighScore();
            coins = data.GetCoins();

            selectedWeapon = data.GetSelectedWeapon();
            isGameStartedFirstTime = data.GetIsGameStartedFirstTime();
            isMusicOn = data.GetIsMusicOn();
            levels = data.GetLevels();
            weapons = data.GetWeapons();
            achivements = data.GetAchivements();
            collectedItems = data.GetCollectedItems();
            volumeValue = data.GetVolumeValue();
            strength = data.GetStrength();
            agillity = data.GetAgillity();
            attack = data.GetAttack();
            currentLevel = data.GetCurrentLevel();

            noAds = data.getNoAds();

            valueRedPotion = data.getValueRedPotion();
            valueRevivalPotion = data.getValueRevivalPotion();


            puncteLevelStanga = data.GetPuncteLevelStanga();
            puncteLevelDreapta = data.GetPuncteLevelDreapta();
            swordsGroup = data.getSwordsGroup();
            player = data.getPlayer();

            valueRevivalContainer = data.GetvalueRevivalContainer();


    }
    }
    //-------------------------------------------------------------------- 
    public void Save()
    {
        //Creat object of BinaryFormatter 
        FileStream file = null;
        // Rewrites GameData.dat from the current fields. File.Create opens the file empty; then,
        // when data exists, every persisted field is copied into it and the whole object is
        // serialized in one call.
        try
        {
            BinaryFormatter bf = new BinaryFormatter();
            file = File.Create(Application.persistentDataPath + "/GameData.dat");

            if (data != null)
            {

                data.SetratBottleOfLife(ratBottleOfLife);
                data.SetrateCoins(rateCoins);
                data.setCurrentChapter(currentChapter);

                data.setSpecialSkills(specialSkills);

                data.setSelectedCamera(selectedCamera);

                data.setCUSTOMLevels(CUSTOMLevels);
                data.setSTORYLLevels(STORYLevels);
                data.setLanguage(language);
                data.setTipMisiuni(tipMisiuni);

                data.setCoinsLevel(coinsLevel);

                data.setInfoLevels(infoLevels);

                data.setVectorExperientaNivele(vectorExperientaNivele);

                data.setQuality(quality);
                data.setCurrentExperience(currentExperience);

                data.setCountRedPotion(countRedPotions);
                data.setCountRevivalPotion(countRevivalPotions);


                data.SetIsGameStartedFirstTime(isGameStartedFirstTime);
                data.SetIsMusicOn(isMusicOn);
                data.SetSelectedWeapon(selectedWeapon);
                data.SetCoins(coins);
                data.SetHighScore(highScore);
                data.SetLevels(levels);
                data.SetPlaces(places);
                data.SetWeapons(weapons);
                data.SetAchivements(achivements);
                data.SetCollectedItems(collectedItems);
                data.SetVolumeValue(volumeValue);
                data.SetCurrentLevel(currentLevel);
                data.SetStrength(strength);
                data.SetAgillity(agillity);
                data.SetAttack(attack);
                data.SetPuncteLevelStanga(puncteLevelStanga);
                data.SetPuncteLevelDreapta(puncteLevelDreapta);
                data.setSwordsGroup(swordsGroup);

                data.setNoAds(noAds);

                data.setPlayer(player);
                data.setValueRedPotion(valueRedPotion);
                data.setValueRevivalPotion(valueRevivalPotion);

                data.SetvalueRevivalContainer(valueRevivalContainer);

                // BinaryFormatter writes the whole GameData object graph, including the arrays and
                // the SwordClass and InfoLevel entries, so those types must be serializable for
                // this call to succeed.
                bf.Serialize(file, data);

            }
        }
        catch (System.Exception)
        {
            // Any failure, such as an I/O error or an unserializable member, is dropped without a
            // log. The finally block still closes the stream after this return.
            return;
        }
        finally
        {
            if(file != null)
            {
                file.Close();
            }
        }
    }
    //-------------------------------------------------------------------- 
    public void LoadDataInToScene()
    {
        // Fills the character screen by looking up each Text by GameObject name. These objects
        // must exist and be active in the loaded scene: GameObject.Find returns null for missing
        // or inactive objects, and the GetComponent call would then throw.
        Text statText_Strenght = GameObject.Find("ValueTextStrenght").GetComponent<Text>();
        Text statText_Agillity = GameObject.Find("ValueTextAgillity").GetComponent<Text>();
        Text statText_Attack = GameObject.Find("ValueTextAttack").GetComponent<Text>();
        Text statText_Speed = GameObject.Find("ValueTextSpeed").GetComponent<Text>();

        Text valoriText = GameObject.Find("ValoriText").GetComponent<Text>();
        Text levelText = GameObject.Find("LevelTextCharacterScene").GetComponent<Text>();

        // Shows the two level point values separated by a slash; puncteLevelStanga 3 and
        // puncteLevelDreapta 10 give 3/10.
        Text puncteLevelText = GameObject.Find("PuncteLevelFinish").GetComponent<Text>();


        //-----------------------------------------------------
        string text = "\n" + infoLevels[currentLevel - 1].health + "\n" + infoLevels[currentLevel - 1].armor + "\n" + infoLevels[currentLevel - 1].magicResistance
                                   + "\n" + infoLevels[currentLevel - 1].block
                                   + "\n" + "\n" + swordsGroup[selectedWeapon].weaponDamage
                                   + "\n" + ((Mathf.Round(instance.infoLevels[instance.currentLevel - 1].damage + swordsGroup[selectedWeapon].weaponDamage)) * 1.25f)
                                   + "\n" + ((instance.infoLevels[instance.currentLevel - 1].damage + swordsGroup[selectedWeapon].weaponDamage))
                                   + "\n" + (swordsGroup[selectedWeapon].speed + swordsGroup[selectedWeapon].speed * 0.5f + infoLevels[currentLevel - 1].criticalChange) + "%" + "\n";

        statText_Strenght.text = strength.ToString();
        statText_Agillity.text = agillity.ToString();
        statText_Attack.text = attack.ToString();
        // This box shows the raw weapon speed. The multiline text shows a derived figure that also
        // adds half of that speed and the level's criticalChange.
        statText_Speed.text = (swordsGroup[selectedWeapon].speed).ToString();
        // valoriText gets one value per line, starting with an empty line, with another empty line
        // between block and weapon damage. For currentLevel 1 and selectedWeapon 0 it shows health
        // 90, armor 2, magicResistance 2 and block 0.5. Then come weaponDamage 5, Round(10 + 5) *
        // 1.25 = 18.75, 10 + 5 = 15, and 0 + 0 * 0.5 + 0.5 = 0.5 followed by %.
        valoriText.text = text; 
        levelText.text = currentLevel.ToString();


        puncteLevelText.text = puncteLevelStanga +"/"+ puncteLevelDreapta;
    }
    //-------------------------------------------------------------------- 
    public void Load()
    {
        //Creat object of BinaryFormatter 
        FileStream file = null;
        // Reads GameData.dat into data. When the file is missing, the catch only returns and data
        // keeps its old value, which is null at startup. File.Open asks for read/write access with
        // no sharing, so a file held open elsewhere also ends in the catch.
        try
        {
            BinaryFormatter bf = new BinaryFormatter();

            file = File.Open(Application.persistentDataPath + "/GameData.dat", FileMode.Open);

            // The cast throws if the file holds some other type, and that case also goes to the
            // catch.
            data = (GameData)bf.Deserialize(file);

        }
        catch (System.Exception e)
        {
            // A save that exists but cannot be read is reported and kept aside, so the defaults
            // written next do not destroy it.
            string path = Application.persistentDataPath + "/GameData.dat";
            if (File.Exists(path))
            {
                Debug.LogError(e);
                // The stream is closed before copying because File.Open locked the file against
                // other readers. Closing it again in finally is harmless, since Close may be
                // called more than once.
                if (file != null)
                {
                    file.Close();
                }
                // Overwrites any earlier .bak, so only the latest unreadable save is kept.
                File.Copy(path, path + ".bak", true);
            }
            return;
        }
        finally
        {
            if (file != null)
            {
                file.Close();
            }
        }
    }

    /// <summary>
    /// Fills the experience table by level index. Index 0 stays 0, indexes 1 to 4 get 40, 90, 150
    /// and 200, and each later index adds 200 to the one before: index 5 is 400 and index 49 is
    /// 9200. The array must already hold at least 5 entries; a first start allocates 50.
    /// </summary>
    private void CompleteazaVectorulCuExperientaPeLevele()
    {
        vectorExperientaNivele[1] = 40;
        vectorExperientaNivele[2] = 90;
        vectorExperientaNivele[3] = 150;
        vectorExperientaNivele[4] = 200;
        for (int i = 5; i < vectorExperientaNivele.Length; i++)
        {
            vectorExperientaNivele[i] = vectorExperientaNivele[i - 1] + 200;
        }
    }

    /// <summary>
    /// Builds 25 weapon entries. magicDamage is 0.5 for each, weaponDamage climbs from 5 to 500,
    /// and price from 100 to 100000. In every entry speed is weaponDamage divided by ten and
    /// rounded down, e.g. 205 gives 20. levelUnlock is set only for entries 4, 9, 14 and 19, to 5,
    /// 15, 25 and 35; the rest keep SwordClass's initial value.
    /// </summary>
    private void InitSwords()
    {
        swordsGroup = new SwordClass[25];//25

        // Each slot needs its own SwordClass before the fields below are assigned, because a new
        // array of a class type holds only null references.
        for (int i = 0; i < swordsGroup.Length; i++)
        {
            swordsGroup[i] = new SwordClass();
        }

        //0
        swordsGroup[0].name = "Spada";
        swordsGroup[0].magicDamage = 0.5f;
        swordsGroup[0].weaponDamage = 5.0f;
        swordsGroup[0].speed = 0.0f;
        swordsGroup[0].oAmInInventar = true;
        swordsGroup[0].price = 100;

        //5
        swordsGroup[1].name = "Fate";
        swordsGroup[1].magicDamage = 0.5f;
        swordsGroup[1].weaponDamage = 11.0f;
        swordsGroup[1].speed = 1.0f;
        swordsGroup[1].oAmInInventar = false;
        swordsGroup[1].price = 500;

        swordsGroup[2].name = "Vorpal";
        swordsGroup[2].magicDamage = 0.5f;
        swordsGroup[2].weaponDamage = 17.0f;
        swordsGroup[2].speed = 1.0f;
        swordsGroup[2].oAmInInventar = false;
        swordsGroup[2].price = 800;

        //Normal ar fi trebuit 5 swordsGroup cu weaponDamage 28, dar yolo
        swordsGroup[3].name = "Fury";
        swordsGroup[3].magicDamage = 0.5f;
        swordsGroup[3].weaponDamage = 28.0f;
        swordsGroup[3].speed = 2.0f;
        swordsGroup[3].oAmInInventar = false;
        swordsGroup[3].price = 1300;

        //10        
        swordsGroup[4].name = "Chaos";
        swordsGroup[4].magicDamage = 0.5f;
        swordsGroup[4].weaponDamage = 39.0f;
        swordsGroup[4].speed = 3.0f;
        swordsGroup[4].oAmInInventar = false;
        swordsGroup[4].price = 1800;
        // First of the four entries given a levelUnlock; the others sit every fifth index after
        // it.
        swordsGroup[4].levelUnlock = 5;

        swordsGroup[5].name = "Soul";
        swordsGroup[5].magicDamage = 0.5f;
        swordsGroup[5].weaponDamage = 50.0f;
        swordsGroup[5].speed = 5.0f;
        swordsGroup[5].oAmInInventar = false;
        swordsGroup[5].price = 2300;

        //Normal ar fi trebuit 5 swordsGroup cu weaponDamage 52, dar yolo
        swordsGroup[6].name = "Desaster";
        swordsGroup[6].magicDamage = 0.5f;
        swordsGroup[6].weaponDamage = 70.0f;
        swordsGroup[6].speed = 7.0f;
        swordsGroup[6].oAmInInventar = false;
        swordsGroup[6].price = 2800;

        swordsGroup[7].name = "Katana";
        swordsGroup[7].magicDamage = 0.5f;
        swordsGroup[7].weaponDamage = 91.0f;
        swordsGroup[7].speed = 9.0f;
        swordsGroup[7].oAmInInventar = false;
        swordsGroup[7].price = 3300;


        // Prices rise with every entry, but the steps widen from a few hundred near the start to
        // 20000 between the last entries.
        swordsGroup[8].name = "Durendal";
        swordsGroup[8].magicDamage = 0.5f;
        swordsGroup[8].weaponDamage = 100.0f;
        swordsGroup[8].speed = 10.0f;
        swordsGroup[8].oAmInInventar = false;
        swordsGroup[8].price = 4000;

        //Normal ar fi trebuit 5 swordsGroup cu weaponDamage 132, dar yolo
        swordsGroup[9].name = "The Gladiator";
        swordsGroup[9].magicDamage = 0.5f;
        swordsGroup[9].weaponDamage = 110.0f;
        swordsGroup[9].speed = 11.0f;
        swordsGroup[9].oAmInInventar = false;
        swordsGroup[9].price = 4500;
        swordsGroup[9].levelUnlock = 15;

        swordsGroup[10].name = "Armageddon";
        swordsGroup[10].magicDamage = 0.5f;
        swordsGroup[10].weaponDamage = 125.0f;
        swordsGroup[10].speed = 12.0f;
        swordsGroup[10].oAmInInventar = false;
        swordsGroup[10].price = 5000;

        swordsGroup[11].name = "Striker";
        swordsGroup[11].magicDamage = 0.5f;
        swordsGroup[11].weaponDamage = 140.0f;
        swordsGroup[11].speed = 14.0f;
        swordsGroup[11].oAmInInventar = false;
        swordsGroup[11].price = 6000;

        //Normal ar fi trebuit 5 swordsGroup cu weaponDamage 180, dar yolo
        swordsGroup[12].name = "Eternal Rest";
        swordsGroup[12].magicDamage = 0.5f;
        swordsGroup[12].weaponDamage = 160.0f;
        swordsGroup[12].speed = 16.0f;
        swordsGroup[12].oAmInInventar = false;
        swordsGroup[12].price = 8000;

        swordsGroup[13].name = "Dragon Slayer";
        swordsGroup[13].magicDamage = 0.5f;
        swordsGroup[13].weaponDamage = 180.0f;
        swordsGroup[13].speed = 18.0f;
        swordsGroup[13].oAmInInventar = false;
        swordsGroup[13].price = 10000;


        swordsGroup[14].name = "King's Defender";
        swordsGroup[14].magicDamage = 0.5f;
        swordsGroup[14].weaponDamage = 205.0f;
        swordsGroup[14].speed = 20.0f;
        swordsGroup[14].oAmInInventar = false;
        swordsGroup[14].price = 12000;
        swordsGroup[14].levelUnlock = 25;

        swordsGroup[15].name = "Skullcrusher";
        swordsGroup[15].magicDamage = 0.5f;
        swordsGroup[15].weaponDamage = 230.0f;
        swordsGroup[15].speed = 23.0f;
        swordsGroup[15].oAmInInventar = false;
        swordsGroup[15].price = 15000;

        swordsGroup[16].name = "Thunder";
        swordsGroup[16].magicDamage = 0.5f;
        swordsGroup[16].weaponDamage = 250.0f;
        swordsGroup[16].speed = 25.0f;
        swordsGroup[16].oAmInInventar = false;
        swordsGroup[16].price = 20000;

        swordsGroup[17].name = "Worldslayer";
        swordsGroup[17].magicDamage = 0.5f;
        swordsGroup[17].weaponDamage = 275.0f;
        swordsGroup[17].speed = 27.0f;
        swordsGroup[17].oAmInInventar = false;
        swordsGroup[17].price = 25000;

        swordsGroup[18].name = "Deathbringer";
        swordsGroup[18].magicDamage = 0.5f;
        swordsGroup[18].weaponDamage = 290.0f;
        swordsGroup[18].speed = 29.0f;
        swordsGroup[18].oAmInInventar = false;
        swordsGroup[18].price = 30000;

        swordsGroup[19].name = "Falchion";
        swordsGroup[19].magicDamage = 0.5f;
        swordsGroup[19].weaponDamage = 325.0f;
        swordsGroup[19].speed = 32.0f;
        swordsGroup[19].oAmInInventar = false;
        swordsGroup[19].price = 35000;
        swordsGroup[19].levelUnlock = 35;

        swordsGroup[20].name = "Excalibur";
        swordsGroup[20].magicDamage = 0.5f;
        swordsGroup[20].weaponDamage = 370.0f;
        swordsGroup[20].speed = 37.0f;
        swordsGroup[20].oAmInInventar = false;
        swordsGroup[20].price = 40000;

        swordsGroup[21].name = "Zulfiqar";
        swordsGroup[21].magicDamage = 0.5f;
        swordsGroup[21].weaponDamage = 395.0f;
        swordsGroup[21].speed = 39.0f;
        swordsGroup[21].oAmInInventar = false;
        swordsGroup[21].price = 50000;

        swordsGroup[22].name = "Ashrune";
        swordsGroup[22].magicDamage = 0.5f;
        swordsGroup[22].weaponDamage = 420.0f;
        swordsGroup[22].speed = 42.0f;
        swordsGroup[22].oAmInInventar = false;
        swordsGroup[22].price = 60000;

        swordsGroup[23].name = "Loyalty";
        swordsGroup[23].magicDamage = 0.5f;
        swordsGroup[23].weaponDamage = 450.0f;
        swordsGroup[23].speed = 45.0f;
        swordsGroup[23].oAmInInventar = false;
        swordsGroup[23].price = 80000;

        // Last of the 25 entries. Adding a weapon means enlarging the array created at the top,
        // because index 25 would be out of range.
        swordsGroup[24].name = "Blazefury";
        swordsGroup[24].magicDamage = 0.5f;
        swordsGroup[24].weaponDamage = 500.0f;
        swordsGroup[24].speed = 50.0f;
        swordsGroup[24].oAmInInventar = false;
        swordsGroup[24].price = 100000;
    }

    /// <summary>
    /// Builds the per-level table in three passes. Index 0 gets every value explicitly. A loop
    /// derives the enemy and defence columns for indexes 1 to 49 from the entry before. Explicit
    /// blocks then set health, block, damage, criticalChange and CUSTOMnrGrupeRunda for each later
    /// level. val's length drives the first two passes, but the explicit blocks need at least 50
    /// entries.
    /// </summary>
    private void CompleteazaInfoLevels(ref InfoLevel[] val)
    {
        // Every slot gets a new InfoLevel first, because the derivation loop reads val[i - 1] and
        // the explicit blocks write into the objects.
        for(int i = 0; i < val.Length; i++)
        {
            val[i] = new InfoLevel();
        }

        //Level 1
        //-----------------------------
        val[0].health = 90;
        val[0].armor = 2;
        val[0].magicResistance = 2;
        val[0].block = 0.5f;
        val[0].damage = 10;
        val[0].criticalChange = 0.5f;

        val[0].enemyHealth = 40;
        val[0].enemyAttack = 3;
        val[0].nivelDificultateLevel = 4.0f;
        val[0].CUSTOMnrGrupeRunda = 1;
        val[0].reriveLevel = 3;



        //Level 2 - 50
        //-----------------------------
        for (int i = 1; i < val.Length; i++)
        {
            // Adds 20, multiplies by 1.05 and truncates: 40 gives (40 + 20) * 1.05 = 63 at index
            // 1, then (63 + 20) * 1.05 = 87.15, stored as 87, at index 2.
            val[i].enemyHealth = (int)((val[i - 1].enemyHealth + 20) * 1.05f);

            // armor and magicResistance grow by 2 per level, so index i holds 2 + 2i, reaching 100
            // at index 49. enemyAttack likewise holds 3 + 3i.
            val[i].armor = val[i - 1].armor + 2;

            val[i].magicResistance = val[i - 1].magicResistance + 2;

            val[i].enemyAttack = val[i - 1].enemyAttack + 3;

            // Computed from i rather than from the previous entry. Index 0's 4.0 fits the same
            // formula, and index 49 gets 4 - 2.94 = 1.06.
            val[i].nivelDificultateLevel = 4 - (0.06f * i);

            // reriveLevel follows 3 + 3i, so index 49 holds 150.
            val[i].reriveLevel = val[i - 1].reriveLevel + 3;
        }

        //Level 2
        //-----------------------------
        val[1].health = 120;
        // From here health rises by 30 per level up to 1500 at index 47. block and criticalChange
        // both equal half the level number, e.g. 1 for level 2 and 25 for level 50.
        val[1].block = 1;
        // damage grows by 2 per level up to 50 at level 21, then by 3 up to 110 at level 41, then
        // by 5 up to 150 at level 49, and by 10 to 160 at level 50.
        val[1].damage = 12;
        val[1].criticalChange = 1;
        // CUSTOMnrGrupeRunda is 1 for levels 1 to 4 and 2 for levels 5 to 9. It then rises by one
        // at levels 10, 20, 30 and 40, and is 7 only for level 50.
        val[1].CUSTOMnrGrupeRunda = 1;

        //Level 3
        //-----------------------------
        val[2].health = 150;
        val[2].block = 1.5f;
        val[2].damage = 14;
        val[2].criticalChange = 1.5f;
        val[2].CUSTOMnrGrupeRunda = 1;

        //Level 4
        //-----------------------------
        val[3].health = 180;
        val[3].block = 2f;
        val[3].damage = 16;
        val[3].criticalChange = 2;
        val[3].CUSTOMnrGrupeRunda = 1;

        //Level 5
        //-----------------------------
        val[4].health = 210;
        val[4].block = 2.5f;
        val[4].damage = 18;
        val[4].criticalChange = 2.5f;
        val[4].CUSTOMnrGrupeRunda = 2;

        //Level 6
        //-----------------------------
        val[5].health = 240;
        val[5].block = 3f;
        val[5].damage = 20;
        val[5].criticalChange = 3;
        val[5].CUSTOMnrGrupeRunda = 2;

        //Level 7
        //-----------------------------
        val[6].health = 270;
        val[6].block = 3.5f;
        val[6].damage = 22;
        val[6].criticalChange = 3.5f;
        val[6].CUSTOMnrGrupeRunda = 2;

        //Level 8
        //-----------------------------
        val[7].health = 300;
        val[7].block = 4f;
        val[7].damage = 24;
        val[7].criticalChange = 4;
        val[7].CUSTOMnrGrupeRunda = 2;

        //Level 9
        //-----------------------------
        val[8].health = 330;
        val[8].block = 4.5f;
        val[8].damage = 26;
        val[8].criticalChange = 4.5f;
        val[8].CUSTOMnrGrupeRunda = 2;

        //Level 10
        //-----------------------------
        val[9].health = 360;
        val[9].block = 5f;
        val[9].damage = 28;
        val[9].criticalChange = 5f;
        val[9].CUSTOMnrGrupeRunda = 3;

        //Level 11
        //-----------------------------
        val[10].health = 390;
        val[10].block = 5.5f;
        val[10].damage = 30;
        val[10].criticalChange = 5.5f;
        val[10].CUSTOMnrGrupeRunda = 3;

        //Level 12
        //-----------------------------
        val[11].health = 420;
        val[11].block = 6f;
        val[11].damage = 32;
        val[11].criticalChange = 6;
        val[11].CUSTOMnrGrupeRunda = 3;

        //Level 13
        //-----------------------------
        val[12].health = 450;
        val[12].block = 6.5f;
        val[12].damage = 34;
        val[12].criticalChange = 6.5f;
        val[12].CUSTOMnrGrupeRunda = 3;

        //Level 14
        //-----------------------------
        val[13].health = 480;
        val[13].block = 7f;
        val[13].damage = 36;
        val[13].criticalChange = 7;
        val[13].CUSTOMnrGrupeRunda = 3;

        //Level 15
        //-----------------------------
        val[14].health = 510;
        val[14].block = 7.5f;
        val[14].damage = 38;
        val[14].criticalChange = 7.5f;
        val[14].CUSTOMnrGrupeRunda = 3;

        //Level 16
        //-----------------------------
        val[15].health = 540;
        val[15].block = 8f;
        val[15].damage = 40;
        val[15].criticalChange = 8;
        val[15].CUSTOMnrGrupeRunda = 3;

        //Level 17
        //-----------------------------
        val[16].health = 570;
        val[16].block = 8.5f;
        val[16].damage = 42;
        val[16].criticalChange = 8.5f;
        val[16].CUSTOMnrGrupeRunda = 3;

        //Level 18
        //-----------------------------
        val[17].health = 600;
        val[17].block = 9f;
        val[17].damage = 44;
        val[17].criticalChange = 9;
        val[17].CUSTOMnrGrupeRunda = 3;

        //Level 19
        //-----------------------------
        val[18].health = 630;
        val[18].block = 9.5f;
        val[18].damage = 46;
        val[18].criticalChange = 9.5f;
        val[18].CUSTOMnrGrupeRunda = 3;

        //Level 20
        //-----------------------------
        val[19].health = 660;
        val[19].block = 10f;
        val[19].damage = 48;
        val[19].criticalChange = 10;
        val[19].CUSTOMnrGrupeRunda = 4;

        //Level 21
        //-----------------------------
        val[20].health = 690;
        val[20].block = 10.5f;
        val[20].damage = 50;
        val[20].criticalChange = 10.5f;
        val[20].CUSTOMnrGrupeRunda = 4;


        //Level 22
        //-----------------------------
        val[21].health = 720;
        val[21].block = 11f;
        // First level where damage steps by 3 instead of 2, going from 50 to 53.
        val[21].damage = 53;
        val[21].criticalChange = 11;
        val[21].CUSTOMnrGrupeRunda = 4;


        //Level 23
        //-----------------------------
        val[22].health = 750;
        val[22].block = 11.5f;
        val[22].damage = 56;
        val[22].criticalChange = 11.5f;
        val[22].CUSTOMnrGrupeRunda = 4;


        //Level 24
        //-----------------------------
        val[23].health = 780;
        val[23].block = 12f;
        val[23].damage = 59;
        val[23].criticalChange = 12;
        val[23].CUSTOMnrGrupeRunda = 4;


        //Level 25
        //-----------------------------
        val[24].health = 810;
        val[24].block = 12.5f;
        val[24].damage = 62;
        val[24].criticalChange = 12.5f;
        val[24].CUSTOMnrGrupeRunda = 4;


        //Level 26
        //-----------------------------
        val[25].health = 840;
        val[25].block = 13f;
        val[25].damage = 65;
        val[25].criticalChange = 13;
        val[25].CUSTOMnrGrupeRunda = 4;


        //Level 27
        //-----------------------------
        val[26].health = 870;
        val[26].block = 13.5f;
        val[26].damage = 68;
        val[26].criticalChange = 13.5f;
        val[26].CUSTOMnrGrupeRunda = 4;


        //Level 28
        //-----------------------------
        val[27].health = 900;
        val[27].block = 14f;
        val[27].damage = 71;
        val[27].criticalChange = 14;
        val[27].CUSTOMnrGrupeRunda = 4;


        //Level 29
        //-----------------------------
        val[28].health = 930;
        val[28].block = 14.5f;
        val[28].damage = 74;
        val[28].criticalChange = 14.5f;
        val[28].CUSTOMnrGrupeRunda = 4;


        //Level 30
        //-----------------------------
        val[29].health = 960;
        val[29].block = 15f;
        val[29].damage = 77;
        val[29].criticalChange = 15;
        val[29].CUSTOMnrGrupeRunda = 5;


        //Level 31
        //-----------------------------
        val[30].health = 990;
        val[30].block = 15.5f;
        val[30].damage = 80;
        val[30].criticalChange = 15.5f;
        val[30].CUSTOMnrGrupeRunda = 5;


        //Level 32
        //-----------------------------
        val[31].health = 1020;
        val[31].block = 16f;
        val[31].damage = 83;
        val[31].criticalChange = 16;
        val[31].CUSTOMnrGrupeRunda = 5;


        //Level 33
        //-----------------------------
        val[32].health = 1050;
        val[32].block = 16.5f;
        val[32].damage = 86;
        val[32].criticalChange = 16.5f;
        val[32].CUSTOMnrGrupeRunda = 5;


        //Level 34
        //-----------------------------
        val[33].health = 1080;
        val[33].block = 17f;
        val[33].damage = 89;
        val[33].criticalChange = 17;
        val[33].CUSTOMnrGrupeRunda = 5;


        //Level 35
        //-----------------------------
        val[34].health = 1110;
        val[34].block = 17.5f;
        val[34].damage = 92;
        val[34].criticalChange = 17.5f;
        val[34].CUSTOMnrGrupeRunda = 5;


        //Level 36
        //-----------------------------
        val[35].health = 1140;
        val[35].block = 18f;
        val[35].damage = 95;
        val[35].criticalChange = 18;
        val[35].CUSTOMnrGrupeRunda = 5;


        //Level 37
        //-----------------------------
        val[36].health = 1170;
        val[36].block = 18.5f;
        val[36].damage = 98;
        val[36].criticalChange = 18.5f;
        val[36].CUSTOMnrGrupeRunda = 5;


        //Level 38
        //-----------------------------
        val[37].health = 1200;
        val[37].block = 19f;
        val[37].damage = 101;
        val[37].criticalChange = 19;
        val[37].CUSTOMnrGrupeRunda = 5;


        //Level 39
        //-----------------------------
        val[38].health = 1230;
        val[38].block = 19.5f;
        val[38].damage = 104;
        val[38].criticalChange = 19.5f;
        val[38].CUSTOMnrGrupeRunda = 5;


        //Level 40
        //-----------------------------
        val[39].health = 1260;
        val[39].block = 20f;
        val[39].damage = 107;
        val[39].criticalChange = 20;
        val[39].CUSTOMnrGrupeRunda = 6;


        //Level 41
        //-----------------------------
        val[40].health = 1290;
        val[40].block = 20.5f;
        val[40].damage = 110;
        val[40].criticalChange = 20.5f;
        val[40].CUSTOMnrGrupeRunda = 6;


        //Level 42
        //-----------------------------
        val[41].health = 1320;
        val[41].block = 21f;
        // Damage step widens to 5 here, going from 110 to 115.
        val[41].damage = 115;
        val[41].criticalChange = 21;
        val[41].CUSTOMnrGrupeRunda = 6;


        //Level 43
        //-----------------------------
        val[42].health = 1350;
        val[42].block = 21.5f;
        val[42].damage = 120;
        val[42].criticalChange = 21.5f;
        val[42].CUSTOMnrGrupeRunda = 6;


        //Level 44
        //-----------------------------
        val[43].health = 1380;
        val[43].block = 22f;
        val[43].damage = 125;
        val[43].criticalChange = 22;
        val[43].CUSTOMnrGrupeRunda = 6;


        //Level 45
        //-----------------------------
        val[44].health = 1410;
        val[44].block = 22.5f;
        val[44].damage = 130;
        val[44].criticalChange = 22.5f;
        val[44].CUSTOMnrGrupeRunda = 6;


        //Level 46
        //-----------------------------
        val[45].health = 1440;
        val[45].block = 23f;
        val[45].damage = 135;
        val[45].criticalChange = 23;
        val[45].CUSTOMnrGrupeRunda = 6;


        //Level 47
        //-----------------------------
        val[46].health = 1470;
        val[46].block = 23.5f;
        val[46].damage = 140;
        val[46].criticalChange = 23.5f;
        val[46].CUSTOMnrGrupeRunda = 6;


        //Level 48
        //-----------------------------
        val[47].health = 1500;
        val[47].block = 24f;
        val[47].damage = 145;
        val[47].criticalChange = 24;
        val[47].CUSTOMnrGrupeRunda = 6;


        //Level 49
        //-----------------------------
        val[48].health = 1600;
        // Level 49 breaks the 30-per-level health pattern: 1600 after 1500, then 1700 for level
        // 50.
        val[48].block = 24.5f;
        val[48].damage = 150;
        val[48].criticalChange = 24.5f;
        val[48].CUSTOMnrGrupeRunda = 6;


        //Level 50
        //-----------------------------
        val[49].health = 1700;
        val[49].block = 25.0f;
        val[49].damage = 160;
        val[49].criticalChange = 25;
        // Only level 50 has 7 groups. Code that indexes this table with currentLevel - 1 needs
        // currentLevel at most 50.
        val[49].CUSTOMnrGrupeRunda = 7;

    }

    private void InitCoinsLevel()
    {
        // Allocates its own 50-entry table, one entry per level, replacing whatever coinsLevel
        // held.
        coinsLevel = new int[50];
        coinsLevel[0] = 3;
        
        for (int i = 1; i < coinsLevel.Length; i++)
        {
            // Each level adds 2 to the one before, so index i holds 3 + 2i: 5 at index 1 and 101
            // at index 49.
            coinsLevel[i] = coinsLevel[i - 1] + 2;
        }
    }
}
