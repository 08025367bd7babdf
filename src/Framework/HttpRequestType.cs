/*
 * Lists the two HTTP methods a request can use: GET and POST.
 */
namespace Framework
{
    public enum HttpRequestType
    {
        GET,
        POST,
    }
}
