/*
 * Positive values mean success, and the error members reuse UIStatus values, so the codes match
 * across both enums.
 */
namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus
    {
        Success = 1,
        SuccessWithStale = 2,
        LicenseCheckFailed = -1,
        InternalError = (int)UIStatus.InternalError,
        NotAuthorized = (int)UIStatus.NotAuthorized,
        VersionUpdateRequired = (int)UIStatus.VersionUpdateRequired,
        Timeout = (int)UIStatus.Timeout
    }
}
