using UnityEngine;

namespace MainGame
{
    /// <summary>
    /// Holds the game's clips and plays the sound effects once on its effects source.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        public static AudioManager instance;

        [Header("Sources")]
        [SerializeField] AudioSource sfxSource;
        public AudioSource musicSource_Interlude;

        [Header("Clips")]
        public AudioClip crystal;
        public AudioClip trump;
        public AudioClip dash;
        public AudioClip jump;
        public AudioClip secret_Reveal;

        void Awake()
        {
            instance = this;
        }

        public void PlaySFX(AudioClip clip)
        {
            sfxSource.PlayOneShot(clip);
        }
    }
}
