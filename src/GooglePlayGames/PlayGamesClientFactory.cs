/*
 * Picks the Play Games client for the current runtime: a dummy client inside the Unity editor,
 * otherwise a native client backed by the Android client.
 */
using UnityEngine;

namespace GooglePlayGames
{
    internal class PlayGamesClientFactory
    {
        internal static GooglePlayGames.BasicApi.IPlayGamesClient
            GetPlatformPlayGamesClient(
                GooglePlayGames.BasicApi.PlayGamesClientConfiguration config)
        {
            if (UnityEngine.Application.isEditor)
            {
                GooglePlayGames.OurUtils.Logger.d(
                    "Creating IPlayGamesClient in editor, using DummyClient.");
                return new GooglePlayGames.BasicApi.DummyClient();
            }

            GooglePlayGames.OurUtils.Logger.d(
                "Creating Android IPlayGamesClient Client");
            // Every non-editor platform gets this Android-backed client.
            return new GooglePlayGames.Native.NativeClient(
                config,
                new Android.AndroidClient());
        }
    }
}
