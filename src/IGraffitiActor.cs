/// <summary>
/// Declares an actor that exposes a z-position updater.
/// </summary>
public interface IGraffitiActor {
	IActorZPositionUpdater ZPositionUpdater{get;}
}
