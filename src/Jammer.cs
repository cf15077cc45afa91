/// <summary>
/// Brouille les ennemis qui écoutent OnJammed (Narval, Rhino, JellyFish, GhostShark).
/// </summary>
public class Jammer : ASpecialAbility
{
	public delegate void JammedEvent();

	public static event JammedEvent OnJammed;

	protected override void Act()
	{
		if (OnJammed != null)
			OnJammed();
	}
}
