using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Turns this object every frame to match the camera's orientation, so a car's UI stays readable.
/// </summary>
public class CameraFacingBillboard : MonoBehaviour
{

    public Camera m_Camera;
    public bool amActive = false;
    public bool autoInit = false;
    private GameObject myContainer;
    public RectTransform CanRec;
    void Awake()
    {
        // In scene "1_gameUi" all setup is skipped. CanRec and the camera then come only from the
        // inspector.
        if (Application.loadedLevelName != "1_gameUi")
        {
            CanRec = gameObject.GetComponent<RectTransform>();

            // With autoInit, only the owning client's copy takes Camera.main and activates.
            if (autoInit)
            {
                if (GetComponent<PhotonView>() != null)
                {
                    if (GetComponent<PhotonView>().isMine)
                    {
                        this.m_Camera = Camera.main;
                        this.amActive = true;
                    }
                }

            }
        }
    }
    public void Scalx()
    {
        CanRec.localScale = new Vector3(2.8f, 2.8f, 2.8f);
    }
    public void Scaly()
    {
        CanRec.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }


    void Update()
    {
        if (amActive)
        {
            // Forward points along the camera's forward vector, with up matching the camera's up, so
            // the UI faces the camera. m_Camera must be set whenever amActive is true.
            this.gameObject.transform.LookAt(this.gameObject.transform.position + m_Camera.transform.rotation * Vector3.forward,
                m_Camera.transform.rotation * Vector3.up);
        }
    }

}
