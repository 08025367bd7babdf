using UnityEngine.Networking;

namespace Framework
{
    /// <summary>
    /// A request of the url with its HTTP method and no body; subclasses add their own body.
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
            var webRequest = new UnityWebRequest(url, requestType.ToString());
            webRequest.downloadHandler = new DownloadHandlerBuffer();
            return webRequest;
        }
    }
}
