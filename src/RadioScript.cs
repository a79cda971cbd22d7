/*
 * Forwards next-track requests to the MusicMan found by the Music tag at start. It toggles music
 * mute by setting the Musicvolume mixer parameter to -70 and back to the saved Musicvolume
 * preference.
 */
using UnityEngine;
using UnityEngine.Audio;

public class RadioScript : MonoBehaviour
{
    MusicMan musicMan;
    public GameObject MuteIcon;
    public AudioMixer Musicx;
    bool IsMute = false;
    void Start()
    {
        if (GameObject.FindGameObjectWithTag("Music") != null)
        {
            musicMan = GameObject.FindGameObjectWithTag("Music").GetComponent<MusicMan>();
        }
    }

    public void Next()
    {
        // musicMan is left unset if no Music-tagged object existed when Start ran.
        musicMan.NextOrBack(1);
    }

    public void MuteSounds()
    {
        if (!IsMute)
        {
            MuteIcon.SetActive(true);
            Musicx.SetFloat("Musicvolume", -70);
            IsMute = true;
        }
        else
        {
            MuteIcon.SetActive(false);
            Musicx.SetFloat("Musicvolume", (PlayerPrefs.GetFloat("Musicvolume")));
            IsMute = false;
        }
    }
}
