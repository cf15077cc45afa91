using System;

namespace GooglePlayGames
{
    /// <summary>
    /// Callback for reporting achievement or event progress.
    /// </summary>
    /// <param name="id">Identifier for the achievement </param>
    /// <param name="progress">
    /// A value between 0.0 and 100.0 inclusive representing progress on
    /// the achievement.  For incremental achievements, assume the previously reported
    /// value if progress is omitted.
    /// </param>
    /// <param name="callback">
    /// A callback for when the progress report is complete, returning true if the
    /// report was successful, and false otherwise.
    /// </param>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
