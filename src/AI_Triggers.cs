/*
 * Deactivates this object when it enters a collider tagged DestroyAI.
 */
using UnityEngine;

public class AI_Triggers : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "DestroyAI")
        {
            gameObject.SetActive(false);
        }
    }
}
