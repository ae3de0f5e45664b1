// Stand-in for the Google Play Games plug-in: the Android Play services types that the files in
// src/Com/Google/Android/Gms name. No game code calls them, so they are bare declarations.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class GoogleApiClient
    {
    }

    public interface PendingResult<R>
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
