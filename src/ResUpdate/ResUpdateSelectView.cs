/*
 * Shows a two-button dialog with confirm and cancel. It follows the same load, fill and close flow
 * as the one-button confirm dialog, but uses a different prefab. Show records the title, text,
 * button labels and both callbacks, then starts the prefab load. The load callback instantiates
 * the prefab on the warning layer, sets the labels and wires both buttons, and either button runs
 * its own callback before closing the dialog.
 */
using System;
using Framework;
using UnityEngine;
using UnityEngine.UI;

namespace ResUpdate
{
    public class ResUpdateSelectView
    {
        private static readonly string Url = "Assets/GalmeVia/Res/View/System/SelectView.prefab";
        private string _content;
        private string _confirmName;
        private string _cancelName;
        private string _title;
        private Action _onConfirm;
        private Action _onCancel;
        private GameObject _gameObject;
        private Transform _transform;
        private UILayer _layer;
        private Text _txtContent;
        private Text _txtConfirm;
        private Text _txtCancel;
        private Text _txtTitle;
        private YResource _resource;

        public void Show(string title, string content, string confirmName, string cancelName, Action onConfirm,
            Action onCancel)
        {
            // Only the title is normalised: null becomes empty, while a null or empty button label
            // keeps whatever text the prefab already has.
            _title = title == null ? string.Empty : title;
            _content = content;
            _confirmName = confirmName;
            _cancelName = cancelName;
            _onConfirm = onConfirm;
            _onCancel = onCancel;

            ResManager.instance.Load(Url, ResStorageType.Local, OnLoadCompleted);
        }

        public void Close()
        {
            // Before the prefab arrives there is no instance, so Close cancels the pending load
            // instead of releasing anything.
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
            // The resource is retained here and released in Close, which ties its lifetime to the
            // dialog instance.
            _resource.Retain();

            _gameObject = UnityEngine.Object.Instantiate(resource.GetAsset<GameObject>());
            _transform = _gameObject.transform;
            _layer = MonoSingleton<UILayerManager>.instance.GetLayer(UILayerName.Warn);
            _layer.AddChild(_transform, false);
            // The prefab must contain these child paths for the labels and buttons to be found.
            _txtContent = _transform.Find("Dialog/Text").GetComponent<Text>();
            _txtConfirm = _transform.Find("Dialog/Btn_Confirm/Text").GetComponent<Text>();
            _txtCancel = _transform.Find("Dialog/Btn_Cancel/Text").GetComponent<Text>();
            _txtTitle = _transform.Find("Dialog/Txt_Title").GetComponent<Text>();

            _txtContent.text = _content;
            _txtTitle.text = _title;
            if (!string.IsNullOrEmpty(_confirmName))
            {
                _txtConfirm.text = _confirmName;
            }

            if (!string.IsNullOrEmpty(_cancelName))
            {
                _txtCancel.text = _cancelName;
            }
            
            ClickTrigger.Get(_transform.Find("Dialog/Btn_Confirm")).AddClickListener(OnConfirmClick);
            ClickTrigger.Get(_transform.Find("Dialog/Btn_Cancel")).AddClickListener(OnCancelClick);
        }

        /// <summary>
        /// The caller's callback runs before Close, while the dialog instance still exists.
        /// </summary>
        private void OnConfirmClick(params object[] args)
        {
            _onConfirm?.Invoke();
            Close();
        }

        private void OnCancelClick(params object[] args)
        {
            _onCancel?.Invoke();
            Close();
        }
    }
}
