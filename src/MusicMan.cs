/*
 * Moves through Clips by step, wrapping both ways, and plays the result: from 0 with three clips,
 * step -1 gives 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicMan : MonoBehaviour
{
    public List<AudioClip> Clips = new List<AudioClip>();
    int current;

    public void NextOrBack(int step)
    {
        current = ((current + step) % Clips.Count + Clips.Count) % Clips.Count;
        AudioSource source = GetComponent<AudioSource>();
        source.clip = Clips[current];
        source.Play();
    }
}
