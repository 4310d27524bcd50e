/*
 * Delegate type that reports progress for an id, with a completion callback.
 */
using System;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

}
