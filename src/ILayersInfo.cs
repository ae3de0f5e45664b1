/// <summary>
/// Declares the integer layers used for heroes and for enemies.
/// </summary>
public interface ILayersInfo {

	int HeroesLayer{get;}
	int EnemiesLayer{get;}

}
