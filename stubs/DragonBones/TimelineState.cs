// Stand-in for the DragonBones runtime (DragonBones.BoneTimelineState, SlotTimelineState,
// ConstraintTimelineState): the timeline states the project's pool entries hold; nothing is called
// on them.
namespace DragonBones
{
    public class BoneTimelineState
    {
    }

    public class SlotTimelineState
    {
    }

    public class ConstraintTimelineState
    {
    }
}
