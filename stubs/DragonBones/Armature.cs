// Stand-in for the DragonBones runtime (DragonBones.Armature, Slot, Animation): an armature built
// from its data has its slots and animations by name; its animation plays by frames as the clock
// advances it and tells its proxy of each loop's end and of the play's end.
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public class Armature : IAnimatable
    {
        public readonly ArmatureData armatureData;
        public readonly Animation animation;
        public UnityArmatureComponent proxy;
        private readonly List<Slot> _slots = new List<Slot>();
        private WorldClock _clock;

        public Armature(ArmatureData armatureData)
        {
            this.armatureData = armatureData;
            animation = new Animation(this);
        }

        public WorldClock clock
        {
            get { return _clock; }
            set
            {
                if (_clock == value)
                {
                    return;
                }

                if (_clock != null)
                {
                    var oldClock = _clock;
                    _clock = null;
                    oldClock.Remove(this);
                }

                _clock = value;
                if (value != null)
                {
                    value.Add(this);
                }
            }
        }

        public List<Slot> GetSlots()
        {
            return _slots;
        }

        public Slot GetSlot(string name)
        {
            return _slots.Find(slot => slot.name == name);
        }

        internal void AddSlot(Slot slot)
        {
            slot.armature = this;
            _slots.Add(slot);
        }

        /// <summary>
        /// Only the animation advances here; the runtime's armature also updates its bones,
        /// constraints and slots on each advance.
        /// </summary>
        public void AdvanceTime(float passedTime)
        {
            animation.AdvanceTime(passedTime);
        }

        public void Dispose()
        {
            clock = null;
            proxy = null;
        }

        internal void DispatchEvent(string type)
        {
            if (proxy != null)
            {
                proxy.DispatchDBEvent(type, new EventObject { type = type });
            }
        }
    }

    public class Slot
    {
        public string name;
        public Armature armature;
        public int displayIndex;
        public readonly List<DisplayData> displayDatas = new List<DisplayData>();
        public GameObject display;
        public Material material;

        public DisplayData displayData
        {
            get { return displayIndex >= 0 && displayIndex < displayDatas.Count ? displayDatas[displayIndex] : null; }
        }

        /// <summary>
        /// Puts the display at the index, or at the current index when it is negative.
        /// </summary>
        public void ReplaceDisplayData(DisplayData value, int index)
        {
            if (index < 0)
            {
                index = displayIndex < 0 ? 0 : displayIndex;
            }

            while (displayDatas.Count <= index)
            {
                displayDatas.Add(null);
            }

            displayDatas[index] = value;
        }
    }

    public class Animation
    {
        private readonly Armature _armature;
        private AnimationData _animationData;
        private float _time;
        private int _playTimes;
        private int _currentPlayTimes;

        internal Animation(Armature armature)
        {
            _armature = armature;
        }

        public bool isPlaying { get; private set; }

        public bool isCompleted { get; private set; }

        public string lastAnimationName
        {
            get { return _animationData != null ? _animationData.name : null; }
        }

        /// <summary>
        /// Plays an animation from its first frame; playTimes 0 loops for ever and a negative
        /// value takes the play times of the data. An unknown name plays nothing.
        /// </summary>
        public void Play(string animationName = null, int playTimes = -1)
        {
            var animations = _armature.armatureData.animations;
            // An empty name always takes the default animation here, and nothing is returned. The
            // runtime's Play resumes or replays the last animation state when there is one, and it
            // returns that state.
            if (string.IsNullOrEmpty(animationName))
            {
                animationName = _armature.armatureData.defaultAnimation;
            }

            AnimationData animationData;
            if (animationName == null || !animations.TryGetValue(animationName, out animationData))
            {
                return;
            }

            _animationData = animationData;
            _playTimes = playTimes < 0 ? (int)animationData.playTimes : playTimes;
            _currentPlayTimes = 0;
            _time = 0;
            isPlaying = true;
            isCompleted = false;
        }

        internal void AdvanceTime(float passedTime)
        {
            if (!isPlaying)
            {
                return;
            }

            _time += passedTime;
            float duration = (float)_animationData.frameCount / _armature.armatureData.frameRate;
            if (duration <= 0)
            {
                isPlaying = false;
                isCompleted = true;
                _armature.DispatchEvent(EventObject.COMPLETE);
                return;
            }

            while (isPlaying && _time >= duration)
            {
                _time -= duration;
                _currentPlayTimes++;
                if (_playTimes > 0 && _currentPlayTimes >= _playTimes)
                {
                    _time = duration;
                    isPlaying = false;
                    isCompleted = true;
                }

                _armature.DispatchEvent(EventObject.LOOP_COMPLETE);
                if (isCompleted)
                {
                    _armature.DispatchEvent(EventObject.COMPLETE);
                }
            }
        }
    }
}
