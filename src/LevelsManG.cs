/*
 * Builds the saved-maps list from a JSON dictionary of map name to SerializeMap lists kept in
 * PlayerPrefs under Testmapx. LoadMaps destroys the old buttons and creates one LevelsButton per
 * key, each wired back to levelsManG and given a click listener that depends on the scene.
 * Editing, loading and creating only write PlayerPrefs keys. DeleteKey rewrites the stored JSON.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using RoadSystem;
using UnityEngine.SceneManagement;
using ArabicSupport;

public class LevelsManG : MonoBehaviour
{

    public GameObject LevelsButton;
    public GameObject LevelsParint;

    /// <summary>
    /// Given to every button, so their delete, edit and load calls go to this reference.
    /// </summary>
    public LevelsManG levelsManG;
    public GameObject MapSelect;
    public GameObject creatMenu;
    /// <summary>
    /// Keyed by map name; LoadMaps replaces it with a fresh copy on each call.
    /// </summary>
    Dictionary<string, List<SerializeMap>> MyMapsD = new Dictionary<string, List<SerializeMap>>();

    void Start ()
    {
        LoadMaps();
    }
	
	void Update ()
    {

    }

    public void LoadMaps()
    {
        MyMapsD.Clear();

        // Destroy all old buttons before rebuilding the list
        foreach (RectTransform child in LevelsParint.transform)
        {
            // Destroy takes effect at the end of the frame, so the old buttons still exist while
            // the new ones are added.
            Destroy(child.gameObject);
        }

        // An empty or missing Testmapx string deserializes to null, and then no buttons are built.
        MyMapsD = JsonConvert.DeserializeObject<Dictionary<string, List<SerializeMap>>>(PlayerPrefs.GetString("Testmapx"));

       
         if (MyMapsD != null)
        {
            foreach (KeyValuePair<string, List<SerializeMap>> pair in MyMapsD)
            {

                // Instantiate the Buttons from prefab
                GameObject go = Instantiate(LevelsButton);                // instantie levelButton
                go.transform.SetParent(LevelsParint.transform, false);          // Pin it to levelsParint
                go.GetComponent<LevelsButtons>().MapNmae.text = ArabicFixer.Fix(pair.Key, false, false);          // change the name to key
                go.GetComponent<LevelsButtons>().levelsManG = levelsManG;
                go.GetComponent<LevelsButtons>().RealMapNmae = pair.Key;

                // In Online a click opens the create menu and hides the map selection and this
                // object; elsewhere it loads 3_T_mapCity.
                if (SceneManager.GetActiveScene().name == "Online")
                {
                    go.GetComponent<Button>().onClick.AddListener(() => DiableObject());
                }
                else
                {
                    go.GetComponent<Button>().onClick.AddListener(() => Camera.main.GetComponent<LoadLevel>().LevelLoaders("3_T_mapCity"));
                }
                

                

                // The edit button also gets a listener that loads the Demo scene.
                go.GetComponent<LevelsButtons>().EditBt.onClick.AddListener(delegate {
                    Camera.main.GetComponent<LoadLevel>().LevelLoaders("Demo");
                });
            }
        }
    }

    /// <summary>
    /// Saves the dictionary without the key and rebuilds the list. "D_Key" is kept, so a later save
    /// composes a key not yet used.
    /// </summary>
    public void DeleteKey(string key)
    {
        MyMapsD.Remove(key);
        Debug.Log("Map of key : " + key + "   DELETED");
        string shemaJSON = JsonConvert.SerializeObject(MyMapsD);
        PlayerPrefs.SetString("Testmapx", shemaJSON);
        LoadMaps();
    }

    public void EditMap(string Map)
    {
        PlayerPrefs.SetString("MapToEdit", Map);
    }

    /// <summary>
    /// Also sets TrafficType to 15 and MapToEdit to "NULL", the same value CreateMap writes.
    /// </summary>
    public void LoadMap(string Map)
    {
		  PlayerPrefs.SetInt("TrafficType", 15);
        PlayerPrefs.SetString("MapToEdit", "NULL");
        PlayerPrefs.SetString("MapLoad", Map);
    }

    /// <summary>
    /// Writes "0" to MapLoad instead of a map name, and the same MapToEdit value as LoadMap.
    /// </summary>
    public void CreateMap()
    {

        PlayerPrefs.SetString("MapLoad", "0");
        PlayerPrefs.SetString("MapToEdit", "NULL");
    }

    public void DiableObject()
    {
        creatMenu.SetActive(true);
        MapSelect.SetActive(false);
        gameObject.SetActive(false);
    }

}
