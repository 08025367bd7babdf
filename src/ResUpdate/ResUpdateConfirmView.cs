/*
 * Shows a one-button confirmation dialog. Show stores the texts and callback and starts loading
 * the dialog prefab. The load callback instantiates the prefab on the warning UI layer and fills
 * in its labels, and pressing the button runs the callback and then closes. Close either tears
 * down the instance and releases the retained resource or, if the prefab has not arrived yet,
 * cancels the pending load.
 */
using System;
using Framework;
using UnityEngine;
using UnityEngine.UI;

namespace ResUpdate
{
    public class ResUpdateConfirmView
    {
        private static readonly string Url = "Assets/GalmeVia/Res/UI/Modules/CommonView/System/ConfirmView.prefab";
        private string _content;
        private string _confirmName;
        private string _title;
        private Action _onConfirm;
        private GameObject _gameObject;
        private Transform _transform;
        private UILayer _layer;
        private Text _txtContent;
        private Text _txtConfirm;
        private Text _txtTitle;
        private YResource _resource;

        public void Show(string title, string content, string confirmName, Action onConfirm)
        {
            Debug.Log("更新到1.7.0");
            // A null title becomes empty, while a null or empty confirm label leaves the prefab's
            // own button text in place.
            _title = title == null ? string.Empty : title;
            _content = content;
            _confirmName = confirmName;
            _onConfirm = onConfirm;

            ResManager.instance.Load(Url, ResStorageType.Local, OnLoadCompleted);
        }

        public void Close()
        {
            // _gameObject is set only once loading has finished, so it tells whether there is an
            // instance to destroy or a load to cancel.
            if (_gameObject != null)
            {
                _resource.Release();
                _resource = null;
                _layer.RemoveChild(_transform);
                UnityEngine.Object.Destroy(_gameObject);
            }
            else
            {
                ResManager.instance.Cancel(Url, OnLoadCompleted);
            }
        }

        private void OnLoadCompleted(YResource resource)
        {
            _resource = resource;
            // Retaining keeps the prefab resource alive for as long as the instance exists; Close
            // releases it.
            _resource.Retain();

            _gameObject = UnityEngine.Object.Instantiate(resource.GetAsset<GameObject>());
            _transform = _gameObject.transform;
            _layer = MonoSingleton<UILayerManager>.instance.GetLayer(UILayerName.Warn);
            _layer.AddChild(_transform, false);
            _txtContent = _transform.Find("Dialog/Text").GetComponent<Text>();
            _txtConfirm = _transform.Find("Dialog/Button/Text").GetComponent<Text>();
            _txtTitle = _transform.Find("Dialog/Txt_Title").GetComponent<Text>();

            _txtContent.text = _content;
            _txtTitle.text = _title;
            if (!string.IsNullOrEmpty(_confirmName))
            {
                _txtConfirm.text = _confirmName;
            }
            
            ClickTrigger.Get(_transform.Find("Dialog/Button")).AddClickListener(OnConfirmClick);
        }

        private void OnConfirmClick(params object[] args)
        {
            _onConfirm?.Invoke();
            Close();
        }
    }
}
