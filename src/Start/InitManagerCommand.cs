/*
 * Startup command that requests shaders.ab from local storage with the synchronous load type,
 * passes it to shader setup, initialises Lua and reports success.
 */
using Framework;

namespace Start
{
    public class InitManagerCommand : Command
    {
        protected override void StartCommand()
        {
            ResManager.instance.Load("shaders.ab", ResStorageType.Local, YShaderUtils.SetResource, ResLoadType.Synchronize);
            LuaManager.instance.Init();
            OnCompleted(Command.Status.Success);
        }
    }
}
