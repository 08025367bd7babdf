using UnityEngine;

namespace DragonBones
{
	/// <summary>
	/// - The draw order pattern.
	/// @see #DragonBones.Slot
	/// @version DragonBones 3.0
	/// @language en_US
	/// </summary>
	/// <summary>
	/// - 渲染顺序模式。
	/// @see #DragonBones.Slot
	/// @version DragonBones 3.0
	/// @language zh_CN
	/// </summary>
	public enum SortingMode
	{
		SortByZ,
		SortByOrder
	}

	/// <summary>
	/// - Offset mode.
	/// @version DragonBones 4.5
	/// @language en_US
	/// </summary>
	/// <summary>
	/// - 偏移模式。
	/// @version DragonBones 4.5
	/// @language zh_CN
	/// </summary>
	public enum OffsetMode
	{
		None,
		Additive,
		Override
	}

	/// <summary>
	/// - The bounding box type.
	/// @see #DragonBones.RectangleData
	/// @see #DragonBones.EllipseData
	/// @see #DragonBones.PolygonData
	/// @version DragonBones 5.0
	/// @language en_US
	/// </summary>
	/// <summary>
	/// - 边界框类型。
	/// @see #DragonBones.RectangleData
	/// @see #DragonBones.EllipseData
	/// @see #DragonBones.PolygonData
	/// @version DragonBones 5.0
	/// @language zh_CN
	/// </summary>
	public enum BoundingBoxType
	{
		/// <summary>
		/// None is -1 so the real kinds count from zero: Rectangle 0, Ellipse 1, Polygon 2.
		/// </summary>
		None = -1,
		Rectangle,
		Ellipse,
		Polygon
	}

	/// <summary>
	/// - The display type.
	/// @version DragonBones 4.5
	/// @language en_US
	/// </summary>
	/// <summary>
	/// - 显示对象类型。
	/// @version DragonBones 4.5
	/// @language zh_CN
	/// </summary>
	public enum DisplayType
	{
		/// <summary>
		/// Image is 0, Armature 1, Mesh 2, BoundingBox 3; inserting a member renumbers those after
		/// it.
		/// </summary>
		None = -1,
		Image,
		Armature,
		Mesh,
		BoundingBox
	}

	/// <summary>
	/// - The animation tween easing type.
	/// @version DragonBones 3.0
	/// @language en_US
	/// </summary>
	/// <summary>
	/// - 动画补间缓动类型。
	/// @version DragonBones 3.0
	/// @language zh_CN
	/// </summary>
	public enum TweenType
	{
		None,
		Line,
		Curve,
		QuadIn,
		QuadOut,
		QuadInOut
	}

	public enum TweenState
	{
		None,
		Once,
		Always
	}

	public delegate void ListenerDelegate<T>(string type, T eventObject);

	/// <summary>
	/// @private
	/// </summary>
	public interface IAnimatable
	{
		void AdvanceTime(float passedTime);
		WorldClock clock { get; set; }
	}

	/// <summary>
	/// @private
	/// </summary>
	internal enum OutCode
	{
		/// <summary>
		/// Bit flags: each side has its own bit, so a point beyond two edges carries both, e.g.
		/// Left | Top = 5. InSide is zero, meaning no edge bit is set.
		/// </summary>
		InSide = 0,
		Left = 1,
		Right = 2,
		Top = 4,
		Bottom = 8
	}
}
