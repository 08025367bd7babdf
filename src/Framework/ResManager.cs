/*
 * Routes load requests from C# delegates or Lua functions to a shared resource object per URL and
 * to a loader for that resource. A resource that already finished without error answers the
 * callback at once and returns null; one that finished with an error is reset and loaded again.
 * Otherwise the callback joins the resource's completion event and the resource's loader is
 * started, unless it is already loading. Cancel removes one callback and stops the loader only
 * when no callbacks remain. Every loader this class starts or cancels ends in OnLoaderCompleted,
 * which unsubscribes and releases it.
 */
using UnityEngine;
using System;
using LuaInterface;
using MsgPack.Serialization;

namespace Framework
{
    public class ResManager : Singleton<ResManager>
    {
        public ResPathData resPathData { get; set; }

        public ResDependData resDependData { get; set; }

        public AddonPackData addonPackData { get; set; }

        public override void Dispose()
        {
            resPathData = null;
            resDependData = null;
            addonPackData = null;

            base.Dispose();
        }

        public ResLoader Load(
            string url,
            ResStorageType storageType,
            Action<YResource> completeCallback)
        {
            // Uses asynchronous loading when the caller gives no load type.
            return Load(url, storageType, completeCallback, ResLoadType.Asynchronize);
        }

        public ResLoader Load(
            string url,
            ResStorageType storageType,
            Action<YResource> completeCallback,
            ResLoadType loadType)
        {
            var resource = YResource.Get(url, storageType, loadType);
            if (resource.isDone)
            {
                // The callback runs synchronously here and no loader is involved, so callers must
                // accept a null return.
                if (string.IsNullOrEmpty(resource.error))
                {
                    completeCallback(resource);
                    return null;
                }

                // Clears the stored error so the load below runs again instead of repeating the
                // old failure.
                resource.ResetWhenError();
            }

            // Registered before the loader starts, so a completion raised while it starts still
            // reaches this callback.
            resource.completeEvent.AddListener(completeCallback);

            return LoadResource(resource);
        }

        public ResLoader Load(
            string url, 
            ResStorageType storageType,
            LuaFunction callback,
            LuaTable callObject)
        {
            return Load(url, storageType, callback, callObject, ResLoadType.Asynchronize);
        }

        public ResLoader Load(
            string url,
            ResStorageType storageType,
            LuaFunction callback,
            LuaTable callObject,
            ResLoadType loadType)
        {
            var resource = YResource.Get(url, storageType, loadType);
            if (resource.isDone)
            {
                if (string.IsNullOrEmpty(resource.error))
                {
                    // Binds the Lua function to its table so it is called with that object.
                    var listener = new LuaListener(callback, callObject);
                    listener.Invoke(resource);
                    return null;
                }

                resource.ResetWhenError();
            }

            resource.completeEvent.AddListener(callback, callObject);

            return LoadResource(resource);
        }

        public void Cancel(
            string url,
            Action<YResource> completeCallback)
        {
            var resource = YResource.Find(url);
            if (resource == null)
                return;

            // A finished resource has no load to stop, so the callback is left in place.
            if (resource.isDone)
                return;

            resource.completeEvent.RemoveListener(completeCallback);
            CancelLoadResource(resource);
        }

        public void Cancel(
            string url,
            LuaFunction callback,
            LuaTable callObject)
        {
            var resource = YResource.Find(url);
            if (resource == null)
                return;

            if (resource.isDone)
                return;

            resource.completeEvent.RemoveListener(callback, callObject);
            CancelLoadResource(resource);
        }

        ResLoader LoadResource(YResource resource)
        {
            // Several requests for one resource share this loader: one that is already loading is
            // returned without restarting it or adding a second handler.
            var loader = ResLoader.Get(resource);
            if (loader.isLoading) return loader;

            loader.completeEvent.AddListener(OnLoaderCompleted);
            loader.Start();

            return loader;
        }

        void CancelLoadResource(YResource resource)
        {
            // Other requesters still wait on this resource, so its loader keeps running.
            if (resource.completeEvent.HasListener())
                return;

            var loader = ResLoader.Find(resource);
            if (loader == null)
                return;

            loader.Cancel();
            // Called directly so a cancelled loader is unsubscribed and released in the same way
            // as one that finished.
            OnLoaderCompleted(loader);
        }

        void OnLoaderCompleted(ResLoader loader)
        {
            // Removes the handler added in LoadResource before the loader goes to
            // ResLoader.Release.
            loader.completeEvent.RemoveListener(OnLoaderCompleted);
            ResLoader.Release(loader);
        }
    }
}
