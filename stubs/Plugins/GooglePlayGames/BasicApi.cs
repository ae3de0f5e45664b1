// Stand-in for the Google Play Games plug-in: the client types that src/GooglePlayGames/
// PlayGamesClientFactory.cs names. No game code creates a client, so they hold nothing.
namespace GooglePlayGames.BasicApi
{
    public interface IPlayGamesClient
    {
    }

    public class PlayGamesClientConfiguration
    {
    }

    /// <summary>The client used where Play Games is not available; it does nothing.</summary>
    public class DummyClient : IPlayGamesClient
    {
    }
}

namespace GooglePlayGames.Native
{
    public class NativeClient : GooglePlayGames.BasicApi.IPlayGamesClient
    {
        public NativeClient(GooglePlayGames.BasicApi.PlayGamesClientConfiguration configuration,
            GooglePlayGames.Android.AndroidClient clientImpl)
        {
        }
    }
}

namespace GooglePlayGames.Android
{
    public class AndroidClient
    {
    }
}

namespace GooglePlayGames.OurUtils
{
    public static class Logger
    {
        /// <summary>Debug message of the plug-in, to the log.</summary>
        public static void d(string msg)
        {
            UnityEngine.Debug.Log(msg);
        }
    }
}
