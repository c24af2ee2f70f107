/*
 * Plays the game's sound effects and music from a set of inspector-assigned clips, each on its own
 * AudioSource. Start creates one child AudioSource per clip. PlaySounds maps a sound name to that
 * clip's index and either starts or stops it. Music is faded in or out by the ClipVolume
 * coroutine, while other sounds start and stop at once. The per-clip counter in fadesStarted is
 * shared by all running fades, so a fade-out can tell that a newer fade of the same clip has
 * begun.
 */
using UnityEngine;
using System.Collections;

public class GlobalSounds : MonoBehaviour {

    public AudioClip[] shortSounds;
    private AudioSource[] shortSoundsSources;
    private int[] fadesStarted;     // a fade-out gives way to a later fade of its clip

    private bool testingSound;

    // Use this for initialization
    void Start () {
        
        // Index i of both arrays belongs to shortSounds[i], so the clip order set in the inspector
        // must match the ids chosen in PlaySounds (0 to 13); with fewer clips, a higher id would
        // index past the end of the array.
        shortSoundsSources = new AudioSource[shortSounds.Length];
        fadesStarted = new int[shortSounds.Length];
        for (int i = 0; i < shortSounds.Length; i++)
        {
            // Each clip gets its own child object and source, so several sounds can play together
            // and each one can be stopped or faded alone.
            GameObject audioEffect = new GameObject("AudioPlayer");
            audioEffect.transform.parent = this.gameObject.transform;
            shortSoundsSources[i] = (AudioSource)audioEffect.AddComponent("AudioSource");
            shortSoundsSources[i].clip = shortSounds[i];
        }
    }

    // Update is called once per frame
    void Update () {
        if (testingSound == false)
        {
            testingSound = true;
        }
    }

    /// <summary>
    /// With turnOn true the named sound starts; with false it stops, and music is faded down
    /// instead of cut.
    /// </summary>
    public void PlaySounds(string soundToPlay, bool turnOn = true)
    {
        int id = -1;
        bool isMusic = false;
        bool isLooped = false;
        float maxVol = 1f;
        if (turnOn == true)
        {
            switch (soundToPlay)
            {
                case ("sndSideBoxBlorp"):
                    id = 0;
                    break;
                case ("sndMysticalObj"):
                    id = 1;
                    isMusic = true;
                    isLooped = true;
                    break;
                case ("sndThiefyBorrow"):
                    id = 2;
                    break;
                case ("sndHealerHeal"):
                    id = 3;
                    break;
                case ("sndBardAttack"):
                    id = 4;
                    break;
                case ("sndSideBoxF"):
                    id = 5;
                    break;
                case ("sndSideBoxT"):
                    id = 6;
                    break;
                case ("sndSideBoxB"):
                    id = 7;
                    break;
                case ("sndSideBoxH"):
                    id = 8;
                    break;
                case ("sndOpening"):
                    id = 9;
                    isMusic = true;
                    isLooped = true;
                    break;
                case ("sndCharCreate"):
                    id = 10;
                    isMusic = true;
                    isLooped = true;
                    break;  
                case ("sndScene1BG"):
                    id = 11;
                    isMusic = true;
                    isLooped = true;
                    break;
                case ("sndOverviewBG"):
                    id = 12;
                    isMusic = true;
                    isLooped = true;
                    maxVol = 0.7f;
                    break;
                case ("sndBattleBG"):
                    id = 13;
                    isMusic = true;
                    isLooped = true;
                    maxVol = 0.7f;
                    break;
                default:
                    break;
            }
            // A name with no matching case leaves id at -1, so the call does nothing.
            if (id != -1)
            {
                shortSoundsSources[id].Play();
                if (isLooped)
                {
                    shortSoundsSources[id].loop = true;
                }
                else
                {
                    shortSoundsSources[id].loop = false;
                }
                if (isMusic)
                {
                    // Play has already started the clip, and the fade sets its volume from zero
                    // upward in the same frame, so music is heard rising from silence toward
                    // maxVol.
                    StartCoroutine(ClipVolume(id, true, 3.2f, maxVol));
                }
            }
        }
        else
        {
            // This table repeats the ids and maxVol values from the start branch, because a
            // fade-out begins at that sound's maxVol; isLooped is set here but not read in this
            // branch.
            switch (soundToPlay)
            {
                case ("sndSideBoxBlorp"):
                    id = 0;
                    break;
                case ("sndMysticalObj"): 
                    id = 1;
                    isMusic = true;
                    break;
                case ("sndThiefyBorrow"):
                    id = 2;
                    break;
                case ("sndHealerHeal"):
                    id = 3;
                    break;
                case ("sndBardAttack"):
                    id = 4;
                    break;
                case ("sndSideBoxF"):
                    id = 5;
                    break;
                case ("sndSideBoxT"):
                    id = 6;
                    break;
                case ("sndSideBoxB"):
                    id = 7;
                    break;
                case ("sndSideBoxH"):
                    id = 8;
                    break;
                case ("sndOpening"):
                    id = 9;
                    isMusic = true;
                    isLooped = true;
                    break;
                case ("sndCharCreate"):
                    id = 10;
                    isMusic = true;
                    isLooped = true;
                    break;
                case ("sndScene1BG"):
                    id = 11;
                    isMusic = true;
                    isLooped = true;
                    break;
                case ("sndOverviewBG"):
                    id = 12;
                    isMusic = true;
                    isLooped = true;
                    maxVol = 0.7f;
                    break;
                case ("sndBattleBG"):
                    id = 13;
                    isMusic = true;
                    isLooped = true;
                    maxVol = 0.7f;
                    break;
                default:
                    break;
            }
            if (id != -1)
            {
                // Only music fades out, over a few seconds; effects are stopped immediately.
                if (isMusic)
                {
                    StartCoroutine(ClipVolume(id, false, 2.7f, maxVol));
                }
                else
                {
                    shortSoundsSources[id].Stop();
                }
            }
            
        }
    }

