/*
 * Runs the online lobby menus. OMenu switches panels by an integer code and records the chosen map
 * under the PlayerPrefs key MapIs. SetPlayersNumber keeps a player count between 2 and 8, and
 * SetWeathers stores a weather code. Update shows the Photon connection state every frame and,
 * once connected, hides the status panel and reveals the join/create menu a single time.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OnlineMenu : MonoBehaviour
{
    public GameObject Mcanvas;
    public GameObject mainMenu;
    public GameObject creatMenu;
    public GameObject JoinMenu;
    public GameObject MapSelect;
    public GameObject searchMenu;

    public InputField UserName;
    public InputField UserName2;
    public Text PlyersNum;
    public Text ConnectionState;
    public GameObject OnlineMenuJoinCreat;
    private bool IsConnected = false;
    private int PlayerNumberT = 2; //عدد اللاعبين

    private void Start()
    {
        // A saved name fills both input fields only when it is longer than one character.
        if (PlayerPrefs.GetString("playerName").Length > 1)
        {
            UserName.text = PlayerPrefs.GetString("playerName");
            UserName2.text = PlayerPrefs.GetString("playerName");
        }
    }
    /// <summary>
    /// Each code is tested on its own rather than as else-if. Codes 4, 5, 6, 20, 21, 22, 66 and 99
    /// all do the same panel switch and differ only in the map string they store. An unknown code
    /// changes nothing.
    /// </summary>
    public void OMenu(int Oper)
    {
        if (Oper == 1)//to createMenu
        {
            mainMenu.SetActive(false);
            MapSelect.SetActive(true);
        }
        if (Oper == 2) //to join
        {
            mainMenu.SetActive(false);
            JoinMenu.SetActive(true);
        }
        if (Oper == 3) //back
        {
            JoinMenu.SetActive(false);
            creatMenu.SetActive(false);
            mainMenu.SetActive(true);
        }
        if (Oper == 4)
        {
            MapSelect.SetActive(false);
            creatMenu.SetActive(true);
            PlayerPrefs.SetString("MapIs", "تطعيس");
        }
        if (Oper == 5)
        {
            MapSelect.SetActive(false);
            creatMenu.SetActive(true);
            PlayerPrefs.SetString("MapIs", "تفجير");
        }
        if (Oper == 6)
        {
            MapSelect.SetActive(false);
            creatMenu.SetActive(true);
            PlayerPrefs.SetString("MapIs", "خط");
        }
        if (Oper == 20)
        {
            MapSelect.SetActive(false);
            creatMenu.SetActive(true);
            PlayerPrefs.SetString("MapIs", "مدينة");
        }
        if (Oper == 21)
        {
            MapSelect.SetActive(false);
            creatMenu.SetActive(true);
            PlayerPrefs.SetString("MapIs", "صحراء");
        }
        if (Oper == 22)
        {
            MapSelect.SetActive(false);
            creatMenu.SetActive(true);
            PlayerPrefs.SetString("MapIs", "مدينة كبيرة");
        }

        if (Oper == 7) //createbackto Main
        {
            MapSelect.SetActive(false);
            mainMenu.SetActive(true);
        }
        if (Oper == 8) //createbackto MapSelect
        {
            creatMenu.SetActive(false);
            MapSelect.SetActive(true);
        }
        if (Oper == 99)
        {
            MapSelect.SetActive(false);
            creatMenu.SetActive(true);
            PlayerPrefs.SetString("MapIs", "تقويم");
        }
        if (Oper == 66)
        {
            MapSelect.SetActive(false);
            creatMenu.SetActive(true);
            PlayerPrefs.SetString("MapIs", "ميناء");
        }

        // Code 10 hides the whole canvas and leaves the individual panels as they were.
        if (Oper == 10)
        {
            Mcanvas.SetActive(false);
        }
    }

    /// <summary>
    /// Code 1 decrements only while the count is above 2, and code 2 increments only until it
    /// reaches 8, so the count stays within 2..8. For example, from 8 code 2 is ignored and code 1
    /// gives 7. The label is rewritten only when the value changes.
    /// </summary>
    public void SetPlayersNumber(int Oper)
    {
        if (Oper == 1)
        {
            if (PlayerNumberT > 2)
            {
                PlayerNumberT--;
                PlyersNum.text = PlayerNumberT.ToString();
            }
        }
        if ((Oper == 2) && (PlayerNumberT != 8))
        {
            PlayerNumberT++;
            PlyersNum.text = PlayerNumberT.ToString();
        }
    }

    public void SearchMenu(int oper)
    {
        if (oper == 1)
        {
            JoinMenu.SetActive(false);
            searchMenu.SetActive(true);
        }
        else if (oper == 2)
        {
            JoinMenu.SetActive(true);
            searchMenu.SetActive(false);
        }
    }
    public void SetWeathers(int weather)
    {
        // The value is stored as given, with no range check.
        PlayerPrefs.SetInt("weather", weather);
    }

    void Update()
    {
        ConnectionState.text = PhotonNetwork.connectionState.ToString();
        // IsConnected latches the first successful connection so the panels switch only once. A
        // later disconnect does not bring them back, though the state text keeps updating.
        if (!IsConnected)
        {
            if (PhotonNetwork.connected)
            {
                ConnectionState.gameObject.transform.parent.gameObject.SetActive(false);
                OnlineMenuJoinCreat.SetActive(true);
                IsConnected = true;
            }
        }
    }
}
