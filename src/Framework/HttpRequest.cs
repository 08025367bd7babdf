using UnityEngine.Networking;

namespace Framework
{
    /// <summary>
    /// A plain GET of the url. Subclasses send their own body.
    /// </summary>
    public class HttpRequest
    {
        public string url;
        public HttpRequestType requestType;
        public int TimeOutSecond;

        public HttpRequest(string url, HttpRequestType requestType)
        {
            this.url = url;
            this.requestType = requestType;
        }

        public virtual UnityWebRequest CreateWebRequest()
        {
            return UnityWebRequest.Get(url);
        }
    }
}
