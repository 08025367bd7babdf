using Framework;

namespace Start
{
    public class InitManagerCommand : Command
    {
        protected override void StartCommand()
        {
            LuaManager.instance.Init();
            OnCompleted(Command.Status.Success);
        }
    }
}
