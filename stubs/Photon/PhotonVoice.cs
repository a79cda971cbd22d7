// Stand-in for Photon Voice (the pieces the scripts name; they keep no state and send no sound).
using UnityEngine;

public static class PhotonVoiceNetwork
{
    public static void Disconnect() { }
}

public class PhotonVoiceRecorder : MonoBehaviour { }

public class PhotonVoiceSpeaker : MonoBehaviour { }
