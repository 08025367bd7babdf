/*
 * Sends a POST whose body is the UTF-8 JSON of the parameters added so far, with a JSON content
 * type, on top of the base request's download buffer.
 */
using System.Collections.Generic;
using System.Text;
using MiniJSON;
using UnityEngine.Networking;

namespace Framework
{
    /// <summary>
    /// Posts the added parameters as one JSON object.
    /// </summary>
    public class HttpRequest_JsonData : HttpRequest
    {
        private Dictionary<string, object> _parameters = new Dictionary<string, object>();

        public HttpRequest_JsonData(string url) : base(url, HttpRequestType.POST)
        {
        }

        /// <summary>
        /// Setting a name again replaces its value; the body is built only in CreateWebRequest, so
        /// later additions still count.
        /// </summary>
        public void AddParameter(string name, object value)
        {
            _parameters[name] = value;
        }

        public override UnityWebRequest CreateWebRequest()
        {
            var webRequest = base.CreateWebRequest();
            webRequest.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(Json.Serialize(_parameters)));
            webRequest.SetRequestHeader("Content-Type", "application/json");
            return webRequest;
        }
    }
}
