/*
 * Tints a Graphic while the component is enabled by multiplying its captured original colour by
 * addColor. On disable it writes the original colour back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
    public class UIAddColor : MonoBehaviour
    {
        private Color _addColor = Color.white;
        private Graphic _graphic;
        /// <summary>
        /// Captured once in Awake. Any later change to graphic.color is overwritten by the next
        /// UpdateColor.
        /// </summary>
        private Color _sourceColor;
        private Color _finalColor;
        private bool _isAddColor;

        public Color addColor
        {
            get { return _addColor; }
            set
            {
                _addColor = value;
                UpdateColor();
            }
        }

        private void Awake()
        {
            _graphic = GetComponent<Graphic>();

            if (_graphic != null)
            {
                _sourceColor = _graphic.color;
                _isAddColor = true;
                UpdateColor();
            }
        }

        private void OnEnable()
        {
            if (_graphic == null)
            {
                return;
            }
            _isAddColor = true;
            UpdateColor();
        }

        private void OnDisable()
        {
            if (_graphic == null)
            {
                return;
            }
            _isAddColor = false;
            UpdateColor();
        }

        private void UpdateColor()
        {
            if (_graphic != null)
            {
                _finalColor = _sourceColor;
                if (_isAddColor)
                {
                    // Multiplies componentwise. A tint of (1,0.5,0.5,1) on white gives
                    // (1,0.5,0.5,1), and the default white leaves the colour unchanged.
                    _finalColor *= _addColor;
                }
                _graphic.color = _finalColor;
            }
        }
    }
}
