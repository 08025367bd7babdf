/*
 * Keeps one loader per YResource in a static list until Release, and performs that resource's
 * load. Start chooses the path by storage and type. The finishing paths go through Complete, which
 * ends loading, sets text, bytes, asset or error on the resource, and fires completeEvent. Cancel
 * clears isLoading and aborts a pending web request, so later bundle callbacks are ignored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace Framework
{
    /// <summary>
    /// Loads one YResource. Remote: the url is read with UnityWebRequest and gives text for text
    /// types, bytes otherwise. Local: a url naming a bundle (.ab) loads that bundle from the
    /// installed copies, else from the app; any other url is an asset path whose bundle comes from
    /// ResManager.resPathData, loaded after its dependencies and retained with them, then the asset
    /// is taken from it.
    /// </summary>
    public class ResLoader
    {
        /// <summary>
        /// Get returns the listed loader for a resource, so repeated requests share one load until
        /// Release removes it.
        /// </summary>
        private static List<ResLoader> _listLoader = new List<ResLoader>();

        public static ResLoader Get(YResource resource)
        {
            var loader = Find(resource);
            if (loader == null)
            {
                loader = new ResLoader(resource);
                _listLoader.Add(loader);
            }

            return loader;
        }

        public static ResLoader Find(YResource resource)
        {
            for (int i = 0; i < _listLoader.Count; i++)
            {
                if (_listLoader[i]._resource == resource)
                {
                    return _listLoader[i];
                }
            }

            return null;
        }

        public static void Release(ResLoader loader)
        {
            _listLoader.Remove(loader);
        }

        private YResource _resource;
        private UnityWebRequest _request;
        private UnityWebRequestAsyncOperation _operation;
        private string _bundleName;
        private AssetBundle _bundle;
        private int _pendingBundleCount;
        private int _current;
        private int _total;

        public bool isLoading { get; private set; }

        public EventActionT1<ResLoader> completeEvent = new EventActionT1<ResLoader>();

        public ResLoader(YResource resource)
        {
            _resource = resource;
        }

        public void Start()
        {
            // _total starts at 1 so GetProgress reports 0 of 1 until the load ends or a download
            // size is known.
            isLoading = true;
            _current = 0;
            _total = 1;
            if (_resource.storageType == ResStorageType.Remote)
            {
                _request = UnityWebRequest.Get(_resource.url);
                _operation = _request.SendWebRequest();
                _operation.completed += OnRequestCompleted;
            }
            else if (_resource.resType == ResType.AssetBundle)
            {
                LoadBundle();
            }
            else
            {
                LoadBundlesOfAsset();
            }
        }

        public void Cancel()
        {
            isLoading = false;
            if (_request != null)
            {
                _operation.completed -= OnRequestCompleted;
                _request.Abort();
                _request.Dispose();
                _request = null;
            }
        }

        /// <summary>
        /// Bytes for a remote load once its size is known, otherwise 0 or 1 of 1.
        /// </summary>
        public void GetProgress(out int current, out int total)
        {
            if (_request != null)
            {
                _current = (int)_request.downloadedBytes;
                var progress = _operation.progress;
                // The total is estimated from the bytes and the fraction done; e.g. 300000 bytes
                // at progress 0.25 gives 1200000. At progress 0 the old total is kept to avoid
                // dividing by zero.
                if (progress > 0)
                {
                    _total = (int)Math.Round(_current / progress);
                }
            }

            current = _current;
            total = _total;
        }

        private void OnRequestCompleted(AsyncOperation operation)
        {
            // _request is cleared first, so GetProgress falls back to the stored values and Cancel
            // has nothing left to abort.
            var request = _request;
            _request = null;
            if (request.result != UnityWebRequest.Result.Success)
            {
                var error = request.error;
                request.Dispose();
                Complete(() => _resource.SetError(error));
                return;
            }

            var bytes = request.downloadHandler.data;
            // Text is read only for Text resources; the bytes are always taken because their
            // length becomes the total.
            var text = _resource.resType == ResType.Text ? request.downloadHandler.text : null;
            request.Dispose();
            // At least 1, so an empty body reports 1 of 1 rather than 0 of 0.
            _total = Math.Max(bytes.Length, 1);
            if (text != null)
            {
                Complete(() => _resource.SetText(text));
            }
            else
            {
                Complete(() => _resource.SetBytes(bytes));
            }
        }

        private void LoadBundle()
        {
            var path = GetBundlePath(_resource.url);
            // AssetBundle.LoadFromFile is synchronous, so this path completes before Start
            // returns.
            var bundle = AssetBundle.LoadFromFile(path);
            if (bundle == null)
            {
                Complete(() => _resource.SetError("can not load bundle, " + path));
            }
            else
            {
                Complete(() => _resource.SetAsset(bundle));
            }
        }

        private void LoadBundlesOfAsset()
        {
            _bundleName = ResManager.instance.resPathData.GetBundleName(_resource.url);
            if (string.IsNullOrEmpty(_bundleName))
            {
                Complete(() => _resource.SetError("can not find bundle name, " + _resource.url));
                return;
            }

            var depends = ResManager.instance.resDependData.GetDepends(_bundleName);
            // One per dependency plus the asset's own bundle; e.g. two dependencies give 3, and
            // the asset is read only when the third OnBundleLoaded call brings the count to 0.
            _pendingBundleCount = depends.Length + 1;
            // If a Load call ends this load before returning, no further bundles are requested.
            for (int i = 0; i < depends.Length && isLoading; i++)
            {
                ResManager.instance.Load(depends[i], ResStorageType.Local, OnBundleLoaded);
            }

            if (isLoading)
            {
                ResManager.instance.Load(_bundleName, ResStorageType.Local, OnBundleLoaded);
            }
        }

        private void OnBundleLoaded(YResource bundleResource)
        {
            // Callbacks after cancellation or an earlier failure are dropped, so the resource is
            // not completed a second time.
            if (!isLoading)
                return;

            if (!string.IsNullOrEmpty(bundleResource.error))
            {
                Complete(() => _resource.SetError(bundleResource.error));
                return;
            }

            // The bundle is recorded before counting, so bundles that arrived before a later
            // failure stay attached to the resource.
            _resource.AddDepend(bundleResource);
            if (bundleResource.url == _bundleName)
            {
                _bundle = bundleResource.GetAsset<AssetBundle>();
            }

            _pendingBundleCount--;
            if (_pendingBundleCount > 0)
                return;

            var asset = _bundle.LoadAsset(_resource.url);
            if (asset == null)
            {
                Complete(() => _resource.SetError("can not load asset, " + _resource.url));
            }
            else
            {
                Complete(() => _resource.SetAsset(asset));
            }
        }

        private void Complete(Action setResult)
        {
            // Loading ends before the result is set and listeners run, so they find the loader no
            // longer loading and its progress full.
            isLoading = false;
            _current = _total;
            setResult();
            completeEvent.InvokeAndCleanup(this);
        }

        private static string GetBundlePath(string bundleName)
        {
            // Looks in the installed Res of this version first, then the shared Res tree, then the
            // app's Res. The app path is returned even if missing, so LoadFromFile reports the
            // failure.
            var path = Path.Combine(FileConfig.LocalPath, "Res", bundleName);
            if (File.Exists(path) || Directory.Exists(path))
                return path;

            path = Path.Combine(FileConfig.LocalShareResPath, bundleName);
            if (File.Exists(path) || Directory.Exists(path))
                return path;

            return Path.Combine(FileConfig.AppPath, "Res", bundleName);
        }
    }
}
