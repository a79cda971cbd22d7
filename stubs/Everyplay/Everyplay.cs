// Stand-in for Everyplay (recording state, reported to the log)
using UnityEngine;

public static class Everyplay
{
    public static bool Recording, Paused, HasRecording;

    static void Report(string what) => Debug.Log("Everyplay: " + what);

    /// <summary>
    /// Only sets flags and logs here, while the real Everyplay captures the game screen as a video.
    /// </summary>
    public static void StartRecording()
    {
        Recording = true;
        Paused = false;
        Report("recording started");
    }

    public static void StopRecording()
    {
        HasRecording |= Recording;
        Report(Recording ? "recording stopped" : "not recording");
        Recording = Paused = false;
    }

    public static void PauseRecording()
    {
        Paused = Recording;
        Report(Paused ? "recording paused" : "not recording");
    }

    public static void ResumeRecording()
    {
        Report(Paused ? "recording resumed" : "not paused");
        Paused = false;
    }

    public static void PlayLastRecording() => Report(HasRecording ? "playing the last recording" : "no recording to play");

    public static void ShowSharingModal() => Report(HasRecording ? "sharing the last recording" : "no recording to share");
}
