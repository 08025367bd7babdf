/*
 * Loads the opening prefab and keeps its resource in the start context. Outside audit mode it
 * builds the splash loading view from the prefab, destroys the earlier splash object, and finishes
 * after a scheduled delay that reveals the progress bar. In audit mode the command finishes at
 * once without creating the view.
 */
using Framework;
using Start;
using UnityEngine;

namespace ResUpdate
{
    public class ShowSplashCommand : Command
    {
        private StartContext _startContext;

        protected override void StartCommand()
        {
            _startContext = (StartContext)_context;
            ResManager.instance.Load("Assets/GalmeVia/Res/Open/Open.prefab", ResStorageType.Local, OnOpenLoaded);
        }

        private void OnOpenLoaded(YResource resource)
        {
            // The resource is retained and stored on the context even in audit mode, so it
            // outlives this command.
            resource.Retain();
            _startContext.loadingResource = resource;
            if (!Core.Config.IsInAudit)
            {
                MonoSingleton<AudioManager>.instance.PlaySound("Assets/GalmeVia/Res/Audio/Common/m-count-0001.mp3");
                var layer = MonoSingleton<UILayerManager>.instance.GetLayer(UILayerName.View);
                GameObject gameObject = Object.Instantiate(resource.GetAsset<GameObject>());
                _startContext.loadingInstance = gameObject;
                layer.AddChild(gameObject.transform, false);
                var loadingView = new SplashLoadingView(gameObject);
                loadingView.SetVersion(Core.Config.AppVersion, Core.Config.ResVersion);
                loadingView.EnableProgress(false);
                _startContext.loadingView = loadingView;

                Object.Destroy(_startContext.splash);

                // On this path success is reported only from DelayLoadProgress, which the
                // scheduler calls after frames pass. That callback also turns the bar on at 3 of
                // 3.
                Scheduler.instance.AddFrameListener(120, DelayLoadProgress, 1);
                return;
            }
            else
            {
                OnCompleted(Status.Success);
            }
        }

        private void DelayLoadProgress(float deltaTime)
        {
            var loadingView = _startContext.loadingView;
            loadingView.EnableProgress(true);
            loadingView.SetContent("初始化底层模块中...");
            loadingView.SetProgress(3, 3);
            OnCompleted(Status.Success);
        }
    }
}
