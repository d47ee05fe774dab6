/// <summary>
/// The taurean monster: it fights, is hit and dies as an ork does.
/// </summary>
public class Taurean : OrkController
{
}
