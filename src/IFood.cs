/// <summary>
/// A pickup that heals the hero and fills the ultra when grabbed.
/// </summary>
public interface IFood : IGlowingItem {
}
