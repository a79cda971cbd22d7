/*
 * Holds one saved map's list-entry UI and passes its stored name to LevelsManG for delete, edit
 * and load.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using RoadSystem;
using UnityEngine.SceneManagement;
using ArabicSupport;

public class LevelsButtons : MonoBehaviour
{
    public Button EditBt;
    public Button DeleteBt;
    public Text MapNmae;
    /// <summary>
    /// The raw dictionary key that gets passed on; MapNmae only displays the ArabicFixer version.
    /// </summary>
    public string RealMapNmae;

    public LevelsManG levelsManG;

    public void DeleteKey()
    {
        levelsManG.DeleteKey(RealMapNmae);
    }
    public void EditMap()
    {
        levelsManG.EditMap(RealMapNmae);
    }
    public void LoadMap()
    {
        levelsManG.LoadMap(RealMapNmae);
    }

}
