/*
 * Persists a car's paint, rim and suspension settings, and its text and plate settings, as JSON
 * strings in PlayerPrefs under a key the caller chooses. The loaders either read that key or, when
 * IsOnline is true, treat the argument as the JSON itself. saveColore writes a flat dictionary
 * whose keys match MySaveColor's property names, which lets LoadsavedColore map the values back.
 */
using UnityEngine;
using Newtonsoft.Json;

using System.Collections.Generic;
namespace SaveMyGameData
{
    public class ColorSaveData : MonoBehaviour
    {
        /// <summary>
        /// Each colour channel is stored as its own float. The rim colour keeps only R, G and B, so
        /// its alpha is not saved.
        /// </summary>
        public void saveColore(string carName, Color carColorx, float rim, float Drifting, float Glossiness, Color RimColor,
            float RimGlossiness, float FontSus, float RearSus, float GearIs, float IsBalon, float frontBump, float rearBump)
        {
            Dictionary<string, float> Values = new Dictionary<string, float>();
            Values.Add("CarColor_R", carColorx.r);
            Values.Add("CarColor_G", carColorx.g);
            Values.Add("CarColor_B", carColorx.b);
            Values.Add("CarColor_A", carColorx.a);

            Values.Add("CarRimx", rim);

            Values.Add("Drifting", Drifting);
            Values.Add("Glossiness", Glossiness);
            Values.Add("RimColor_R", RimColor.r);
            Values.Add("RimColor_G", RimColor.g);
            Values.Add("RimColor_B", RimColor.b);
            Values.Add("RimGlossiness", RimGlossiness);
            Values.Add("FontSus", FontSus);
            Values.Add("RearSus", RearSus);
            Values.Add("GearIs", GearIs);
            Values.Add("IsBalon", IsBalon);
            Values.Add("frontBump", frontBump);
            Values.Add("rearBump", rearBump);

            string json = JsonConvert.SerializeObject(Values);
            PlayerPrefs.SetString(carName, json);
            Debug.Log(json);
        }
        public void SaveTexting()
        {

        }
        public MySaveColor LoadsavedColore(string MyxC, bool IsOnline)
        {
            // Online text skips the length check that stored text gets below.
            if (IsOnline)
            {
                MyxC = MyxC;
            }
            else
            {
                MyxC = PlayerPrefs.GetString(MyxC);
                // Stored strings shorter than 10 characters return null instead of being parsed.
                if (MyxC.Length < 10)
                {
                    return null;
                }
            }
            // Newtonsoft.Json ignores JSON keys that MySaveColor lacks by default, and any key
            // that is absent leaves its property at 0.
            MySaveColor Sys = JsonConvert.DeserializeObject<MySaveColor>(MyxC);
            return Sys;
        }
        /// <summary>
        /// The parameter type is the SaveTexting class defined below, not the empty method of the
        /// same name. SetString replaces any earlier value, so this key must differ from the one
        /// saveColore uses.
        /// </summary>
        public void CarSaveText(string CarName, SaveTexting saveTexting)
        {
            string json = JsonConvert.SerializeObject(saveTexting);
            PlayerPrefs.SetString(CarName, json);
        }
        /// <summary>
        /// Unlike LoadsavedColore, both the online and stored paths require at least 10 characters
        /// before parsing.
        /// </summary>
        public SaveTexting LoadCarText(string SavedText, bool IsOnline)
        {
            if (IsOnline)
            {
                if (SavedText.Length < 10)
                {
                    return null;
                }
            }
            else
            {
                SavedText = PlayerPrefs.GetString(SavedText);
                if (SavedText.Length < 10)
                {
                    return null;
                }
            }
           
            SaveTexting Sys = JsonConvert.DeserializeObject<SaveTexting>(SavedText);
            return Sys;

        }
    }
    public class MySaveColor
    {
        public float CarColor_R { get; set; }
        public float CarColor_G { get; set; }
        public float CarColor_B { get; set; }
        public float CarColor_A { get; set; }

        public float CarRimx { get; set; }

        public float Drifting { get; set; }
        public float Glossiness { get; set; }

        public float RimColor_R { get; set; }
        public float RimColor_G { get; set; }
        public float RimColor_B { get; set; }
        public float RimGlossiness { get; set; }
        public float FontSus { get; set; }
        public float RearSus { get; set; }
        public float GearIs { get; set; }
        public float IsBalon { get; set; }
        public float frontBump { get; set; }
        public float rearBump { get; set; }

    }
    public class SaveTexting
    {
        public string FrontText { get; set; }
        public string RearText { get; set; }
        public string rearCarNumberAR { get; set; }
        public string rearCarNumberEN { get; set; }
        public string rearCarCharAR { get; set; }
        public string rearCarCharEN { get; set; }
        public string STextWindowsColor { get; set; }
        public string LightColor { get; set; }
    }
}
