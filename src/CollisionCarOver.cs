/*
 * Holds one public IsTrigger flag, true by default, and no behaviour.
 */
using UnityEngine;
using CnControls;
using PathologicalGames;

public class CollisionCarOver : MonoBehaviour
{
    public bool IsTrigger = true;

}
