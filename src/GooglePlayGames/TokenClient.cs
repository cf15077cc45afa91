using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    /// <summary>
    /// Provides a client capable of either returning an email or server side access
    /// code associated with the signed in user.  It does not contain any UI.
    /// </summary>
    internal interface TokenClient
    {
        /// <summary>
        /// Gets the email address of the signed in player.  The user may choose various
        /// emails to share with the games, so the one with an unknown username portion
        /// will be returned.
        /// May return null, indicating that the email address is unknown or not retrievable
        /// at the moment.
        /// </summary>
        string GetEmail();

        /// <summary>
        /// Gets the email address of the signed in player.  The user may choose various
        /// emails to share with the games, so the one with an unknown username portion
        /// will be returned.
        /// May return null, indicating that the email address is unknown or not retrievable
        /// at the moment.
        /// </summary>
        /// <param name="callback">Callback invoked with the email address (or null).</param>
        void GetEmail(Action<CommonStatusCodes, string> callback);

        /// <summary>
        /// Gets an OAuth 2.0 access token.  This token is generated on demand, so the return
        /// value is the same does not indicate the token has not expired.
        /// </summary>
        string GetAccessToken();

        /// <summary>
        /// Gets the id token generated at signin time. This contains information about the logged
        /// in player, and is signed by Google's keys.
        /// </summary>
        /// <param name="serverClientId">The client id of the backend server as configured in the
        /// developer console.</param>
        /// <param name="idTokenCallback">Callback when the id token is ready.</param>
        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        /// <summary>
        /// Sets an optional rationale why certain scopes are being requested during auth.
        /// This is required for Google Drive scopes, but can apply to other scopes as well
        /// as a reason for making the request.  This must be either null or otherwise must
        /// have a length greater than zero.
        /// </summary>
        /// <param name="rationale">Rationale for scopes being requested.</param>
        void SetRationale(string rationale);
    }
}
