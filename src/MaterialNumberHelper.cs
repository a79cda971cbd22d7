/*
 * Stores a single public integer, MaterialNumber, on its GameObject.
 */
using UnityEngine;

public class MaterialNumberHelper : MonoBehaviour
{
    public int MaterialNumber;
}
