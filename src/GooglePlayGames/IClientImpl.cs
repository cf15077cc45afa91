/*
 * Internal client abstraction that builds the native platform configuration and token clients, and
 * fetches player stats through a native API client pointer.
 */
using System;

using CommonStatusCodes = GooglePlayGames.BasicApi.CommonStatusCodes;

using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames {
    /// <summary>
    /// Internal interface to abstract away the underlying client implementation.
    /// </summary>
    interface IClientImpl {

        GooglePlayGames.Native.PInvoke.PlatformConfiguration
        CreatePlatformConfiguration();

        TokenClient CreateTokenClient(string playerId, bool reset);

        /// <summary>
        /// Stats arrive through the callback together with a status code rather than as a return
        /// value.
        /// </summary>
        void GetPlayerStats(System.IntPtr apiClientPtr, System.Action<CommonStatusCodes, 
            GooglePlayGames.BasicApi.PlayerStats> callback);
    }
}
