/*
 * Unity component with no behaviour; its public GameObject fields are serialized, so the Inspector
 * can set them.
 */
using UnityEngine;

public class xmxCALL : MonoBehaviour {

	public GameObject[] objectsx;
	public GameObject Player;
}
