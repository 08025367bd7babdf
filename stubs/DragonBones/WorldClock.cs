// Stand-in for the DragonBones runtime (DragonBones.WorldClock): advances the armatures added to it;
// the shared clock is advanced by Time.deltaTime every engine frame.
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public class WorldClock
    {
        public static readonly WorldClock clock = new WorldClock();

        private readonly List<IAnimatable> _animatables = new List<IAnimatable>();

        static WorldClock()
        {
            EngineLoop.onFrame += () => clock.AdvanceTime(Time.deltaTime);
        }

        /// <summary>
        /// Passes time as given; the runtime's clock also applies its timeScale and takes a
        /// negative value as elapsed time.
        /// </summary>
        public void AdvanceTime(float passedTime)
        {
            foreach (var animatable in _animatables.ToArray())
            {
                if (animatable.clock == this)
                {
                    animatable.AdvanceTime(passedTime);
                }
            }
        }

        public void Add(IAnimatable value)
        {
            if (!_animatables.Contains(value))
            {
                _animatables.Add(value);
                value.clock = this;
            }
        }

        public void Remove(IAnimatable value)
        {
            if (_animatables.Remove(value))
            {
                value.clock = null;
            }
        }
    }
}
