using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Plays sounds loaded through ResManager on one AudioSource. A clip stays retained once loaded.
    /// </summary>
    public class AudioManager : MonoSingleton<AudioManager>
    {
        private AudioSource _audioSource;

        public override void Awake()
        {
            base.Awake();
            _audioSource = gameObject.AddComponent<AudioSource>();
        }

        public void PlaySound(string path)
        {
            ResManager.instance.Load(path, ResStorageType.Local, OnSoundLoaded);
        }

        private void OnSoundLoaded(YResource resource)
        {
            resource.Retain();
            _audioSource.PlayOneShot(resource.GetAsset<AudioClip>());
        }
    }
}