    /// <summary>
    /// Fades volume in two phases: slowly below 0.2, then five times faster. For example, with
    /// fadeSpeed 3.2 the first phase climbs 0.064 per second and takes about 3.1 s; the second
    /// climbs 0.32 per second, so it reaches 0.7 in about 1.6 s more. The fade-out runs the same
    /// phases in reverse.
    /// </summary>
    IEnumerator ClipVolume(int clipNumber, bool turnUp = true, float fadeSpeed = 1f, float volMax = 1f)
    {
        // Each fade takes the next number for its clip. A fade-out keeps going only while that
        // number is still the latest, so any later fade of the clip stops it. The fade-in loops do
        // not check this number.
        int thisFade = ++fadesStarted[clipNumber];
        if (turnUp == true)
        {
            float audioVolume = 0.0f;
            while (audioVolume < 0.2f)
            {
                audioVolume += 0.02f * Time.deltaTime * fadeSpeed;
                shortSoundsSources[clipNumber].volume = audioVolume;
                yield return null;
            }
            // The last step can pass volMax by up to one frame's increment before the loop ends.
            while (audioVolume < volMax)
            {
                audioVolume += 0.1f * Time.deltaTime * fadeSpeed;
                shortSoundsSources[clipNumber].volume = audioVolume;
                yield return null;
            }
        } 
        else 
        {
            // The fade-out starts from volMax, not from the source's current volume. With
            // fadeSpeed 2.7 and volMax 0.7, the drop to 0.2 takes about 1.9 s at 0.27 per second,
            // then the drop to zero takes about 3.7 s at 0.054 per second.
            float audioVolume = volMax;
            while (audioVolume > 0.2f && thisFade == fadesStarted[clipNumber])
            {
                audioVolume -= 0.1f * Time.deltaTime * fadeSpeed;
                shortSoundsSources[clipNumber].volume = audioVolume;
                yield return null;
            }
            // The condition is >= 0, so the loop takes one more step and leaves the volume just
            // below zero before stopping.
            while (audioVolume >= 0.0f && thisFade == fadesStarted[clipNumber])
            {
                audioVolume -= 0.02f* Time.deltaTime * fadeSpeed;
                shortSoundsSources[clipNumber].volume = audioVolume;
                yield return null;
            }
            // The clip is stopped only if no newer fade has taken over, so replaying a sound
            // during its fade-out does not silence the new playback.
            if (thisFade == fadesStarted[clipNumber])
                shortSoundsSources[clipNumber].Stop();
        }
    }
}
