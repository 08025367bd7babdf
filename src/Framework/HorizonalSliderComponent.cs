/*
 * Runs a horizontally paged view. Pages sit side by side under the "Pages" rect, and one tab per
 * page is cloned under "Progress". DragTrigger events move the Pages container directly, clamped
 * between zero and minus the last page's offset. While dragging, the page whose centre lies within
 * half a page of the origin becomes selected. When a drag ends or a tab is clicked, a DOTween
 * sequence snaps the selected page to the origin and focuses it once the tween finishes. AddPage
 * needs Awake to have run, and SetSelectIndex needs an index that already has a tab.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    public class HorizonalSliderComponent : MonoBehaviour
    {
        /// <summary>
        /// Converts screen-pixel drag deltas into UI units. It is computed once, when the type is
        /// first initialised, from the UI layer width and Screen.width at that moment. For example,
        /// a UI width of 1080 on a 2160-pixel screen gives 0.5.
        /// </summary>
        private static readonly float ScreenUnit2uiUnit = MonoSingleton<UILayerManager>.instance.width / Screen.width;
        private const float SmoothDuration = 0.200f;

        private List<PageUnit> _listPageUnit;

        private GameObject _prefabTab;
        private Vector2 _tabCenterPosition;
        private Vector2 _tabSpacing;

        private RectTransform _transfPages;
        private RectTransform _transfProgress;
        private List<Tab> _listTab;
        /// <summary>
        /// -1 means nothing is selected yet. SetSelectIndex then skips the deselect step.
        /// </summary>
        private int _selectIndex = -1;

        private float _pageWidth;
        private float _pageHalfWidth;
        private DragTrigger _dragTrigger;
        private bool _isDragBegin;
        private float _preDragPosX;
        private float _firstDragPosX;
        /// <summary>
        /// Pages position as tracked by dragging. The snap tween moves the real rect without
        /// writing here.
        /// </summary>
        private Vector2 _currentPosition;
        /// <summary>
        /// Bounds for the Pages x position. The maximum stays 0, so the first page sits at the
        /// origin. The minimum becomes -(pageCount-1)*pageWidth as pages are added.
        /// </summary>
        private float _maxPositionX;
        private float _minPositionX;
        private Sequence _moveSequence;

        public int SelectIndex { get { return _selectIndex; } }

        protected void Awake()
        {
            _transfPages = transform.Find("Pages") as RectTransform;
            // Every page is spaced by the Pages rect width, so each page is placed as if it were
            // exactly that wide.
            _pageWidth = _transfPages.rect.width;
            _pageHalfWidth = _pageWidth * 0.5f;
            _transfProgress = transform.Find("Progress") as RectTransform;
            _currentPosition = _transfPages.anchoredPosition;
            _maxPositionX = 0f;
            _minPositionX = 0f;

            _listPageUnit = new List<PageUnit>();

            // Tab_1 and Tab_2 are hidden templates. Tab_1 is cloned for each real tab, and the
            // pair's positions only supply the layout centre and spacing.
            var goTab_1 = _transfProgress.Find("Tab_1").gameObject;
            var transfTab_1 = goTab_1.transform as RectTransform;
            goTab_1.SetActive(false);

            var goTab_2 = _transfProgress.Find("Tab_2").gameObject;
            var transfTab_2 = goTab_2.transform as RectTransform;
            goTab_2.SetActive(false);

            _prefabTab = goTab_1;
            // With Tab_1 at (-20,0) and Tab_2 at (20,0), the centre is (0,0) and the spacing is
            // (40,0).
            _tabCenterPosition = (transfTab_1.anchoredPosition + transfTab_2.anchoredPosition) * 0.5f;
            _tabSpacing = transfTab_2.anchoredPosition - transfTab_1.anchoredPosition;
            _listTab = new List<Tab>();

            _dragTrigger = Framework.DragTrigger.Get(transform);
            _dragTrigger.AddBeginListener(OnDragBegin);
            _dragTrigger.AddDragListener(OnDrag);
            _dragTrigger.AddEndListener(OnDragEnd);
        }

        private void OnDestroy()
        {
            _listTab.Clear();
            _listPageUnit.Clear();
            KillMoveSequence();
        }

        public void SetSelectIndex(int selectIndex)
        {
            // Only the old tab and page are touched here. The newly selected page is not focused
            // until the snap tween completes in OnMoveSequenceCompleted.
            if (_selectIndex != selectIndex)
            {
                if (_selectIndex > -1)
                {
                    _listTab[_selectIndex].SetSelect(false);
                    _listPageUnit[_selectIndex].UnFocus();
                }

                _selectIndex = selectIndex;
                _listTab[_selectIndex].SetSelect(true);
            }
        }

        public void AddPage(PageUnit pageUnit)
        {
            int index = _listPageUnit.Count;
            pageUnit.transform.SetParent(_transfPages, false);
            var anchoredPosition = (pageUnit.transform as RectTransform).anchoredPosition;
            // Page i sits at x = i*pageWidth. With a width of 600, the third page (index 2) lands
            // at 1200 and the minimum scroll becomes -1200.
            anchoredPosition.x = index * _pageWidth;
            (pageUnit.transform as RectTransform).anchoredPosition = anchoredPosition;
            // New pages are hidden; nothing in this class calls Show.
            pageUnit.Hide();
            _listPageUnit.Add(pageUnit);
            _minPositionX = -index * _pageWidth;
            AddTab(index);
        }

        protected void AddTab(int index)
        {
            // The template is inactive, so each clone must be activated explicitly.
            var go = GameObject.Instantiate(_prefabTab);
            go.SetActive(true);
            go.transform.SetParent(_transfProgress, false);
            var tab = go.AddComponent<Tab>();
            tab.Index = index;
            tab.EventClickCallback += OnTabClick;
            _listTab.Add(tab);
            RelayoutTabs();
        }

        protected void OnTabClick(int index)
        {
            SetSelectIndex(index);
            SmoothToSelectPage();
        }

        protected void RelayoutTabs()
        {
            int count = _listTab.Count;
            // Starts left of the centre so the row is centred. Three tabs with spacing (40,0)
            // around (0,0) go to (-40,0), (0,0) and (40,0).
            var pos = _tabCenterPosition - _tabSpacing * (count - 1) * 0.5f;

            for (int i = 0; i < count; i++)
            {
                var tab = _listTab[i];
                (tab.transform as RectTransform).anchoredPosition = pos;
                pos += _tabSpacing;
            }
        }

        protected void OnDragBegin(params object[] args)
        {
            if (!_isDragBegin)
            {
                KillMoveSequence();
                _currentPosition = _transfPages.anchoredPosition;

                // The first argument is expected to be the PointerEventData of the drag.
                var eventData = args[0] as UnityEngine.EventSystems.PointerEventData;
                _isDragBegin = true;
                _preDragPosX = eventData.position.x;
                _firstDragPosX = _preDragPosX;
            }
        }

        protected void OnDrag(params object[] args)
        {
            if (_isDragBegin)
            {
                var eventData = args[0] as UnityEngine.EventSystems.PointerEventData;
                var position = eventData.position;
                // Delta since the previous event. Updating _preDragPosX afterwards keeps each
                // delta incremental, while _firstDragPosX keeps the whole-swipe origin.
                float deltaX = position.x - _preDragPosX;
                deltaX *= ScreenUnit2uiUnit;
                _preDragPosX = position.x;
                SlidePage(deltaX);
            }
        }

        protected void OnDragEnd(params object[] args)
        {
            if (_isDragBegin)
            {
                _isDragBegin = false;

                var eventData = args[0] as UnityEngine.EventSystems.PointerEventData;
                var position = eventData.position;
                // The total swipe distance is measured from the first touch. A drag, not a tap,
                // that ends a nonzero distance within half a page away counts as a flick and steps
                // one page. A longer one has already moved the selection while dragging.
                float deltaX = position.x - _firstDragPosX;
                deltaX *= ScreenUnit2uiUnit;

                if (eventData.dragging && Mathf.Abs(deltaX) > 0 && Mathf.Abs(deltaX) <= _pageHalfWidth)
                {
                    OnFastScroll(deltaX);
                }

                // Runs even without a flick, so a partial drag settles back onto whichever page is
                // selected.
                SmoothToSelectPage();
            }
        }

        private void SlidePage(float deltaX)
        {
            // Clamps so the pages cannot overscroll. At -1200 with three 600-wide pages, a delta
            // of -100 becomes 0.
            if (_currentPosition.x + deltaX > _maxPositionX)
            {
                deltaX = _maxPositionX - _currentPosition.x;
            }
            else if (_currentPosition.x + deltaX < _minPositionX)
            {
                deltaX = _minPositionX - _currentPosition.x;
            }

            _currentPosition.x =  _currentPosition.x + deltaX;
            _transfPages.anchoredPosition = _currentPosition;
            UpdateSelectIndex();
        }

        private void UpdateSelectIndex()
        {
            for (int i = 0; i < _listPageUnit.Count; i++)
            {
                var pageUnit = _listPageUnit[i];
                float baseX = (pageUnit.transform as RectTransform).anchoredPosition.x;
                float x = baseX + _currentPosition.x;
                // Bounds are strict. With a width of 600 and a position of -350, page 1 sits at
                // 250 and is selected. A page sitting exactly at ±300 matches nothing, so the
                // previous selection stays.
                if (x < _pageHalfWidth && x > -_pageHalfWidth)
                {
                    SetSelectIndex(i);
                    return;
                }
            }
        }

        private void OnFastScroll(float deltaX)
        {
            // A positive delta means the finger moved right, which reveals the previous page. Both
            // directions stop at the ends of the list.
            if (deltaX > 0)
            {
                if (_selectIndex > 0)
                {
                    SetSelectIndex(_selectIndex - 1);
                }
            }
            else
            {
                if (_selectIndex < _listPageUnit.Count - 1)
                {
                    SetSelectIndex(_selectIndex + 1);
                }
            }
        }

        private void SmoothToSelectPage()
        {
            // Needs a valid selection, so at least one page must be added and selected before a
            // snap.
            var selectedPageUnit = _listPageUnit[_selectIndex];
            float baseX = (selectedPageUnit.transform as RectTransform).anchoredPosition.x;
            float x = baseX + _currentPosition.x;
            // The target x equals -baseX. For the page at 1200 the container ends at -1200,
            // whatever the current offset is.
            float moveX = 0 - x;

            // A running snap is killed first, so _moveSequence always holds the latest one.
            // _currentPosition is not updated by the tween. A new drag reads the real position in
            // OnDragBegin.
            KillMoveSequence();
            _moveSequence = DOTween.Sequence();
            _moveSequence.Append(_transfPages.DOAnchorPosX(_currentPosition.x + moveX, SmoothDuration));
            _moveSequence.AppendCallback(OnMoveSequenceCompleted);
        }

        private void OnMoveSequenceCompleted()
        {
            _moveSequence = null;
            _listPageUnit[_selectIndex].Focus();
        }

        private void KillMoveSequence()
        {
            // Kill without arguments stops the tween without completing it, so the focus callback
            // of an interrupted snap does not run.
            if (_moveSequence != null)
            {
                _moveSequence.Kill();
                _moveSequence = null;
            }
        }
    }
}
