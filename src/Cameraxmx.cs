using UnityEngine;
using System.Collections;

public class Cameraxmx : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {

        // Start is a coroutine, so height damping becomes 6 two seconds in.
        yield return new WaitForSeconds(2);
        Camera.main.gameObject.GetComponent<RCCCarCamera>().heightDamping = 6;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
