/// <summary>
/// Declares audio handlers that match the hero's heal, attacked, ultra, dodge and defeat events.
/// </summary>
public interface IHeroAudios {

	void OnHeal();
	void OnHeroAttacked(IComboChainElement combo);
	void OnUltra();
	void OnDodge();
	void OnHeroDefeated();

}
