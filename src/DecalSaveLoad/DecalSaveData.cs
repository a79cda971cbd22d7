/*
 * Saves and loads per-car customisation as JSON in PlayerPrefs through Newtonsoft.Json: either a
 * list of decal placements or one set of wheel and colour settings, each under a key the caller
 * chooses. The load methods read that key from PlayerPrefs, or, when isMinex is true, treat the
 * argument itself as the JSON text. They then return null for short strings before deserialising.
 */
using UnityEngine;
using Newtonsoft.Json;

using System.Collections.Generic;
namespace DecalSaveLoad
{
    public class DecalSaveData : MonoBehaviour
    {
        public void serializeDecalS(string CarName, List<Decalsserialization> DecalsList)
        {
            string json = JsonConvert.SerializeObject(DecalsList);
            PlayerPrefs.SetString(CarName, json);
            print(json);
        }
        /// <summary>
        /// SetString replaces any earlier value under CarName, so wheel data needs a different key
        /// from the car's decal list.
        /// </summary>
        public void serializeWheels(string CarName, Wheelserialization Wheelserializ)
        {
            string json = JsonConvert.SerializeObject(Wheelserializ);
            PlayerPrefs.SetString(CarName, json);
            print(json);
        }

        public Wheelserialization DeserializeWheels(string CarName, bool isMinex)
        {
            if (!isMinex)
            {
                CarName = PlayerPrefs.GetString(CarName);
            }
            // Strings of 100 characters or fewer give null without being parsed.
            if (CarName.Length > 100)
            {
                Wheelserialization SavedDecals = JsonConvert.DeserializeObject<Wheelserialization>(CarName);
                return SavedDecals;
            }
            else
            {
                return null;
            }
        }

        public List<Decalsserialization> DeSerializeDecals(string CarName, bool isMinex)
        {
            if (!isMinex)
            {
                CarName = PlayerPrefs.GetString(CarName);
            }
            // The decal threshold is only 10 characters. An empty list serialises to the 2
            // characters [], so saving no decals also loads back as null.
            if (CarName.Length > 10)
            {
                List<Decalsserialization> SavedDecals = JsonConvert.DeserializeObject<List<Decalsserialization>>(CarName);
                return SavedDecals;
            }
            else
            {
                return null;
            }
        }
    }
    /// <summary>
    /// Plain data for one decal, serialised by Newtonsoft.Json through its public properties. The
    /// colour is held as a string and the image as an integer.
    /// </summary>
    public class Decalsserialization
    {
        public Vector3 DecalPos { get; set; }
        public Quaternion DecalRot { get; set; }
        public Vector3 DecalScale { get; set; }
        public string DecalColor { get; set; }
        public int DecalImage { get; set; }

        public Decalsserialization(Vector3 DecalPosx, Quaternion DecalRotx, Vector3 DecalScalex, string DecalColorx, int DecalImagex)
        {
            DecalPos = DecalPosx;
            DecalRot = DecalRotx;
            DecalScale = DecalScalex;
            DecalColor = DecalColorx;
            DecalImage = DecalImagex;
        }
    }
    /// <summary>
    /// Wheel and colour settings stored as one JSON object. Several settings are packed two to a
    /// Vector2.
    /// </summary>
    public class Wheelserialization
    {
        public Vector2 SwapWheelsFrontRear { get; set; }
        public Vector2 FrontRearWheelWidth { get; set; }
        public Vector2 FrontRearrimsize { get; set; }
        public Vector2 FrontRearprofile { get; set; }
        public Vector2 FrontRearWheelCollider { get; set; }
        public Vector2 WheelAndDiskTixture { get; set; }
        public Vector2 RimNunAndCamber { get; set; }
        public string RimColor { get; set; }
        public string GlassColor { get; set; }
        private float x;
        /// <summary>
        /// Setting exactly 0, as deserialising a stored 0 does, stores 2 instead; other values pass
        /// through unchanged. The backing field starts at 0 until the setter runs.
        /// </summary>
        public float WheelCamber
        {
            get
            {
                return x;
            }

            set
            {
                if (value == 0)
                {
                    x = 2;
                }
                else
                {
                    x = value;
                }
            }
        }

        public int WheelsType { get; set; }
        public int WheelsSmokeColor { get; set; }
        public int CarInteriorNumber { get; set; }
    }
}
