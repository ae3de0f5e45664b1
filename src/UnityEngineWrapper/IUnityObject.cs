namespace UnityEngineWrapper
{
    /// <summary>
    /// Base of every wrapper: Value() hands back the wrapped Unity object with its own type, so a
    /// null check on it uses Unity's comparison and a destroyed object counts as null.
    /// </summary>
    public interface IUnityObject<T>
    {
        T Value();
    }
}
