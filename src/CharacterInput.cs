/*
 * Plain data holder: a SyncPos flag, true by default, and an interior camera.
 */
using UnityEngine;

public class CharacterInput : MonoBehaviour
{
    public bool SyncPos = true;
    public GameObject InteriorCam;
}
