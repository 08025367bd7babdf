/*
 * Base class for a page with two independent flags, showing and focusing. Each flag is changed
 * through a guarded public method that calls its virtual hook only when the flag actually flips.
 * Subclasses override the hooks; OnInit runs from Awake and OnDispose from OnDestroy.
 */
using UnityEngine;

namespace Framework
{
    public class PageUnit : MonoBehaviour
    {
        private bool _isShowing;
        private bool _isFocusing;

        public bool IsShowing { get { return _isShowing; } }
        public bool IsFocusing { get { return _isFocusing; } }

        protected void Awake()
        {
            // Starts shown and unfocused. The first Hide therefore calls OnHide, but the first
            // Show does nothing until a Hide has happened.
            _isShowing = true;
            _isFocusing = false;
            OnInit();
        }

        protected void OnDestroy()
        {
            OnDispose();
        }

        public void Focus()
        {
            if (!_isFocusing)
            {
                _isFocusing = true;
                OnFocus();
            }
        }

        public void UnFocus()
        {
            if (_isFocusing)
            {
                _isFocusing = false;
                OnUnFocus();
            }
        }

        public void Show()
        {
            if (!_isShowing)
            {
                _isShowing = true;
                OnShow();
            }
        }

        public void Hide()
        {
            if (_isShowing)
            {
                _isShowing = false;
                OnHide();
            }
        }

        protected virtual void OnFocus() { }
        protected virtual void OnUnFocus() { }
        protected virtual void OnShow() { }
        protected virtual void OnHide() { }
        protected virtual void OnInit() { }
        protected virtual void OnDispose() { }
    }
}
