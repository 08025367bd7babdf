/*
 * Singleton front that builds a new HttpRequestHandler for each request, attaches an optional Lua
 * or C# callback, and calls Handle. Listeners are attached before Handle so they are in place for
 * whatever Handle triggers.
 */
using System;
using LuaInterface;

namespace Framework
{
    public class HttpManager : Singleton<HttpManager>
    {
        public void Request(HttpRequest request)
        {
            var requestHandler = new HttpRequestHandler(request);
            requestHandler.Handle();
        }

        public void Request(HttpRequest request, LuaFunction callback, LuaTable callObject)
        {
            var requestHandler = new HttpRequestHandler(request);
            requestHandler.AddListener(callback, callObject);
            requestHandler.Handle();
        }

        public void Request(HttpRequest request, Action<HttpResponse> callback)
        {
            var requestHandler = new HttpRequestHandler(request);
            requestHandler.AddListener(callback);
            requestHandler.Handle();
        }
    }
}
