/*
 * Plays looping background music from a clip list through an AudioSource it adds in Awake, and can
 * change clips with a fade-out followed by a fade-in. Its transform copies playerTarget's position
 * every frame, so the sound source moves with the player.
 */
using UnityEngine;
using System.Collections;

namespace Common
{
    public class JukeBox : MonoBehaviour
    {
        public AudioClip[] audioClips;
        public GameObject playerTarget;

        private AudioSource _audioSource;
        private AudioClip _nowClip;

        public float defaultVolume = 1.0f;
        public float fadeSec = 1.0f;

        public void FadePlay(int no)
        {
            // Calling this again while a fade is running starts a second coroutine that changes
            // the same volume.
            StartCoroutine(CorFadePlay(no));
        }

        public void Play(int no)
        {
            // no indexes audioClips directly, so an out-of-range value throws.
            AudioClip clip = audioClips[no];
            _audioSource.clip = clip;
            _audioSource.loop = true;
            _audioSource.Play();
        }

        public void Stop()
        {
            _audioSource.Stop();
        }

        private IEnumerator CorFadePlay(int no)
        {
            //フェードアウト
            float nowVolume = _audioSource.volume;

            // Steps every 0.1 s: with fadeSec 1 there are 10 steps, and a starting volume of 1
            // drops by 0.1 each step.
            float nextCallsec = 0.1f;
            float oneSec = fadeSec / nextCallsec;
            float oneSecVol = nowVolume / oneSec;

            for (float i = 0; i < fadeSec; i += nextCallsec)
            {
                _audioSource.volume -= oneSecVol;
                yield return new WaitForSeconds(nextCallsec);
            }

            // Sets the exact end value, since the summed float steps need not land on zero.
            _audioSource.volume = 0.0f;

            Play(no);

            //ふぇーどing
            for (float i = 0; i < fadeSec; i += nextCallsec)
            {
                // Rises by the same step size used for the fade-out, then is set to defaultVolume,
                // which can differ from the volume before the fade.
                _audioSource.volume += oneSecVol;
                yield return new WaitForSeconds(nextCallsec);
            }
            _audioSource.volume = defaultVolume;
        }

        private void Awake()
        {
            _audioSource = gameObject.AddComponent<AudioSource>();
            _audioSource.volume = defaultVolume;
        }

        private void Start()
        {
        }

        private void Update()
        {
            transform.position = playerTarget.transform.position;
        }

    }
}
