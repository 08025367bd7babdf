/*
 * Controls the splash loading screen: version labels, a status line, a main progress bar and a
 * nested SplashLoadingUpdateUnit. The main bar uses the same target-and-step animation as the
 * update unit, driven by a per-frame Scheduler listener that stops and raises
 * EventProgressCompleted once the shown value reaches the target. Progress can be set directly or
 * summed across registered ResLoader objects, whose current and total counts are added up before
 * dividing. Close stops ticking and, when disposing, detaches the view from the View layer and
 * destroys its GameObject.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using DragonBones;
using Framework;
using UnityEngine;
using UnityEngine.UI;

namespace ResUpdate
{
    public class SplashLoadingView
    {
        private const float AddPercentPerFrame = 0.02F;
        private GameObject _gameObject;
        private Transform _transform;
        private Image _imgProgress;
        private Text _txtProgress;
        private Text _txtVersion;
        private Text _txtResVersion;
        private Text _txtContent;
        private Image _imgBackground;
        private Image _imgForeground;
        private UILayer _layer;
        private float _percent;
        private float _toPercent;
        private int _current;
        private int _total;
        private bool _isProgressing;

        private List<ResLoader> _listLoaderProgress;
        private UnityArmatureComponent _armatureComponent;
        private SplashLoadingUpdateUnit _updateUnit;

        public event Action EventProgressCompleted;

        public UnityArmatureComponent armatureComponent
        {
            get { return _armatureComponent; }
        }

        public SplashLoadingUpdateUnit updateUnit
        {
            get { return _updateUnit; }
        }

        public SplashLoadingView(GameObject gameObject)
        {
            _gameObject = gameObject;
            _transform = gameObject.transform;
            // Each child lookup uses a fixed path, and a missing child makes GetComponent throw
            // NullReferenceException.
            _imgForeground = _transform.Find("Bitmap 4_1").GetComponent<Image>();
            _imgBackground = _transform.Find("Bitmap 2_1").GetComponent<Image>();
            _imgProgress = _transform.Find("Img_Progress").GetComponent<Image>();
            _txtProgress = _transform.Find("Txt_Progress").GetComponent<Text>();
            _txtVersion = _transform.Find("Txt_Version").GetComponent<Text>();
            _txtResVersion = _transform.Find("Txt_ResVersion").GetComponent<Text>();
            _txtContent = _transform.Find("Txt_Content").GetComponent<Text>();
            _armatureComponent = _transform.Find("regeng").GetComponent<UnityArmatureComponent>();
            _updateUnit = new SplashLoadingUpdateUnit(_transform.Find("UpdateProgress").gameObject);
            // The view takes the View layer here because Close removes it from that layer when
            // disposing.
            _layer = MonoSingleton<UILayerManager>.instance.GetLayer(UILayerName.View);
            _listLoaderProgress = new List<ResLoader>();
            // The bar starts empty and no tick runs until the first SetProgress.
            _percent = 0;

            UpdateProgress();
        }

        public void SetVersion(string version, string resVersion)
        {
            _txtVersion.text = "App: v" + version;
            _txtResVersion.text = "Res: v" + resVersion;
        }

        /// <summary>
        /// 是否正在播放表现
        /// </summary>
        /// <returns></returns>
        public bool IsProgressing()
        {
            return _isProgressing;
        }

        /// <summary>
        /// 启用进度
        /// </summary>
        /// <param name="enable"></param>
        public void EnableProgress(bool enable)
        {
            _imgBackground.gameObject.SetActive(enable);
            _imgForeground.gameObject.SetActive(enable);
            _imgProgress.gameObject.SetActive(enable);
            _txtContent.gameObject.SetActive(enable);
        }

        /// <summary>
        /// 设置文本
        /// </summary>
        /// <param name="content"></param>
        public void SetContent(string content)
        {
            _txtContent.text = content;
        }

        public float GetPercent()
        {
            return _percent;
        }

        /// <summary>
        /// 设置进度
        /// </summary>
        /// <param name="current"></param>
        /// <param name="total"></param>
        public void SetProgress(int current, int total)
        {
            _current = current;
            _total = total;
            // Example: 3 of 4 gives a target of 0.75, which the bar approaches at 0.02 per frame;
            // the shown value is not reset, so a lower target ends progress on the next tick
            // without moving the bar back.
            _toPercent = (float)_current / _total;
            StartTick();
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            // Current, total and the shown fraction are set here while the target fraction keeps
            // its last value; the nested unit's bar and speed baseline are reset as well.
            _current = 0;
            _total = 1;
            _percent = 0;
            _updateUnit.Reset();
            StopTick();
            UpdateProgress();
        }

        /// <summary>
        /// 增加加载器加载进度
        /// </summary>
        /// <param name="loaderProgress"></param>
        public void AddLoaderProgress(ResLoader loaderProgress)
        {
            // No duplicate check: a loader added twice is summed twice until it is removed twice.
            _listLoaderProgress.Add(loaderProgress);

            int current;
            int total;
            CalcLoaderProgressTotalProgress(out current, out total);

            // Example: loaders at 2 of 10 and 5 of 10 sum to 7 of 20, a target of 0.35.
            SetProgress(current, total);
        }

        /// <summary>
        /// 移除加载器加载进度
        /// </summary>
        /// <param name="loaderProgress"></param>
        public void RemoveLoaderProgress(ResLoader loaderProgress)
        {
            _listLoaderProgress.Remove(loaderProgress);

            int current;
            int total;
            CalcLoaderProgressTotalProgress(out current, out total);

            // With no loaders left, or only ones whose totals sum to zero, the target stays as it
            // was.
            if(total > 0)
            {
                SetProgress(current, total);
            }
        }

        /// <summary>
        /// 清除加载器加载进度
        /// </summary>
        public void ClearLoaderProgress()
        {
            // Only empties the list; the current target and any running tick are left alone.
            _listLoaderProgress.Clear();
        }

        private void UpdateProgress()
        {
            _imgProgress.fillAmount = _percent;
            _txtProgress.text = $"{Math.Floor(100 * _percent)}%";
        }

        private void StartTick()
        {
            if (!_isProgressing)
            {
                _isProgressing = true;
                Scheduler.instance.AddFrameListener(1, OnTick);
            }
        }

        private void StopTick()
        {
            if (_isProgressing)
            {
                _isProgressing = false;
                Scheduler.instance.RemoveFrameListener(OnTick);
            }
        }

        private void OnTick(float deltaTime)
        {
            // Checked before stepping, so completion fires on the tick after the bar lands on its
            // target.
            if (_percent >= _toPercent)
            {
                StopTick();
                OnProgressCompleted();
            }
            else
            {
                OnProgressTick();
            }
        }

        private void OnProgressCompleted()
        {
            EventProgressCompleted?.Invoke();
        }

        private void OnProgressTick()
        {
            if (_percent < _toPercent)
            {
                // The step is clamped so the bar never passes the target: with a target of 0.35,
                // 0.34 plus 0.02 becomes 0.35.
                _percent += AddPercentPerFrame;
                if (_percent > _toPercent)
                {
                    _percent = _toPercent;
                }

                UpdateProgress();
            }
        }

        /// <summary>
        /// 计算加载器总进度
        /// </summary>
        /// <returns></returns>
        private void CalcLoaderProgressTotalProgress(out int current, out int total)
        {
            current = 0;
            total = 0;

            int c;
            int t;

            for (int i = 0; i < _listLoaderProgress.Count; i++)
            {
                // Each loader reports through out parameters, and the sums are plain int
                // additions.
                _listLoaderProgress[i].GetProgress(out c, out t);
                current += c;
                total += t;
            }
        }

        private void PlaySkateAnimation()
        {
            var seq = DOTween.Sequence();
            seq.Append(_armatureComponent.transform.DOLocalMoveX(-500, 2));
            seq.Append(_armatureComponent.transform.DOLocalMoveX(500, 2));
            seq.SetLoops(-1);

            var seq1 = DOTween.Sequence();
            seq1.Append(_armatureComponent.transform.DOLocalMoveX(500, 1));
            seq1.Append(seq);
        }

        public void Close(bool isDispose)
        {
            // Ticking stops even when not disposing, so EventProgressCompleted will not fire until
            // SetProgress starts it again.
            StopTick();

            if (isDispose)
            {
                // The layer reference is still set here; Dispose clears it right after.
                _layer.RemoveChild(_transform);
                Dispose();
            }
        }

        public void Dispose()
        {
            // Object.Destroy takes effect at the end of the frame, so the cached components stay
            // reachable until then; calling Dispose directly skips the RemoveChild that Close
            // performs.
            UnityEngine.Object.Destroy(_gameObject);
            _layer = null;
        }
    }
}
