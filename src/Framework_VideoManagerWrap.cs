/*
 * Exposes the VideoManager singleton to Lua scripts through ToLua. Register declares the class
 * with its MonoSingleton base and binds each Lua-visible name to a static callback in this class.
 * Each callback reads its arguments off the Lua stack by index. The manager sits at index 1
 * because scripts call these as methods with colon syntax. The callback converts the arguments,
 * forwards them to the matching VideoManager method, and returns how many values it pushed back.
 * The Play and StopVideo callbacks choose an overload from the stack size alone, and any C#
 * exception is turned into a Lua error in the catch block.
 */
using System;
using LuaInterface;
using UnityEngine;
using Framework;

public class Framework_VideoManagerWrap
{
    public static void Register(LuaState L)
    {
        // Passing the base type links this class to the MonoSingleton<VideoManager> binding, so
        // members registered there can be looked up from Lua on the same object. Every RegFunction
        // call that belongs to VideoManager has to sit between this call and EndClass.
        L.BeginClass(typeof(VideoManager), typeof(MonoSingleton<VideoManager>), null);
        // Each string is the name Lua code will use, and it is bound to the static method with the
        // same name below. Renaming either side alone breaks the script call without a compile
        // error.
        L.RegFunction("Awake", new LuaCSFunction(Awake));
        L.RegFunction("Clear", new LuaCSFunction(Clear));
        L.RegFunction("SetIsPause", new LuaCSFunction(SetIsPause));
        L.RegFunction("SetVolume", new LuaCSFunction(SetVolume));
        L.RegFunction("SetMute", new LuaCSFunction(SetMute));
        L.RegFunction("PlayFullScreenVideoFile", new LuaCSFunction(PlayFullScreenVideoFile));
        L.RegFunction("PlaySceneVideoFile", new LuaCSFunction(PlaySceneVideoFile));
        L.RegFunction("PlayTextureVideoFile", new LuaCSFunction(PlayTextureVideoFile));
        L.RegFunction("PlayMaterialVideoFile", new LuaCSFunction(PlayMaterialVideoFile));
        L.RegFunction("PlayFullScreenVideoUrl", new LuaCSFunction(PlayFullScreenVideoUrl));
        L.RegFunction("PlaySceneVideoUrl", new LuaCSFunction(PlaySceneVideoUrl));
        L.RegFunction("PlayTextureVideoUrl", new LuaCSFunction(PlayTextureVideoUrl));
        L.RegFunction("StopVideo", new LuaCSFunction(StopVideo));
        // __eq is the Lua metamethod behind ==, so comparing two wrapped objects in Lua runs
        // op_Equality instead of comparing raw userdata.
        L.RegFunction("__eq", new LuaCSFunction(op_Equality));
        // tostring on a manager in Lua uses ToLua's shared helper, so no wrapper for it is needed
        // in this class.
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        // Closes the block opened by BeginClass. A RegFunction placed after this line would not be
        // attached to VideoManager.
        L.EndClass();
    }

