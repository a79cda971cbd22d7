// Stand-in for Realistic Car Controller V2 (RCCCarControllerV2, RCCWheelCollider): car state and a simple drive.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    [System.Serializable]
    public class Buttons
    {
        public GameObject[] InCarButtons = new GameObject[0], OutCarButtons = new GameObject[0];
        public GameObject FaceCameraToutchBad;
    }

    static readonly Color[] SmokeColors = { Color.white, Color.white, Color.black, Color.red, Color.blue, Color.green, Color.yellow, Color.gray };

    public WheelCollider FrontLeftWheelCollider, FrontRightWheelCollider, RearLeftWheelCollider, RearRightWheelCollider;
    public Transform FrontLeftWheelTransform, FrontRightWheelTransform, RearLeftWheelTransform, RearRightWheelTransform;
    public WheelCollider[] allWheelColliders;
    public List<ParticleSystem> _wheelSlipAsphalt = new List<ParticleSystem>();
    public GameObject chassis;
    public Light[] headLights = new Light[0];
    public bool headLightsOn;
    public Transform SteeringWheel, SpeedNCar, RbmNCar;
    public bool canControl = true, engineRunning = true;
    public int currentGear, totalGears = 6;
    public float speed, maxspeed = 200;
    public int SmokeColorNumber;
    public float CamberValue;
    public Buttons UIButtons = new Buttons();
    public string DecalsDeta = "", WheelsDeta = "";

    // The local player's car: always offline; in a room, when this client owns the car's PhotonView.
    public bool IsMinex => !PhotonNetwork.inRoom || GetComponent<PhotonView>().isMine;

    void Awake()
    {
        allWheelColliders = new[] { FrontLeftWheelCollider, FrontRightWheelCollider, RearLeftWheelCollider, RearRightWheelCollider };
        if (_wheelSlipAsphalt.Count == 0)
            foreach (WheelCollider w in allWheelColliders)
            {
                GameObject smoke = new GameObject("WheelSlip");
                smoke.transform.SetParent(w.transform, false);
                _wheelSlipAsphalt.Add(smoke.AddComponent<ParticleSystem>());
            }
    }

    void Update()
    {
        if (canControl && engineRunning)
        {
            speed = Mathf.Lerp(speed, Input.GetAxis("Vertical") * maxspeed, Time.deltaTime);
            transform.Rotate(0, Input.GetAxis("Horizontal") * speed * Time.deltaTime, 0);
            transform.position += transform.forward * (speed / 3.6f * Time.deltaTime);
        }
        foreach (Light l in headLights)
            l.enabled = headLightsOn;
        UpdateWheels();
    }

    // Puts each wheel model at its collider, tilted by the camber (left wheels +, right wheels -).
    public void UpdateWheels()
    {
        WheelCollider[] colliders = { FrontLeftWheelCollider, FrontRightWheelCollider, RearLeftWheelCollider, RearRightWheelCollider };
        Transform[] wheels = { FrontLeftWheelTransform, FrontRightWheelTransform, RearLeftWheelTransform, RearRightWheelTransform };
        for (int i = 0; i < 4; i++)
        {
            wheels[i].position = colliders[i].transform.position;
            wheels[i].rotation = colliders[i].transform.rotation * Quaternion.Euler(0, 0, i % 2 == 0 ? CamberValue : -CamberValue);
        }
    }

    bool engineStarting;

    // Starting takes a moment (to the end of the frame); a call while the engine is starting changes nothing.
    public void KillOrStartEngine()
    {
        if (engineStarting) return;
        if (engineRunning) engineRunning = false;
        else StartCoroutine(StartEngine());
    }

    IEnumerator StartEngine()
    {
        engineStarting = true;
        yield return new WaitForEndOfFrame();
        engineStarting = false;
        engineRunning = true;
    }

    public void GearManual(int gear)
    {
        currentGear = Mathf.Clamp(gear, 0, totalGears);
    }

    // Colour n of the smoke buttons (counted from 1; 0 is the default white).
    public void SetSmokeColor(int n)
    {
        SmokeColorNumber = n;
        foreach (ParticleSystem p in _wheelSlipAsphalt)
            p.startColor = SmokeColors[Mathf.Clamp(n, 0, SmokeColors.Length - 1)];
    }

    public void enableSmokeForGarage(bool on)
    {
        foreach (ParticleSystem p in _wheelSlipAsphalt)
        {
            if (on) p.Play(); else p.Stop();
        }
    }

    public void CamberWheelsValue(float camber)
    {
        CamberValue = camber;
        UpdateWheels();
    }
}

// Per-wheel collider: values(type) ignores the wheel type, as no grip is modelled.
public class RCCWheelCollider : MonoBehaviour
{
    public IEnumerator values(int wheelsType)
    {
        yield break;
    }
}
