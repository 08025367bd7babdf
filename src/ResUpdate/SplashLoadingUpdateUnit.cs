/*
 * Drives one download progress bar: SetProgress sets a target fraction and size text, then a
 * per-frame Scheduler listener moves the shown fraction toward the target by a fixed step. Once
 * the shown value has reached the target the listener is removed and EventProgressCompleted fires.
 * Speed text refreshes from SetProgress calls at most every half second of real time. Reset, also
 * run on construction and on hiding, zeroes the bar and the speed baseline.
 */
using System;
using DG.Tweening;
using Framework;
using UnityEngine;
using UnityEngine.UI;

namespace ResUpdate
{
    public class SplashLoadingUpdateUnit
    {
        /// <summary>
        /// The bar gains 0.02 per frame, so going from 0 to 1 takes 50 frames, about 1.7 seconds at
        /// 30 frames per second.
        /// </summary>
        private const float AddPercentPerFrame = 0.02F;

        private GameObject _gameObject;
        private Transform _transform;
        private Image _imgProgress;
        private Text _txtProgress;
        private Text _txtSpeed;
        private Text _txtDownloadSize;

        private float _percent;
        private float _toPercent;
        private int _current;
        private int _total;
        /// <summary>
        /// Mirrors whether OnTick is registered with the Scheduler, so starting or stopping never
        /// adds or removes it twice.
        /// </summary>
        private bool _isProgressing;

        private float _lastSpeedStatTime;
        private int _lastSpeedStatDownloadSize;

        public event Action EventProgressCompleted;

        public SplashLoadingUpdateUnit(GameObject gameObject)
        {
            _gameObject = gameObject;
            _transform = _gameObject.transform;
            _imgProgress = _transform.Find("Img_Progress").GetComponent<Image>();
            _txtProgress = _transform.Find("Txt_Progress").GetComponent<Text>();
            _txtSpeed = _transform.Find("Layout/Txt_Speed").GetComponent<Text>();
            _txtDownloadSize = _transform.Find("Layout/Txt_DownloadSize").GetComponent<Text>();

            Reset();
        }

        public void SetActive(bool isActive)
        {
            _gameObject.SetActive(isActive);
            if (!isActive)
            {
                Reset();
            }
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
        /// 设置进度
        /// </summary>
        /// <param name="current"></param>
        /// <param name="total"></param>
        public void SetProgress(int current, int total)
        {
            _current = current;
            _total = total;
            // Example: 300 of 1200 gives a target of 0.25. The shown value is not reset here, so a
            // target below it ends progress on the next tick without moving the bar back.
            _toPercent = (float)_current / _total;

            _txtDownloadSize.text = $"{DownloadSizeUtil.GetSizeFormatString(_current)}/{DownloadSizeUtil.GetSizeFormatString(_total)}";

            UpdateSpeed(current);
            StartTick();
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            _percent = 0;
            // The speed baseline becomes now and zero bytes, so the first reading after a reset
            // measures from this moment.
            _lastSpeedStatTime = Time.realtimeSinceStartup;
            _lastSpeedStatDownloadSize = 0;
            StopTick();
            UpdateProgress();
        }

        /// <summary>
        /// 开始更新进度
        /// </summary>
        private void StartTick()
        {
            if (!_isProgressing)
            {
                _isProgressing = true;
                Scheduler.instance.AddFrameListener(1, OnTick);
            }
        }

        /// <summary>
        /// 停止更新进度
        /// </summary>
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
            // Completion is checked before stepping, so the event fires on the tick after the bar
            // lands on its target, or at once if it is already there.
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
                _percent += AddPercentPerFrame;
                if (_percent > _toPercent)
                {
                    _percent = _toPercent;
                }

                UpdateProgress();
            }
        }

        private void UpdateProgress()
        {
            _imgProgress.fillAmount = _percent;
            // Math.Floor keeps 99.9 percent showing as 99 rather than rounding up to 100.
            _txtProgress.text = $"{Math.Floor(100 * _percent)}%";
        }

        private void UpdateSpeed(int current)
        {
            var deltaTime = Time.realtimeSinceStartup - _lastSpeedStatTime;
            // Calls closer than half a second apart keep the old speed text and baseline, so the
            // next sample spans the whole gap.
            if(deltaTime >= 0.5f)
            {
                // Bytes per second over the interval, with a drop below the last count clamped to
                // zero; for example 1,000,000 more bytes over 0.5 s gives 2,000,000.
                var speed = Mathf.Max(0, current - _lastSpeedStatDownloadSize) / deltaTime;
                _txtSpeed.text = DownloadSizeUtil.GetSpeedFormatString(speed);
                _lastSpeedStatTime = Time.realtimeSinceStartup;
                _lastSpeedStatDownloadSize = current;
            }
        }
    }
}
