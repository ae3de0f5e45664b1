/// <summary>
/// The Sollavik hero; it adds nothing to IHero.
/// </summary>
public interface ISollavik : IHero {
}
