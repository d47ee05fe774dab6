/// <summary>
/// Serializable so sword data can be set in the inspector and kept inside GameController.
/// </summary>
[System.Serializable]
public class SwordClass 
{
    public string name;
    public float weaponDamage;//nu au inca nici o valoare 
    public float magicDamage;
    public float speed;//nu au inca valori inca 
    public bool oAmInInventar;//nu au inca valori inca
    public int price;
    public int swordLevel;
    public int levelUnlock;
}
