using UnityEngine.UI;

/// <summary>
/// The toggle of a level tile; one tile of a grid is on at a time through the grid's ToggleGroup.
/// </summary>
public class UILevelFrame : Toggle
{
}
