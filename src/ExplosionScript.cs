/*
 * Plays one randomly picked explosion sound when enabled, then deactivates the object once its
 * particles and audio have both finished.
 */
using UnityEngine;

public class ExplosionScript : MonoBehaviour
{
    public AudioClip bigExplosion;
    public AudioClip crashExplosion;
    private AudioSource audioSource;
    private bool soundPlayed;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    private void OnEnable()
    {
        // Resetting here rather than in Awake lets a deactivated object be re-enabled and play a
        // new sound.
        soundPlayed = false;
    }

    // Update is called once per frame
    private void Update()
    {
        if (!soundPlayed)
        {
            audioSource.pitch = Random.Range(Constants.explosionLowPitchRange, Constants.explosionHighPitchRange);
            // The saved sound volume scales the random volume; with no saved value the factor is
            // 1.
            float vol = Random.Range(Constants.explosionLowVolRange, Constants.explosionHighVolRange) * PlayerPrefs.GetFloat("sound volume", 1.0f);
            // The int overload excludes its upper bound, so this picks 0 or 1 with equal chance.
            if (Random.Range(0, 2) == 0)
            {
                audioSource.PlayOneShot(bigExplosion, vol);
            } else
            {
                audioSource.PlayOneShot(crashExplosion, vol);
            }
            soundPlayed = true;
        }

        // Waits for both particles and sound so neither is cut off.
        if (!gameObject.GetComponent<ParticleSystem>().IsAlive() && !audioSource.isPlaying)
        {
            destroyObject();
        }
    }

    private void destroyObject()
    {
        gameObject.SetActive(false);
    }
}
