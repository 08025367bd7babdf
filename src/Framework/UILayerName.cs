/*
 * Integer ids for the UI layers, used as array indexes by UILayerFcatory and UILayerManager;
 * AllName lists every id in order.
 */
namespace Framework
{
    public class UILayerName
    {
        /// <summary>
        /// These ids index arrays, so they must stay 0-based and contiguous.
        /// </summary>
        public const int SceneMovie = 0;
        public const int Base = 1;
        public const int View = 2;
        public const int Top = 3;
        public const int Tips = 4;
        public const int Mask = 5;
        public const int Warn = 6;

        public static readonly int[] AllName = new int[]{
            SceneMovie,
            Base,
            View,
            Top,
            Tips,
            Mask,
            Warn
        };
    } 
}