    // ----------> 生命周期 <----------

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int Awake(IntPtr L)
    {
        try
        {
            // Exactly one argument is accepted, the manager itself, so manager:Awake(x) fails with
            // a Lua error before Awake runs. Returning 0 tells Lua that the call produces no
            // results.
            ToLua.CheckArgsCount(L, 1);
            VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
            manager.Awake();
            return 0;
        }
        catch (Exception e)
        {
            // toluaL_exception reports the caught C# exception as a Lua error on this state. The
            // failure reaches the calling script as an ordinary error instead of a C# exception
            // crossing the native Lua boundary.
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    // ----------> 清除函数 <----------

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int Clear(IntPtr L)
    {
        try
        {
            // This has the same shape as Awake: only the manager is accepted, it is forwarded with
            // no arguments, and nothing is returned.
            ToLua.CheckArgsCount(L, 1);
            VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
            manager.Clear();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    // ----------> 其他函数 <----------

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int SetIsPause(IntPtr L)
    {
        try
        {
            // Two slots are required: the manager and the pause flag. A call such as
            // manager:SetIsPause() with the flag left out is rejected here.
            ToLua.CheckArgsCount(L, 2);
            VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
            // Slot 2 is read with a boolean check, so a script has to pass true or false and not a
            // number such as 1.
            bool bPause = LuaDLL.luaL_checkboolean(L, 2);
            manager.SetIsPause(bPause);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// This attribute lets AOT builds such as IL2CPP hand the static method to native Lua as a
    /// function pointer. Every callback in this class carries it.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int SetVolume(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
            // luaL_checknumber yields a double, and the cast narrows it to float, so 0.5 passes
            // through exactly. Nothing here limits the range, so any bound is up to
            // VideoManager.SetVolume.
            float value = (float)LuaDLL.luaL_checknumber(L, 2);
            manager.SetVolume(value);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int SetMute(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
            // This reads a boolean flag in the same way as SetIsPause, and nothing is pushed back
            // to Lua.
            bool value = LuaDLL.luaL_checkboolean(L, 2);
            manager.SetMute(value);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int PlayFullScreenVideoFile(IntPtr L)
    {
        try
        {
            // The stack count includes the manager at index 1, and this count alone selects which
            // C# overload runs.
            int count = LuaDLL.lua_gettop(L);

            // Example: manager:PlayFullScreenVideoFile("intro.mp4") gives a count of 2. This is
            // the only form whose bool result is pushed back, so the script receives true or false
            // and the method returns 1.
            if (count == 2)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string file = ToLua.CheckString(L, 2);
                bool result = manager.PlayFullScreenVideoFile(file);
                LuaDLL.lua_pushboolean(L, result);
                return 1;
            }
            else if (count == 3)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string file = ToLua.CheckString(L, 2);
                // With a count of 3, slot 3 is converted to a C# Action through ToLua's delegate
                // check. Nothing is pushed back, so the script receives no value from this form.
                Action finishAction = (Action)ToLua.CheckDelegate<Action>(L, 3);
                manager.PlayFullScreenVideoFile(file, finishAction);
                return 0;
            }
            else if (count == 4)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string file = ToLua.CheckString(L, 2);
                // With a count of 4, slot 3 is kept as a raw LuaFunction and slot 4 as a LuaTable,
                // and both go to VideoManager as separate values. A plain Action is not accepted
                // in slot 3 in this form.
                LuaFunction luaFinishAction = ToLua.CheckLuaFunction(L, 3);
                LuaTable luaSelf = ToLua.CheckLuaTable(L, 4);
                manager.PlayFullScreenVideoFile(file, luaFinishAction, luaSelf);
                return 0;
            }

            // Any other count falls through to this line. Examples are a call with no file (count
            // 1) or one extra argument (count 5). luaL_throw raises a Lua error that names the
            // method.
            return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.VideoManager.PlayFullScreenVideoFile");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int PlaySceneVideoFile(IntPtr L)
    {
        try
        {
            // The dispatch matches PlayFullScreenVideoFile. A count of 2 returns a bool, 3 takes
            // an Action, 4 takes a function plus a table, and anything else is rejected.
            int count = LuaDLL.lua_gettop(L);

            if (count == 2)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string file = ToLua.CheckString(L, 2);
                bool result = manager.PlaySceneVideoFile(file);
                LuaDLL.lua_pushboolean(L, result);
                return 1;
            }
            else if (count == 3)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string file = ToLua.CheckString(L, 2);
                Action finishAction = (Action)ToLua.CheckDelegate<Action>(L, 3);
                manager.PlaySceneVideoFile(file, finishAction);
                return 0;
            }
            else if (count == 4)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string file = ToLua.CheckString(L, 2);
                LuaFunction luaFinishAction = ToLua.CheckLuaFunction(L, 3);
                LuaTable luaSelf = ToLua.CheckLuaTable(L, 4);
                manager.PlaySceneVideoFile(file, luaFinishAction, luaSelf);
                return 0;
            }

            return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.VideoManager.PlaySceneVideoFile");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int PlayTextureVideoFile(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            // Every count is one higher here because the target RenderTexture takes slot 3.
            // Example: manager:PlayTextureVideoFile("a.mp4", rt) gives a count of 3 and pushes
            // back a bool.
            if (count == 3)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string file = ToLua.CheckString(L, 2);
                // Slot 3 has to hold a RenderTexture. Any other value in that slot raises a Lua
                // error before playback starts.
                RenderTexture outTexture = (RenderTexture)ToLua.CheckObject<RenderTexture>(L, 3);
                bool result = manager.PlayTextureVideoFile(file, outTexture);
                LuaDLL.lua_pushboolean(L, result);
                return 1;
            }
            else if (count == 4)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string file = ToLua.CheckString(L, 2);
                RenderTexture outTexture = (RenderTexture)ToLua.CheckObject<RenderTexture>(L, 3);
                Action finishAction = (Action)ToLua.CheckDelegate<Action>(L, 4);
                manager.PlayTextureVideoFile(file, outTexture, finishAction);
                return 0;
            }
            else if (count == 5)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string file = ToLua.CheckString(L, 2);
                RenderTexture outTexture = (RenderTexture)ToLua.CheckObject<RenderTexture>(L, 3);
                // In the five-argument form the callback moves to slot 4 and the table to slot 5,
                // one place later than in the full-screen and scene variants.
                LuaFunction luaFinishAction = ToLua.CheckLuaFunction(L, 4);
                LuaTable luaSelf = ToLua.CheckLuaTable(L, 5);
                manager.PlayTextureVideoFile(file, outTexture, luaFinishAction, luaSelf);
                return 0;
            }

            return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.VideoManager.PlayTextureVideoFile");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int PlayMaterialVideoFile(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            // The layout matches PlayTextureVideoFile, with a Material in slot 3 instead of a
            // RenderTexture.
            if (count == 3)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string file = ToLua.CheckString(L, 2);
                // Slot 3 has to hold a Material. Passing a RenderTexture here raises a Lua error
                // even though the texture variant accepts one.
                Material outMesh = (Material)ToLua.CheckObject<Material>(L, 3);
                bool result = manager.PlayMaterialVideoFile(file, outMesh);
                LuaDLL.lua_pushboolean(L, result);
                return 1;
            }
            else if (count == 4)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string file = ToLua.CheckString(L, 2);
                Material outMesh = (Material)ToLua.CheckObject<Material>(L, 3);
                Action finishAction = (Action)ToLua.CheckDelegate<Action>(L, 4);
                manager.PlayMaterialVideoFile(file, outMesh, finishAction);
                return 0;
            }
            else if (count == 5)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string file = ToLua.CheckString(L, 2);
                Material outMesh = (Material)ToLua.CheckObject<Material>(L, 3);
                LuaFunction luaFinishAction = ToLua.CheckLuaFunction(L, 4);
                LuaTable luaSelf = ToLua.CheckLuaTable(L, 5);
                manager.PlayMaterialVideoFile(file, outMesh, luaFinishAction, luaSelf);
                return 0;
            }

            return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.VideoManager.PlayMaterialVideoFile");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int PlayFullScreenVideoUrl(IntPtr L)
    {
        try
        {
            // The counts match the file-based full-screen variant. Slot 2 is forwarded as a URL
            // string, and only the two-argument form returns a bool.
            int count = LuaDLL.lua_gettop(L);

            if (count == 2)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string url = ToLua.CheckString(L, 2);
                bool result = manager.PlayFullScreenVideoUrl(url);
                LuaDLL.lua_pushboolean(L, result);
                return 1;
            }
            else if (count == 3)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string url = ToLua.CheckString(L, 2);
                Action finishAction = (Action)ToLua.CheckDelegate<Action>(L, 3);
                manager.PlayFullScreenVideoUrl(url, finishAction);
                return 0;
            }
            else if (count == 4)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string url = ToLua.CheckString(L, 2);
                LuaFunction luaFinishAction = ToLua.CheckLuaFunction(L, 3);
                LuaTable luaSelf = ToLua.CheckLuaTable(L, 4);
                manager.PlayFullScreenVideoUrl(url, luaFinishAction, luaSelf);
                return 0;
            }

            return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.VideoManager.PlayFullScreenVideoUrl");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int PlaySceneVideoUrl(IntPtr L)
    {
        try
        {
            // The dispatch is the same as PlayFullScreenVideoUrl. A count of 2 pushes a bool, 3
            // takes an Action, and 4 takes a function and a table.
            int count = LuaDLL.lua_gettop(L);

            if (count == 2)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string url = ToLua.CheckString(L, 2);
                bool result = manager.PlaySceneVideoUrl(url);
                LuaDLL.lua_pushboolean(L, result);
                return 1;
            }
            else if (count == 3)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string url = ToLua.CheckString(L, 2);
                Action finishAction = (Action)ToLua.CheckDelegate<Action>(L, 3);
                manager.PlaySceneVideoUrl(url, finishAction);
                return 0;
            }
            else if (count == 4)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string url = ToLua.CheckString(L, 2);
                LuaFunction luaFinishAction = ToLua.CheckLuaFunction(L, 3);
                LuaTable luaSelf = ToLua.CheckLuaTable(L, 4);
                manager.PlaySceneVideoUrl(url, luaFinishAction, luaSelf);
                return 0;
            }

            return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.VideoManager.PlaySceneVideoUrl");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int PlayTextureVideoUrl(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            // The RenderTexture again takes slot 3, so the valid counts are 3, 4 and 5. Example:
            // manager:PlayTextureVideoUrl(url, rt, fn, self) gives a count of 5.
            if (count == 3)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string url = ToLua.CheckString(L, 2);
                RenderTexture outTexture = (RenderTexture)ToLua.CheckObject<RenderTexture>(L, 3);
                bool result = manager.PlayTextureVideoUrl(url, outTexture);
                LuaDLL.lua_pushboolean(L, result);
                return 1;
            }
            else if (count == 4)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string url = ToLua.CheckString(L, 2);
                RenderTexture outTexture = (RenderTexture)ToLua.CheckObject<RenderTexture>(L, 3);
                Action finishAction = (Action)ToLua.CheckDelegate<Action>(L, 4);
                manager.PlayTextureVideoUrl(url, outTexture, finishAction);
                return 0;
            }
            else if (count == 5)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string url = ToLua.CheckString(L, 2);
                RenderTexture outTexture = (RenderTexture)ToLua.CheckObject<RenderTexture>(L, 3);
                LuaFunction luaFinishAction = ToLua.CheckLuaFunction(L, 4);
                LuaTable luaSelf = ToLua.CheckLuaTable(L, 5);
                manager.PlayTextureVideoUrl(url, outTexture, luaFinishAction, luaSelf);
                return 0;
            }

            return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.VideoManager.PlayTextureVideoUrl");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int StopVideo(IntPtr L)
    {
        try
        {
            // Unlike the Play callbacks, the two-argument form pushes nothing and returns 0, so no
            // StopVideo form gives Lua a value.
            int count = LuaDLL.lua_gettop(L);

            if (count == 2)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                // The string in slot 2 is forwarded unchanged. It is checked only for being a
                // string, not for naming a video that is currently playing.
                string path = ToLua.CheckString(L, 2);
                manager.StopVideo(path);
                return 0;
            }
            else if (count == 3)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string path = ToLua.CheckString(L, 2);
                // With a count of 3 the optional callback is an Action. With a count of 4 a
                // function and a table are taken instead, in the same pattern as the Play
                // callbacks.
                Action finishAction = (Action)ToLua.CheckDelegate<Action>(L, 3);
                manager.StopVideo(path, finishAction);
                return 0;
            }
            else if (count == 4)
            {
                VideoManager manager = (VideoManager)ToLua.CheckObject<VideoManager>(L, 1);
                string path = ToLua.CheckString(L, 2);
                LuaFunction luaFinishAction = ToLua.CheckLuaFunction(L, 3);
                LuaTable luaSelf = ToLua.CheckLuaTable(L, 4);
                manager.StopVideo(path, luaFinishAction, luaSelf);
                return 0;
            }

            return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.VideoManager.StopVideo");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    private static int op_Equality(IntPtr L)
    {
        try
        {
            // The check requires exactly two operands, matching the two values Lua passes to an
            // __eq metamethod.
            ToLua.CheckArgsCount(L, 2);
            // ToObject does no type check, unlike CheckObject. A value that is not a
            // UnityEngine.Object makes the cast throw, and the catch block below turns that into a
            // Lua error.
            UnityEngine.Object left = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object right = (UnityEngine.Object)ToLua.ToObject(L, 2);
            // Unity overloads == for UnityEngine.Object, so an object that has been destroyed
            // compares equal to null instead of by plain reference identity.
            bool equal = left == right;
            // The bool is pushed as the single result, and returning 1 tells Lua that one value is
            // on the stack.
            LuaDLL.lua_pushboolean(L, equal);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}
