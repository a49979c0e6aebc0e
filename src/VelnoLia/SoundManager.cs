using UnityEngine;

namespace VelnoLia
{
    /// <summary>
    /// Plays the named sound effect from its list of clips.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        static SoundManager instance;

        public AudioClip[] clips;

        void Awake()
        {
            instance = this;
        }

        public static void PlaySfx(string name)
        {
            foreach (AudioClip clip in instance.clips)
            {
                if (clip.name == name) instance.GetComponent<AudioSource>().PlayOneShot(clip);
            }
        }
    }
}
