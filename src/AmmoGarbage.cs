/// <summary>
/// Débris d'ennemi : munitions et métal une fois recyclé.
/// </summary>
public class AmmoGarbage : AGarbage
{
	public int NbAmmo;

	public int NbMetalFragment;
}
