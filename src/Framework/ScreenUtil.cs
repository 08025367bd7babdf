/*
 * Static store for a preferred width, height and aspect ratio and for the actual width and height.
 * The properties only read and write their backing fields. Nothing here computes or checks a
 * value, so each reads 0 until some caller sets it. The five values are not kept consistent with
 * one another.
 */
using UnityEngine;

namespace Framework
{
    public class ScreenUtil
    {
        /// <summary>
        /// These backing fields are static, so every caller shares one set of values.
        /// </summary>
        private static float _preferWidth;
        private static float _preferHeight;
        private static float _width;
        private static float _height;
        private static float _preferAspect;
        #region 属性

        /// <summary>
        /// 适配宽度
        /// </summary>
        public static float PreferWidth
        {
            set { _preferWidth = value; }
            get { return _preferWidth; }
        }

        /// <summary>
        /// 适配高度
        /// </summary>
        public static float PreferHeight
        {
            set { _preferHeight = value; }
            get { return _preferHeight; }
        }

        /// <summary>
        /// 当前实际尺寸
        /// </summary>
        public static float Width
        {
            set
            {
                _width = value;
            }

            get
            {
                return _width;
            }
        }

        /// <summary>
        /// 当前实际尺寸
        /// </summary>
        public static float Height
        {
            set
            {
                _height = value;
            }

            get
            {
                return _height;
            }
        }


        /// <summary>
        /// 适配宽高比
        /// </summary>
        public static float PreferAspect
        {
            set { _preferAspect = value; }
            // This is not derived from PreferWidth and PreferHeight; it keeps whatever was last
            // assigned to it.
            get
            {
                return _preferAspect;
            }
        }
        #endregion
    }

}
