/*
 * Finishes the command only once the start context's loading view has stopped showing progress,
 * either right away or by subscribing to its progress-completed event.
 */
using Framework;
using Start;
using UnityEngine;

namespace ResUpdate
{
    /// <summary>
    /// 关闭欢迎画面
    /// </summary>
    public class CloseSplashCommand : Command
    {
        protected override void StartCommand()
        {
            var loadingView = ((StartContext)_context).loadingView;
            Debug.Log(loadingView.IsProgressing());
            if (loadingView.IsProgressing())
            {
                // The handler unsubscribes itself before reporting success, so later raises of the
                // event no longer reach this command.
                loadingView.EventProgressCompleted += OnProgressCompleted;
            }
            else
            {
                OnProgressCompleted();
            }
        }

        private void OnProgressCompleted()
        {
            Debug.Log("OnProgressCompleted");
            ((StartContext)_context).loadingView.EventProgressCompleted -= OnProgressCompleted;
            OnCompleted(Status.Success);
        }
    }
}
