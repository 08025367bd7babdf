// Stand-in for the DragonBones runtime (DragonBones.UnityArmatureComponent): the component showing
// an armature. Set up in a prefab with its data and armature name, it loads the data and builds the
// armature on itself when it wakes, then plays its animation.
using UnityEngine;

namespace DragonBones
{
    public class UnityArmatureComponent : DragonBoneEventDispatcher
    {
        public UnityDragonBonesData unityData;
        public string armatureName;
        public string animationName;
        private Armature _armature;

        public Armature armature
        {
            get { return _armature; }
        }

        public Animation animation
        {
            get { return _armature != null ? _armature.animation : null; }
        }

        internal void DBInit(Armature armature)
        {
            if (_armature != null)
            {
                foreach (var slot in _armature.GetSlots())
                {
                    Destroy(slot.display);
                }

                _armature.Dispose();
            }

            _armature = armature;
            _armature.proxy = this;
        }

        private void Awake()
        {
            if (unityData != null && !string.IsNullOrEmpty(armatureName))
            {
                YBUnityFactory.factory.LoadDataSync(unityData);
                YBUnityFactory.factory.BuildArmatureComponent(armatureName, unityData.dataName, "", "", gameObject, false);
            }

            if (_armature != null && !string.IsNullOrEmpty(animationName))
            {
                _armature.animation.Play(animationName);
            }
        }

        private void OnDestroy()
        {
            if (_armature != null)
            {
                _armature.Dispose();
                _armature = null;
            }
        }
    }
}
