/*
 * Represents one loaded file keyed by url, caching instances in a static list so that repeated Get
 * calls for a url share one object. A loader fills it through SetAsset, SetBytes, SetText or
 * SetError, and each of these marks it done and fires completeEvent. Dependencies added with
 * AddDepend are retained; Dispose releases them, unloads an asset bundle and removes the entry
 * from the cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    public class YResource : Countable, IDisposable
    {
        /// <summary>
        /// Only Get adds entries, so a YResource made directly with new is not cached and Find will
        /// not return it.
        /// </summary>
        private static LinkedList<YResource> listResource = new LinkedList<YResource>();

        public static YResource Get(string url, ResStorageType storageType, ResLoadType loadType)
        {
            LinkedListNode<YResource> node;
            for (node = listResource.First; node != null; node = node.Next)
            {
                // A cached entry is returned as is, keeping its own storage and load types even if
                // this call passes different ones.
                if (node.Value.url == url)
                {
                    return node.Value;
                }
            }

            YResource resources = new YResource(url, storageType, loadType);
            listResource.AddLast(resources);

            return resources;
        }

        /// <summary>
        /// Same linear url search as Get, but returns null instead of creating a resource.
        /// </summary>
        public static YResource Find(string url)
        {
            for (LinkedListNode<YResource> node = listResource.First; node != null; node = node.Next)
            {
                if (node.Value.url == url)
                {
                    return node.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Disposes every cached resource, then starts an empty list. Each Dispose takes its
        /// resource out of the list. References held elsewhere still point at the disposed objects.
        /// </summary>
        public static void ClearAll()
        {
            for (LinkedListNode<YResource> node = listResource.First; node != null; node = listResource.First)
            {
                node.Value.Dispose();
            }

            listResource = new LinkedList<YResource>();
        }


        public string url { get; private set; }

        public ResType resType { get; private set; }

        public ResStorageType storageType { get; private set; }

        public ResLoadType loadType { get; private set; }

        public bool isDone { get; private set; }

        public string error { get; private set; }

        public EventActionT1<YResource> completeEvent = new EventActionT1<YResource>();

        public YResource(string url, ResStorageType storageType, ResLoadType loadType)
        {
            this.url = url;
            this.storageType = storageType;
            this.loadType = loadType;
            // resType is derived from the url alone.
            resType = ResTypeUtil.GetFileResType(url);
            isDone = false;

            _listDepend = new LinkedList<YResource>();
        }

        /// <summary>
        /// Releases each dependency once, matching the Retain in AddDepend. Unload(true) also
        /// destroys objects already loaded from the bundle. The resource leaves the cache, so a
        /// later Get for its url makes a new one.
        /// </summary>
        public void Dispose()
        {
            listResource.Remove(this);

            for (LinkedListNode<YResource> node = _listDepend.First; node != null; node = node.Next)
            {
                node.Value.Release();
            }

            // Dispose expects to run once: afterwards the dependency list is null, so AddDepend
            // cannot be called on this object.
            _listDepend = null;

            if (_asset != null)
            {
                if (_asset is AssetBundle bundle)
                {
                    bundle.Unload(true);
                }

                _asset = null;
            }
        }


        public void AddDepend(YResource resource)
        {
            // This Retain is paired with the Release in Dispose.
            resource.Retain();
            _listDepend.AddLast(resource);
        }


        private LinkedList<YResource> _listDepend;

        private UnityEngine.Object _asset;

        public void SetAsset(UnityEngine.Object asset)
        {
            _asset = asset;

            OnCompleted();
        }

        private byte[] _bytes;

        public void SetBytes(byte[] bytes)
        {
            _bytes = bytes;
            OnCompleted();
        }

        private string _text;

        public void SetText(string text)
        {
            _text = text;
            OnCompleted();
        }

        public void SetError(string error)
        {
            // Completion also fires on error, so subscribers see isDone true and must check error.
            this.error = error;
            OnCompleted();
        }
        
        public UnityEngine.Object GetAsset()
        {
            return _asset;
        }
        
        public byte[] GetBytes()
        {
            return _bytes;
        }
    
        public string GetText()
        {
            return _text;
        }

        /// <summary>
        /// Direct cast: a null asset gives null, while an asset of another type throws
        /// InvalidCastException.
        /// </summary>
        public T GetAsset<T>() where T : UnityEngine.Object
        {
            return (T)_asset;
        }

        public void ResetWhenError()
        {
            // Lets a failed resource be loaded again; any asset, bytes or text already stored stay
            // in place.
            isDone = false;
            error = null;
        }

        private void OnCompleted()
        {
            isDone = true;
            // The event receives this resource and is fired on every completion, including errors.
            completeEvent.InvokeAndCleanup(this);
        }
    }
}
