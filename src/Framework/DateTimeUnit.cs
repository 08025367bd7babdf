/*
 * Drives one scrolling number wheel built from recycled Text grids. Init clones the first child's
 * Text into enough grids to fill twice the rect's height and splits them into two linked lists:
 * _linkedBottom, whose First node is the centre grid with values rising downward, and _linkedTop,
 * holding the grids above it with values falling upward. Dragging or a tween shifts all grids
 * through ScrollGrids, which hands grids between the lists as they cross the centre and recycles
 * grids leaving the container to the far end with a new value. On release the centre is forced
 * into the limit range and snapped to y = 0, and the change event fires when the settled value
 * differs.
 */
using System;


using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;

using UnityEngine.EventSystems;

using DG.Tweening;



namespace Framework

{
    public class DateTimeUnit : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler

    {

        /// <summary>
        /// Years do not wrap: GetFormatValue turns anything outside 1..9999 into -1, while months
        /// and days wrap around their bounds.
        /// </summary>
        private const int MinYear = 1;

        private const int MaxYear = 9999;



        private const int MinMonth = 1;

        private const int MaxMonth = 12;



        private const int MinDay = 1;

        /// <summary>
        /// Days always wrap at 31; shorter months are enforced through SetLimitRange, not here.
        /// </summary>
        private const int MaxDay = 31;



        /// <summary>
        /// Length in seconds of the snap tween started by AutoScrollToCenter.
        /// </summary>
        private const float AutoMoveDuration = 0.1f;



        /// <summary>
        /// Raised only from OnAutoScrollEnd, with the settled centre value, and only when it
        /// differs from the previous one.
        /// </summary>
        public event Action<int> eventValueChenged;



        public ItemType itemType;



        public float spacing;



        public string desc;



        private AnimationCurve _scaleCurve;



        private AnimationCurve _colorCurve;



        private Text _txtPreset;



        private Color _txtColor;



        /// <summary>
        /// _containerHeight is twice the rect's height, so _containerHalfHeight equals that height.
        /// It marks where the colour ratio reaches 0 and where grids get recycled.
        /// </summary>
        private float _containerHeight;



        private float _gridHeight;



        private float _gridHalfHeight;



        /// <summary>
        /// The centre grid is _linkedBottom.First; _linkedTop runs from its highest grid at First
        /// to the grid just above the centre at Last.
        /// </summary>
        private LinkedList<DateTimeGrid> _linkedTop;



        private LinkedList<DateTimeGrid> _linkedBottom;



        // 是否处于中轴的阈值, spacing计入位置变化中

        private float _centerThreholdY;



        private float _containerHalfHeight;



        /// <summary>
        /// -1 means no bound on that side; both stay -1 until SetLimitRange is called.
        /// </summary>
        private int _limitMinValue = -1;



        private int _limitMaxValue = -1;



        /// <summary>
        /// Snap tween in progress, or null when none runs.
        /// </summary>
        private Tweener _tweener;



        /// <summary>
        /// Last settled value; ResetCurrentValue sets it directly, and otherwise it changes only
        /// when a snap ends.
        /// </summary>
        private int _currentValue;

        public int currentValue

        {

            get

            {

                return _currentValue;

            }

        }



        public AnimationCurve scaleCurve

        {

            set

            {

                _scaleCurve = value;

            }

        }



        public AnimationCurve colorCurve

        {

            set

            {

                _colorCurve = value;

            }

        }



        /// <summary>
        /// Must run before any other call, since every other method reads the lists and sizes set
        /// here. The first child must carry the Text used as the template, and the colour curve
        /// must already be set because GetTextColor uses it.
        /// </summary>
        public void Init()

