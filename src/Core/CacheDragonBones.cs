/*
 * Holds three record types, each pairing a name with a DragonBones timeline state and an inUse
 * flag; GlobalCache keeps a static list of each.
 */
using DragonBones;

namespace Core
{
    public class CacheBoneTimeline
    {
        public string name;
        public BoneTimelineState boneTimelineState;
        public bool inUse;
    }

    public class CacheSlotTimeline
    {
        public string name;
        public SlotTimelineState slotTimelineState;
        public bool inUse;
    }

    public class CacheConstraintTimeline
    {
        public string name;
        public ConstraintTimelineState constraintTimelineState;
        public bool inUse;
    }
}
