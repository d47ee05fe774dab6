/*
 * Holds one player's saved progress and settings as private fields behind matching get and set
 * methods, with no logic beyond storing and returning values. Callers fill it field by field
 * through the setters and read it back the same way. No method checks ranges, array lengths or
 * null. Because the class is marked serializable, its instance fields, private ones included, are
 * what a serializer writes, so the field list is the shape of the stored data.
 */
using System;
using UnityEngine;

[System.Serializable]
class GameData
{
    /// <summary>
    /// Array fields hold whatever reference the setter received and nothing here copies them. A
    /// caller that edits an array after passing it in therefore changes the stored data too, and
    /// getters hand out that same array for in-place edits.
    /// </summary>
    private bool[] CUSTOMLevels;
    private bool[] STORYLevels;
    private char tipMisiuni;
    private int quality, currentExperience;
    private string player;
    private bool noAds;
    private bool isGameStartedFirstTime;
    private bool isMusicOn;
    private int puncteLevelStanga, puncteLevelDreapta;
    /// <summary>
    /// None of the numeric setters clamp or validate, so negative coins, health, experience or stat
    /// values are stored as given; any bounds are the callers' to keep.
    /// </summary>
    private int strength, agillity, attack, speed;
    private int currentLevel, selectedWeapon,
                coins, highScore, valueRedPotion, valueRevivalPotion,
                countRedPotion, countRevivalPotion, selectedCamera;
    private int health;
    private float armor, magicResistance, block, weaponDamage, damage, magicDamage, criticalHitChance;
    private int[] coinsLevel;
    private bool[] levels, places, weapons, achivements, collectedItems;
    private SwordClass[] swordsGroup;
    private int[] vectorExperientaNivele;
    private InfoLevel[] infoLevels;
    private double volumeValue;
    /// <summary>
    /// language is public and also has accessors; both read and write the same field.
    /// </summary>
    public string language;
    private bool[] specialSkills;
    private int[] valueRevivalContainer;
    private int currentChapter;
    private int ratBottleOfLife;
    private int rateCoins;
    /// <summary>
    /// With the empty constructor every field starts at its default: arrays and strings are null,
    /// numbers are zero and flags are false. Each getter returns those until its setter runs, so on
    /// a new instance GetIsMusicOn is false and getSwordsGroup is null.
    /// </summary>
    public GameData() { }

    public void SetvalueRevivalContainer(int[] val) { this.valueRevivalContainer = val; }
    public int[] GetvalueRevivalContainer() { return valueRevivalContainer; }

    public void SetratBottleOfLife(int val) { this.ratBottleOfLife = val; }
    public int GetratBottleOfLife() { return ratBottleOfLife; }

    public void SetrateCoins(int val) { this.rateCoins = val; }
    public int GetrateCoins() { return rateCoins; }

    public void setCurrentChapter(int val) { this.currentChapter = val; }
    public int getCurrentChapter() { return this.currentChapter; }

    public void setSpecialSkills(bool[] val) { this.specialSkills = val; }
    public bool[] getSpecialSkills() { return this.specialSkills; }

    public void setSelectedCamera(int val) { this.selectedCamera = val; }
    public int getSelectedCamera() { return this.selectedCamera; }

    public void setCUSTOMLevels(bool[] val) { this.CUSTOMLevels = val; }
    public bool[] getCUSTOMLevels() { return this.CUSTOMLevels; }

    public void setSTORYLLevels(bool[] val) { this.STORYLevels = val; }
    public bool[] getSTORYLLevels() { return this.STORYLevels; }

    public void setLanguage(string val) { this.language = val; }
    public string getLanguage() { return this.language; }

    public void setTipMisiuni(char c) { this.tipMisiuni = c; }
    public char getTipMisiuni() { return this.tipMisiuni; }

    public void setCoinsLevel(int[] val) { this.coinsLevel = val; }
    public int[] getCoinsLevel() { return this.coinsLevel; }

    public void setInfoLevels(InfoLevel[] info) { this.infoLevels = info; }
    public InfoLevel[] getInfoLevels() { return this.infoLevels; }


    public void setVectorExperientaNivele(int[] vec) { this.vectorExperientaNivele = vec; }
    public int[] getVectorExperientaNivele() { return this.vectorExperientaNivele; }