        {

            _containerHeight = (transform as RectTransform).sizeDelta.y * 2;

            _containerHalfHeight = _containerHeight * 0.5f;

            _txtPreset = transform.GetChild(0).GetComponent<Text>();

            _txtColor = _txtPreset.color;

            GameObject goPreset = _txtPreset.gameObject;

            _gridHeight = _txtPreset.rectTransform.sizeDelta.y;

            _gridHalfHeight = _gridHeight * 0.5f;



            // Example: a rect height of 150 and a Text height of 50 give a container of 300, count
            // = ceil(300 / 50) + 2 = 8 and bottomCount = 4. With an odd count such as 7, the
            // bottom list gets the extra grid: 4 from the centre down and 3 above.
            int count = Mathf.CeilToInt(_containerHeight / _gridHeight) + 2;

            int bottomCount = Mathf.FloorToInt(count * 0.5f);

            _linkedTop = new LinkedList<DateTimeGrid>();

            _linkedBottom = new LinkedList<DateTimeGrid>();



            // Bottom grids are placed from the centre downward at 0, -(h + spacing), -2(h +
            // spacing), and so on.
            for (int i = bottomCount; i < count; i++)

            {

                Text txt = UnityEngine.Object.Instantiate(goPreset).GetComponent<Text>();

                txt.transform.SetParent(transform, false);



                RectTransform rectTrans = txt.rectTransform;

                Vector2 pos = rectTrans.anchoredPosition;

                pos.y = -(i - bottomCount) * (_gridHeight + spacing);

                rectTrans.anchoredPosition = pos;

                txt.color = GetTextColor(pos.y);



                _linkedBottom.AddLast(new DateTimeGrid(desc, txt, 0));

            }



            // AddFirst while y rises keeps the highest grid at First and the one nearest the
            // centre at Last.
            for (int i = 0; i < bottomCount; i++)

            {

                Text txt = UnityEngine.Object.Instantiate(goPreset).GetComponent<Text>();

                txt.transform.SetParent(transform, false);



                RectTransform rectTrans = txt.rectTransform;

                Vector2 pos = rectTrans.anchoredPosition;

                pos.y = (i + 1) * (_gridHeight + spacing);

                rectTrans.anchoredPosition = pos;

                txt.color = GetTextColor(pos.y);



                _linkedTop.AddFirst(new DateTimeGrid(desc, txt, 0));

            }



            // Half a slot: with a height of 50 and spacing of 10, the centre changes hands once a
            // grid is more than 30 past it.
            _centerThreholdY = (_gridHeight + spacing) * 0.5f;

            // The template is hidden only after cloning, so the clones are created active.
            goPreset.SetActive(false);

        }



        /// <summary>
        /// Only values are rewritten here; grid positions stay, and the snap that follows brings
        /// whichever grid ends up as the centre to y = 0. Month example with 4 grids below and 4
        /// above for value 11: the bottom list gets 11, 12, 1, 2, and the top list, from Last
        /// upward, gets 10, 9, 8, 7.
        /// </summary>
        public void ResetCurrentValue(int value)

        {

            _currentValue = value;



            int temp = value;

            var it = _linkedBottom.First;

            while (it != null)

            {

                it.Value.value = GetFormatValue(temp);

                temp++;
                it = it.Next;

            }



            temp = value - 1;

            it = _linkedTop.Last;

            while (it != null)

            {

                it.Value.value = GetFormatValue(temp);

                temp--;
                it = it.Previous;

            }



            AutoSetCenterInLimit();

            AutoScrollToCenter();

        }



        /// <summary>
        /// Only stores the bounds. They take effect at the next ResetCurrentValue or drag release,
        /// so call this first.
        /// </summary>
        public void SetLimitRange(int limitMinValue, int limitMaxValue)

        {



            _limitMinValue = limitMinValue;

            _limitMaxValue = limitMaxValue;

        }



        /// <summary>
        /// Stops any running snap so the finger takes over from it.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)

        {

            StopAutoScroll();

        }



        public void OnDrag(PointerEventData eventData)

        {

            ScrollGrids(eventData.delta);

        }



        /// <summary>
        /// Release re-centres inside the limits and snaps; the change event then comes from the
        /// tween's completion.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)

        {

            AutoSetCenterInLimit();

            AutoScrollToCenter();

        }



        private void ScrollGrids(Vector2 delta)

