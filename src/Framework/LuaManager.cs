/*
 * Creates and binds one Lua state, runs main.lua, and later calls its global StartMain with a
 * GameObject, a resource and a percent. Init must come before StartMain, and FileConfig.LocalPath
 * must already be set.
 */
using System.IO;
using LuaInterface;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Owns the Lua state. The scripts are searched in the installed copy first, then in the app's.
    /// </summary>
    public class LuaManager : MonoSingleton<LuaManager>
    {
        private const string MainScript = "main.lua";
        private const string MainFunction = "StartMain";

        private LuaState _luaState;

        public void Init()
        {
            _luaState = new LuaState();
            LuaBinder.Bind(_luaState);
            _luaState.AddSearchPath(Path.Combine(FileConfig.LocalPath, "Lua"));
            _luaState.AddSearchPath(Path.Combine(FileConfig.AppPath, "Lua"));
            _luaState.DoFile(MainScript);
        }

        public void StartMain(GameObject gameObject, YResource resource, float percent)
        {
            var function = _luaState.GetFunction(MainFunction);
            function.Call(gameObject, resource, percent);
            // The function reference is disposed after each call, so StartMain looks it up again
            // every time.
            function.Dispose();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            if (_luaState != null)
            {
                _luaState.Dispose();
                _luaState = null;
            }
        }
    }
}
