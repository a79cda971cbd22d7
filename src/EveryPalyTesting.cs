/*
 * Wraps Everyplay's recording calls for UI buttons: start, pause and resume, plus a stop that then
 * plays back the last clip.
 */
using UnityEngine;

public class EveryPalyTesting : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void StartRecoring()
    {
        Everyplay.StartRecording();
    }


    /// <summary>
    /// Stops first, so PlayLastRecording gets the clip that just ended.
    /// </summary>
    public void endRecording()
    {
        Everyplay.StopRecording();
        Everyplay.PlayLastRecording();
    }

    public void PauseRecording()
    {
        Everyplay.PauseRecording();
    }
    public void ResumeRecording()
    {
        Everyplay.ResumeRecording();
    }

    void EditVideo()
    {
        Everyplay.PlayLastRecording();
    }

    void ShareVideo()
    {
        Everyplay.ShowSharingModal();
    }
}