    public void setQuality(int val) { this.quality = val; }
    public int getQuality() { return this.quality; }

    public void setCurrentExperience(int val) { currentExperience = val; }
    public int getCurrentExperience() { return this.currentExperience; }

    public void setCountRedPotion(int val) { this.countRedPotion = val; }
    public int getCountRedPotion() { return this.countRedPotion; }

    public void setCountRevivalPotion(int val) { this.countRevivalPotion = val; }
    public int getCountRevivalPotion() { return this.countRevivalPotion; }

    public void setValueRedPotion(int val) { this.valueRedPotion = val; }
    public int getValueRedPotion() { return this.valueRedPotion; }

    public void setValueRevivalPotion(int val) { this.valueRevivalPotion = val; }
    public int getValueRevivalPotion() { return this.valueRevivalPotion; }

    public void setPlayer(string pl) { this.player = pl; }
    public string getPlayer() { return this.player; }

    public void setNoAds(bool val) { this.noAds = val; }
    public bool getNoAds() { return this.noAds; }

    /// <summary>
    /// The parameter shadows the field, so the this. prefix is what makes the assignment reach the
    /// field.
    /// </summary>
    public void setSwordsGroup(SwordClass[] swordsGroup) { this.swordsGroup = swordsGroup; }
    public SwordClass[] getSwordsGroup() { return this.swordsGroup; }

    public void SetIsGameStartedFirstTime(bool val) { isGameStartedFirstTime = val; }
    public bool GetIsGameStartedFirstTime() { return isGameStartedFirstTime; }

    public void SetIsMusicOn(bool val) { isMusicOn = val; }
    public bool GetIsMusicOn() { return isMusicOn; }


    public void SetSelectedWeapon(int val) { selectedWeapon = val; }
    public int GetSelectedWeapon() { return selectedWeapon; }
    public void SetCoins(int val) { coins = val; }
    public int GetCoins() { return coins; }
    public void SetHighScore(int val) { highScore = val; }
    public int GetHighScore() { return highScore; }

    /// <summary>
    /// Levels, places, weapons, achivements and collected items follow the same rule as the other
    /// arrays: the passed array is kept rather than copied, and its length is whatever the caller
    /// supplied.
    /// </summary>
    public void SetLevels(bool[] val)
    {
        levels = val;
    }
    public bool[] GetLevels()
    {
        return levels;
    }

    public void SetPlaces(bool[] val)
    {
        places = val;
    }
    public bool[] GetPlaces()
    {
        return places;
    }

    public void SetWeapons(bool[] val)
    {
        weapons = val;
    }
    public bool[] GetWeapons()
    {
        return weapons;
    }

    public void SetAchivements(bool[] val)
    {
        achivements = val;
    }
    public bool[] GetAchivements()
    {
        return achivements;
    }


    public void SetCollectedItems(bool[] val)
    {
        collectedItems = val;
    }
    public bool[] GetCollectedItems()
    {
        return collectedItems;
    }

    /// <summary>
    /// The stored double is narrowed to float on read. A value with more precision than float
    /// holds, such as 0.1, comes back as the nearest float rather than exactly the double that was
    /// set.
    /// </summary>
    public float GetVolumeValue() { return (float)this.volumeValue; }
    public void SetVolumeValue(double val) { this.volumeValue = val; }
    public void SetCurrentLevel(int val) { currentLevel = val; }
    public int GetCurrentLevel() { return currentLevel; }

    public void SetStrength(int val) { strength = val; }
    public int GetStrength() { return strength; }

    public void SetAgillity(int val) { agillity = val; }
    public int GetAgillity() { return agillity; }

    public void SetAttack(int val) { attack = val; }
    public int GetAttack() { return attack; }

    public void SetHealth(int val) { health = val; }
    public int GetHealth() { return health; }

    public void SetPuncteLevelStanga(int val) { puncteLevelStanga = val; }
    public int GetPuncteLevelStanga() { return puncteLevelStanga; }

    public void SetPuncteLevelDreapta(int val) { puncteLevelDreapta = val; }
    public int GetPuncteLevelDreapta() { return puncteLevelDreapta; }

}
