/*
 * Enums for a success or failure result and for install, uninstall or check actions.
 */
namespace HttpSignaling
{
    public enum HttpSignalResult
    {
        Success,
        Failure
    }

    public enum HttpAction
    {
        Install,
        UnInstall,
        Check
    }
}