        {

            // Once the centre grid is past the container's edge in the drag direction, further
            // motion that way is ignored.
            float y = _linkedBottom.First.Value.text.rectTransform.anchoredPosition.y;

            if (delta.y > 0 && y > _containerHalfHeight

                || delta.y < 0 && y < -_containerHalfHeight)

            {

                return;

            }



            var it = _linkedBottom.First;

            while (it != null)

            {

                Text txt = it.Value.text;

                RectTransform rectTrans = txt.rectTransform;

                Vector2 pos = rectTrans.anchoredPosition;

                // Every grid moves by the same amount, and its alpha is recomputed from its new
                // distance to the centre.
                pos.y += delta.y;

                rectTrans.anchoredPosition = pos;



                txt.color = GetTextColor(pos.y);



                it = it.Next;

            }

            it = _linkedTop.First;

            while (it != null)

            {

                Text txt = it.Value.text;

                RectTransform rectTrans = txt.rectTransform;

                Vector2 pos = rectTrans.anchoredPosition;

                pos.y += delta.y;

                rectTrans.anchoredPosition = pos;



                txt.color = GetTextColor(pos.y);



                it = it.Next;

            }



            if (delta.y > 0)

            {

                it = _linkedBottom.First;

                // When the grid after the centre fails IsValid, the grids still move but none
                // changes list. The centre grid therefore stays the same, and the snap on release
                // pulls it back. A centre with no grid after it still scrolls, and recycling fills
                // in below.
                if (it.Next == null || it.Next.Value.IsValid())

                {

                    while (it != null)

                    {

                        // Each centre grid past the threshold moves to the end of the top list,
                        // and the next one becomes the centre; a fast drag can move several in one
                        // call.
                        if (it.Value.text.rectTransform.anchoredPosition.y > _centerThreholdY)

                        {

                            _linkedBottom.RemoveFirst();

                            _linkedTop.AddLast(it);

                            it = _linkedBottom.First;

                        }

                        else

                        {

                            break;

                        }

                    }



                    it = _linkedTop.First;

                    while (it != null)

                    {

                        Text txt = it.Value.text;

                        RectTransform rectTrans = txt.rectTransform;

                        Vector2 pos = rectTrans.anchoredPosition;

                        // A top grid whose lower edge has left the container moves one slot below
                        // the last bottom grid and takes the next value; on a month wheel, a
                        // bottom last of 12 gives 1.
                        if (pos.y - _gridHalfHeight > _containerHalfHeight)

                        {

                            pos.y = _linkedBottom.Last.Value.text.rectTransform.anchoredPosition.y - (_gridHeight + spacing);

                            rectTrans.anchoredPosition = pos;



                            it.Value.value = GetFormatValue(_linkedBottom.Last.Value.value + 1);

                            _linkedTop.RemoveFirst();

                            _linkedBottom.AddLast(it);

                            it = _linkedTop.First;

                        }

                        else

                        {

                            break;

                        }

                    }

                }

            }

            else

            {

                // Same as the upward case: if the grid above the centre fails IsValid, nothing
                // changes list and the release snap undoes the move. With no grid above, recycled
                // grids go above the centre.
                if (_linkedTop.Last == null || _linkedTop.Last.Value.IsValid())

                {

                    it = _linkedBottom.Last;

                    while (it != null)

                    {

                        Text txt = it.Value.text;

                        RectTransform rectTrans = txt.rectTransform;

                        Vector2 pos = rectTrans.anchoredPosition;

                        // Mirror of the upward recycling: a bottom grid whose upper edge is below
                        // the container goes one slot above the topmost grid and takes the
                        // previous value. When the top list is empty, the centre grid counts as
                        // the topmost.
                        if (pos.y + _gridHalfHeight < -_containerHalfHeight)

                        {

                            var topmost = _linkedTop.First ?? _linkedBottom.First;

                            pos.y = topmost.Value.text.rectTransform.anchoredPosition.y + (_gridHeight + spacing);

                            rectTrans.anchoredPosition = pos;



                            it.Value.value = GetFormatValue(topmost.Value.value - 1);

                            _linkedBottom.RemoveLast();

                            _linkedTop.AddFirst(it);

                            it = _linkedBottom.Last;

                        }

                        else

                        {

                            break;

                        }

                    }



                    // Top grids that have come down past the threshold become the new centre, one
                    // at a time.
                    it = _linkedTop.Last;

                    while (it != null)

                    {

                        if (it.Value.text.rectTransform.anchoredPosition.y < _centerThreholdY)

                        {

                            _linkedTop.RemoveLast();

                            _linkedBottom.AddFirst(it);

                            it = _linkedTop.Last;

                        }

                        else

                        {

                            break;

                        }

                    }

                }

            }

        }



        /// <summary>
        /// remain is the distance that brings the centre grid to y = 0. The tween runs valueDelta
        /// from 0 to remain, and each setter call passes only the increment since the last call to
        /// ScrollGrids, so list changes and recycling happen along the way. Example: a centre at y
        /// = -20 gives remain = 20 and moves every grid up 20 in total over 0.1 s.
        /// </summary>
        private void AutoScrollToCenter()

        {

            StopAutoScroll();



            float valueDelta = 0;

            float remain = -_linkedBottom.First.Value.text.rectTransform.anchoredPosition.y;



            // When the centre already sits at 0, no tween starts, so OnAutoScrollEnd and the
            // change event do not run.
            if (remain > float.Epsilon || remain < -float.Epsilon)

            {

                _tweener = DOTween.To(() => valueDelta, (newValue) =>

                {



                    Vector2 delta = Core.GlobalCache.Vector2;

                    delta.x = 0;

                    delta.y = newValue - valueDelta;

                    valueDelta = newValue;

                    ScrollGrids(delta);

                }, remain, AutoMoveDuration);

                _tweener.OnComplete(OnAutoScrollEnd);

            }

        }



