/*
 * Lists application-wide events: escape, re-login, pause and resume.
 */
namespace Framework
{
    public enum AppEvent
    {
        Escape,
        ReLogin,
        Pause,
        Resume,
    }
}
