using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi.Events {
    /// <summary>
    ///Interface for the Google Play Game Events.
    /// </summary>
    public interface IEventsClient {
        /// <summary>
        /// Fetch all the events asynchronously.
        /// </summary>
        /// <param name="source">Data source to load the events from, cache or network.</param>
        /// <param name="callback">Callback to invoke when the result is available.</param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetch a specific event by eventId asynchronously.
        /// </summary>
        /// <param name="source">Data source from which to load the event from, cache or network.</param>
        /// <param name="eventId">Identifier of event to load.</param>
        /// <param name="callback">Callback to invoke when the result is available.</param>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the event with id <code>eventId</code> with <code>stepsToIncrement</code>.
        /// </summary>
        /// <param name="eventId">Identifier of the event to increment.</param>
        /// <param name="stepsToIncrement">Steps to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
