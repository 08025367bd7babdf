/*
 * Carries the body text of a successful request; null after a failure.
 */
namespace Framework
{
    public class HttpResponse_Lua : HttpResponse
    {
        public string text;
    }
}
