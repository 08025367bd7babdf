/*
 * Drives one HttpRequest. Handle builds the UnityWebRequest from the request object, applies its
 * timeout and sends it. On completion the result becomes an HttpResponse_Lua with either text or
 * error, and the web request is disposed. The C# listeners and then the Lua listeners are called
 * in the order they were added. Only listeners added before the response arrives are called.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using UnityEngine.Networking;

namespace Framework
{
    /// <summary>
    /// Sends one request and hands the response to every listener once; Lua listeners are
    /// disposed afterwards.
    /// </summary>
    public class HttpRequestHandler
    {
        private HttpRequest _request;
        private UnityWebRequest _webRequest;
        private List<Action<HttpResponse>> _listCsharpListener = new List<Action<HttpResponse>>();
        private List<LuaListener> _listLuaListener = new List<LuaListener>();

        public HttpRequestHandler(HttpRequest request)
        {
            _request = request;
        }

        public void AddListener(Action<HttpResponse> callback)
        {
            _listCsharpListener.Add(callback);
        }

        public void AddListener(LuaFunction callback, LuaTable callObject)
        {
            _listLuaListener.Add(new LuaListener(callback, callObject));
        }

        public void Handle()
        {
            _webRequest = _request.CreateWebRequest();
            // Zero or a negative value leaves the UnityWebRequest's own timeout untouched.
            if (_request.TimeOutSecond > 0)
            {
                _webRequest.timeout = _request.TimeOutSecond;
            }

            _webRequest.SendWebRequest().completed += OnCompleted;
        }

        private void OnCompleted(AsyncOperation operation)
        {
            var response = new HttpResponse_Lua();
            if (_webRequest.result == UnityWebRequest.Result.Success)
            {
                response.text = _webRequest.downloadHandler.text;
            }
            else
            {
                response.error = _webRequest.error;
                Debug.LogWarning(string.Format("http request {0} failed: {1}", _request.url, response.error));
            }

            // The web request is released before any listener runs, so listeners only get the
            // copied text or error.
            _webRequest.Dispose();
            _webRequest = null;

            for (int i = 0; i < _listCsharpListener.Count; i++)
            {
                _listCsharpListener[i](response);
            }

            for (int i = 0; i < _listLuaListener.Count; i++)
            {
                _listLuaListener[i].Invoke(response);
                _listLuaListener[i].Dispose();
            }

            // The Lua listeners were disposed just above, so their list is emptied; the C#
            // listeners stay in theirs.
            _listLuaListener.Clear();
        }
    }
}
