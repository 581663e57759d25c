/*
 * Picks the IPlayGamesClient implementation for the running platform: a new DummyClient whenever
 * Application.isEditor is true, otherwise a new AndroidClient.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;
using UnityEngine;

namespace GooglePlayGames
{
    /// <summary>
    /// The client factory. This class is responsible for creating instances of IPlayGamesClient
    /// for the current platform. This class is an implementation detail
    /// and should not be used directly by client apps.
    /// </summary>
    internal class PlayGamesClientFactory
    {
        /// <summary>
        /// Gets the platform play games client.
        /// </summary>
        /// <returns>The platform play games client.</returns>
        internal static IPlayGamesClient GetPlatformPlayGamesClient()
        {
            // Each call builds a fresh client and nothing is cached here, so a caller that needs
            // one shared instance must keep the returned client itself.
            if (Application.isEditor)
            {
                return new GooglePlayGames.BasicApi.DummyClient();
            }
            else
            {
                return new GooglePlayGames.Android.AndroidClient();
            }
        }
    }
}
