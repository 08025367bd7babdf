/*
 * A clickable progress marker. It toggles the "Select" and "UnSelect" child objects, and when its
 * ClickTrigger fires it raises EventClickCallback with its Index.
 */
using System;
using UnityEngine;

namespace Framework
{
    public class Tab : MonoBehaviour
    {
        private int _index;
        private GameObject _goSelect;
        private GameObject _goUnSelect;

        private ClickTrigger _clickTrigger;
        /// <summary>
        /// Starts false while the children keep their scene state. SetSelect(false) on a fresh tab
        /// therefore changes nothing until the tab has been selected once.
        /// </summary>
        private bool _isSelected;

        public int Index { get { return _index; } set { _index = value; } }
        public event Action<int> EventClickCallback;

        protected void Awake()
        {
            _goSelect = transform.Find("Select").gameObject;
            _goUnSelect = transform.Find("UnSelect").gameObject;
            _clickTrigger = ClickTrigger.Get(transform);
            _clickTrigger.AddClickListener(OnTabClick);
        }

        private void OnDestroy()
        {
            OnDispose();
            // Removes the same delegate that Awake registered, so the trigger stops calling into a
            // destroyed tab.
            _clickTrigger.RemoveClickListener(OnTabClick);
            _clickTrigger = null;
        }

        public void SetSelect(bool isSelected)
        {
            if (_isSelected != isSelected)
            {
                _isSelected = isSelected;
                _goSelect.SetActive(isSelected);
                _goUnSelect.SetActive(!isSelected);
            }
        }

        void OnTabClick(params object[] args)
        {
            EventClickCallback(Index);
        }

        protected void OnDispose()
        {

        }
    }
}
