using UnityEngine;

/// <summary>
/// Has no behaviour; the component is only a marker.
/// </summary>
public class FaceCameraToutsh : MonoBehaviour
{
    public FaceCameraToutsh()
    {

    }
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
