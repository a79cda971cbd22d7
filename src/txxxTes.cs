using UnityEngine;

public class txxxTes : MonoBehaviour {
    /// <summary>
    /// Nullable, so it stays null until something assigns it.
    /// </summary>
    public int? xmxmx;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

    void xmxss(int x)
    {

    }
}