        /// <summary>
        /// Runs when the snap completes and reads whatever grid ScrollGrids left first in the
        /// bottom list.
        /// </summary>
        private void OnAutoScrollEnd()

        {

            _tweener = null;

            int value = _linkedBottom.First.Value.value;

            if (value != _currentValue)

            {

                _currentValue = value;

                if (eventValueChenged != null)

                {

                    eventValueChenged(_currentValue);

                }

            }

        }



        private void StopAutoScroll()

        {

            if (_tweener != null)

            {

                _tweener.Kill();

                _tweener = null;

            }

        }



        /// <summary>
        /// Only relinks nodes and moves no grid; the snap that follows moves the chosen centre. It
        /// first walks upward through the top list, moving each node to the bottom front until one
        /// is in range: day 31 with limits 1..28 tries 30 and 29, then stops at 28. If none above
        /// qualifies, it walks downward, pushing out-of-range nodes into the top list.
        /// </summary>
        private void AutoSetCenterInLimit()

        {

            if (!IsValueInLimit(_linkedBottom.First.Value.value))

            {

                bool isFounded = false;

                LinkedListNode<DateTimeGrid> it = _linkedTop.Last;

                while (it != null)

                {

                    LinkedListNode<DateTimeGrid> target = it;

                    it = it.Previous;

                    _linkedTop.RemoveLast();

                    _linkedBottom.AddFirst(target);

                    if (IsValueInLimit(target.Value.value))

                    {

                        Debug.Log(target.Value.value);

                        isFounded = true;

                        break;

                    }

                }



                if (!isFounded)

                {

                    it = _linkedBottom.First;

                    while (it != null)

                    {

                        LinkedListNode<DateTimeGrid> target = it;

                        it = it.Next;

                        // With no grid in range, the last one stays as the centre.
                        if (IsValueInLimit(target.Value.value) || it == null)

                        {

                            Debug.Log(target.Value.value);

                            return;

                        }

                        _linkedBottom.RemoveFirst();

                        _linkedTop.AddLast(target);

                    }

                }

            }

        }



        /// <summary>
        /// With limits 1..28, 29 returns false; a bound of -1 is skipped.
        /// </summary>
        private bool IsValueInLimit(int value)

        {

            if (_limitMinValue != -1 && value < _limitMinValue)

            {

                return false;

            }



            if (_limitMaxValue != -1 && value > _limitMaxValue)

            {

                return false;

            }



            return true;

        }



        /// <summary>
        /// Picks the range and wrapping rule for this wheel's itemType; any type other than Year
        /// and Month uses the day rules.
        /// </summary>
        private int GetFormatValue(int value)

        {

            switch (itemType)

            {

                case ItemType.Year:

                    return GetFormatValue(value, MinYear, MaxYear, false);



                case ItemType.Month:

                    return GetFormatValue(value, MinMonth, MaxMonth, true);



                case ItemType.Day:

                default:

                    return GetFormatValue(value, MinDay, MaxDay, true);

            }

        }



        /// <summary>

        /// 获取格式化后的值，大于maxValue等于minValue，小于minValue等于maxValue

        /// </summary>



        private int GetFormatValue(int value, int minValue, int maxValue, bool isLoop)

        {

            // Worked wrap for months (1..12): 0 gives 12 - 1 + 0 + 1 = 12, and 13 gives 1 + 13 -
            // 12 - 1 = 1. A year of 0 or 10000 gives -1.
            if (value < minValue)

            {

                if (isLoop)

                {

                    return maxValue - minValue + value + 1;

                }

                return -1;

            }



            if (value > maxValue)

            {

                if (isLoop)

                {

                    return minValue + value - maxValue - 1;

                }



                return -1;

            }



            return value;

        }



        /// <summary>
        /// ratio = 1 - min(1, |y| / _containerHalfHeight) is evaluated on the colour curve and
        /// multiplied into the template's alpha, while RGB stays as the template's. With a half
        /// height of 150, y = 75 gives ratio 0.5, and y = 150 or beyond gives 0.
        /// </summary>
        private Color GetTextColor(float deltaY)

        {

            float radio = 1 - Mathf.Min(1, Mathf.Abs(deltaY) / _containerHalfHeight);

            float alpha = _colorCurve.Evaluate(radio);

            Color color = Core.GlobalCache.Color;

            color.r = _txtColor.r;

            color.g = _txtColor.g;

            color.b = _txtColor.b;

            color.a = _txtColor.a * alpha;

            return color;

        }



    }

}
