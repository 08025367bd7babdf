/*
 * Holds the start sequence until the splash armature finishes an animation loop, with a
 * frame-based timeout as a fallback. Before waiting, it sets the loading bar to step 2 of 3.
 */
using Framework;
using Start;

namespace ResUpdate
{
    /// <summary>
    /// 等待欢迎动画播放结束
    /// </summary>
    public class WaitForSplashAnimEndCommand : Command
    {
        private int delayFrame = 60; //每秒约60帧的播放（包括Update中的处理）

        protected override void StartCommand()
        {
            if (Core.Config.IsInAudit)
            {
                OnCompleted(Status.Success);
                return;
            }

            var loadingView = ((StartContext)_context).loadingView;

            loadingView.SetProgress(2, 3);

            // With no armature or animation, or with an animation already completed, the command
            // ends at once.
            if (loadingView.armatureComponent == null || loadingView.armatureComponent.animation == null)
            {
                OnAnimEnd(null, null);
                return;
            }

            if (loadingView.armatureComponent.animation.isCompleted)
            {
                OnAnimEnd(null, null);
                return;
            }

            loadingView.armatureComponent.AddEventListener("loopComplete", OnAnimEnd);
            // Whichever of the loop event and the 60-frame timeout comes first calls OnAnimEnd,
            // which removes both listeners before reporting success.
            Scheduler.instance.AddFrameListener(delayFrame, OnTimeOut, 1);
        }

        private void OnTimeOut(float deltaTime)
        {
            OnAnimEnd(null, null);
        }

        private void OnAnimEnd(string animation, DragonBones.EventObject eventObject)
        {
            ((StartContext)_context).loadingView.armatureComponent?.RemoveEventListener("loopComplete", OnAnimEnd);
            Scheduler.instance.RemoveFrameListener(OnTimeOut);
            OnCompleted(Status.Success);
        }
    }
}
