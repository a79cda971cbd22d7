using System.Collections.Generic;
using UnityEngine;
using frame8.Logic.Misc.Visual.UI;
using frame8.Logic.Misc.Visual.UI.ScrollRectItemsAdapter;
using UnityEngine.UI;

/// <summary>
/// Fills a scroll list with the available multiplayer rooms, optionally filtered by map or by room name.
/// </summary>
public class ScrollRectItemsAdapterExample : MonoBehaviour
{
	[SerializeField]
	MyParams _ScrollRectAdapterParams; // this is what holds drag+drop references

	MyScrollRectItemsAdapter _ScrollRectItemsAdapter; // this is what holds random code that originally was part of this script

	List<SampleObjectModel> _Data; // Arbitrary data structures. You provide it for your own implementation of how Views are created.
	public NetWearkManegar xmx;
	public RoomInfo[] RoomsList;
	int capacity = 0;
	string MapCode;
	string WeatherCode;
	private void Awake()
	{
		_Data = new List<SampleObjectModel>();
		// The adapter keeps this same list instance, so every Clear and Add on _Data changes what
		// it reads. The list is still empty here, so the first heights array has zero length.
		_ScrollRectItemsAdapter = new MyScrollRectItemsAdapter(_Data, _ScrollRectAdapterParams);
	}
	public void ClearDeta()
	{
		_Data.Clear();
	}
	/// <summary>
	/// Rebuilds the whole list from the current Photon room list. A room with no map or weather
	/// property is shown as code "1". The item count changes only after _Data is filled, because
	/// the adapter sizes its heights from _Data.Count.
	/// </summary>
	public void CreateListOfRooms()
	{
		capacity = 0;
		RoomsList = PhotonNetwork.GetRoomList();
		_Data.Clear();
		foreach (RoomInfo RoomInfo in PhotonNetwork.GetRoomList())
		{


			if (RoomInfo.customProperties["M"] != null)
			{
				MapCode = RoomInfo.customProperties["M"].ToString();
			}
			else
			{
				MapCode = "1";
			}

			if (RoomInfo.customProperties["W"] != null)
			{
				WeatherCode = RoomInfo.customProperties["W"].ToString();

			}
			else
			{

				WeatherCode = "1";
			}


			// Player count is shown as current over maximum, e.g. 3 of 8 players gives "3/8".
			_Data.Add(new SampleObjectModel(RoomInfo.name, RoomInfo.playerCount + "/" + RoomInfo.maxPlayers, MapCode, WeatherCode));
			capacity++;
		}
		// Capacity equals Count here, which releases spare slots left over from a longer earlier
		// list.
		_Data.Capacity = capacity;

		_ScrollRectItemsAdapter.ChangeItemCountTo(capacity);
	}

	/// <summary>
	/// Works like CreateListOfRooms but keeps only rooms whose map code text equals Map exactly, so
	/// "01" does not match "1". Rooms with no map property count as "1".
	/// </summary>
	public void CreateOfMaps(string Map)
	{
		capacity = 0;
		RoomsList = PhotonNetwork.GetRoomList();
		_Data.Clear();

		print(PhotonNetwork.GetRoomList().Length);
		if (PhotonNetwork.GetRoomList().Length != 0)
		{
			foreach (RoomInfo RoomInfo in PhotonNetwork.GetRoomList())
			{


				if (RoomInfo.customProperties["M"] != null)
				{
					MapCode = RoomInfo.customProperties["M"].ToString();
				}
				else
				{
					MapCode = "1";
				}

				if (RoomInfo.customProperties["W"] != null)
				{
					WeatherCode = RoomInfo.customProperties["W"].ToString();

				}
				else
				{

					WeatherCode = "1";
				}

				if (MapCode == Map)
				{
					_Data.Add(new SampleObjectModel(RoomInfo.name, RoomInfo.playerCount + "/" + RoomInfo.maxPlayers, MapCode, WeatherCode));
					capacity++;
				}
			}
		}
		_Data.Capacity = capacity;
		_ScrollRectItemsAdapter.ChangeItemCountTo(capacity);
	}

	/// <summary>
	/// Keeps rooms whose name contains the search box text. Contains is case sensitive, and an
	/// empty search text matches every room.
	/// </summary>
	public void SearchRoomName()
	{
		capacity = 0;
		RoomsList = PhotonNetwork.GetRoomList();
		_Data.Clear();

		string name=_ScrollRectAdapterParams.SearchText.text;

		if (PhotonNetwork.GetRoomList().Length != 0)
		{
			foreach (RoomInfo RoomInfo in PhotonNetwork.GetRoomList())
			{

				if(RoomInfo.name.Contains(name))
				{
					if (RoomInfo.customProperties["M"] != null)
					{
						MapCode = RoomInfo.customProperties["M"].ToString();
					}
					else
					{
						MapCode = "1";
					}

					if (RoomInfo.customProperties["W"] != null)
					{
						WeatherCode = RoomInfo.customProperties["W"].ToString();

					}
					else
					{

						WeatherCode = "1";
					}
					_Data.Add(new SampleObjectModel(RoomInfo.name, RoomInfo.playerCount + "/" + RoomInfo.maxPlayers, MapCode, WeatherCode));
					capacity++;
				}
			


			}
		}
		_Data.Capacity = capacity;
		_ScrollRectItemsAdapter.ChangeItemCountTo(capacity);
	}





	/// <summary>
	/// Display data for one room row. Map and weather are kept as numeric code text and parsed when
	/// the row is drawn.
	/// </summary>
	public class SampleObjectModel
	{
		public string objectName;
		public string PlayerCount;

		public string MapName;
		public string WeatherType;
		//some fancy colors to draw them in custom colors
		public Color aColor, bColor, cColor, dColor, eColor;

		public SampleObjectModel(string name, string count, string MapN, string weather)
		{
			objectName = name;
			PlayerCount = count;
			WeatherType = weather;
			MapName = MapN;
		}

	}

	/// <summary>
	/// Item view holding references to the texts of a room row.
	/// </summary>
	public sealed class MyItemsViewHolder : BaseItemViewsHolder
	{
		public Text RoomName;
		public Text RoomMap;
		public Text RoomWeather;
		public Text PlayerCount;

		public override void CollectViews()
		{
			base.CollectViews(); //get "root" 

			//get views by index (fast, but make sure to never change the order of the views in the hierarchy)
			RoomName = root.GetChild(0).GetComponentInChildren<Text>();
			RoomMap = root.GetChild(1).GetComponentInChildren<Text>();
			RoomWeather = root.GetChild(2).GetComponentInChildren<Text>();
			PlayerCount = root.GetChild(3).GetComponentInChildren<Text>();
		}

	}

	[System.Serializable]
	public class MyParams : BaseParams
	{
		public RectTransform itemPrefab;

		// These are only visible in editor
		public Toggle randomizeHeightsToggle;
		public InputField numItemsInputField;
		public Button updateItemsButton;
		public NetWearkManegar netWearkManegar;
		public Text SearchText;

	}

	// This is the implementation of the logic of ScrollRectItemsAdapter8
	// It holds both the UNITY references and ADAPTER logic per Unity gameObject.
	public sealed class MyScrollRectItemsAdapter : ScrollRectItemsAdapter8<MyParams, MyItemsViewHolder>
	{
		bool _RandomizeHeights; // This proves you can have other custom methods and fields here
		float _PrefabHeight;
		float[] _ItemsHeightsToUse;
		List<SampleObjectModel> _Data;
		public int xmxmx;
		public MyScrollRectItemsAdapter(List<SampleObjectModel> data, MyParams parms)
		{
			_Data = data;
			// Calculate only once
			_PrefabHeight = parms.itemPrefab.rect.height;
			InitHeights(false);
			// The toggle only records the choice. Heights are rebuilt on the next
			// ChangeItemCountTo.
			parms.randomizeHeightsToggle.onValueChanged.AddListener((value) => _RandomizeHeights = value);

			// Call this after all your other initializations above, because it will create some, and we need all data ready for it
			Init(parms);
		}

		void InitHeights(bool random)
		{
			var count = _Data.Count;
			// The array is reallocated only when the item count changes. Otherwise it is refilled
			// in place.
			if (_ItemsHeightsToUse == null || count != _ItemsHeightsToUse.Length)
			{
				_ItemsHeightsToUse = new float[count]; //it could as well be a constant _DefaultSize, but that's to demonstrate that you can have non-uniform sizes, using arrays or dictionaries
			}
			// Random.Range with int arguments excludes the upper bound, so random heights are 30
			// to 399.
			if (random)
			{
				for (int i = 0; i < count; ++i)
					_ItemsHeightsToUse[i] = Random.Range(30, 400);
			}
			else
			{
				for (int i = 0; i < count; ++i)
					_ItemsHeightsToUse[i] = _PrefabHeight;
			}
		}

		/// <summary>
		/// Heights come from _Data.Count, not from itemsCount. Callers must fill _Data before
		/// calling and pass its count, because GetItemHeight indexes the array by item index.
		/// </summary>
		public override void ChangeItemCountTo(int itemsCount)
		{
			InitHeights(_RandomizeHeights);
			base.ChangeItemCountTo(itemsCount);
		}

		protected override float GetItemHeight(int index) { return _ItemsHeightsToUse[index]; }

		protected override void InitOrUpdateItemViewHolder(MyItemsViewHolder newOrRecycled)
		{
			// Instantiate the GO from our prefab, if no item previously existed in this view holder (i.e. nothing was recycled)
			if (newOrRecycled.root == null)
			{
				// Only a row that was never created gets a new GameObject and collects its Text
				// references. Recycled rows reuse both.
				newOrRecycled.root = Instantiate(_Params.itemPrefab.gameObject).GetComponent<RectTransform>();

				newOrRecycled.root.gameObject.SetActive(true);

				newOrRecycled.CollectViews();

			}

			newOrRecycled.root.name = "ListItem " + newOrRecycled.itemIndex;

			var model = _Data[newOrRecycled.itemIndex];
			// Only the displayed text is reshaped for Arabic. The join button below gets the raw
			// room name.
			newOrRecycled.RoomName.text = ArabicSupport.ArabicFixer.Fix(model.objectName, false, false);
			newOrRecycled.PlayerCount.text = model.PlayerCount;
			int MapN = 0;
			int WeatherN = 0;
			// With a null map code both codes stay 0 and show the fallback labels. Empty codes
			// become 1. Text that is not a whole number makes int.Parse throw.
			if (model.MapName != null)
			{
				MapN = string.IsNullOrEmpty(model.MapName) ? 1 : int.Parse(model.MapName);
				WeatherN = string.IsNullOrEmpty(model.WeatherType) ? 1 : int.Parse(model.WeatherType);



			}
			// A missing "Lang" key reads as 0, so the Arabic labels are the default. Any other
			// value gives English.
			int Language = PlayerPrefs.GetInt("Lang");



			if (Language == 0)
			{



				// Map codes 1 to 9 have labels in the same order as the English branch. Any other
				// code shows "TestM".
				if (MapN == 1)
				{
					newOrRecycled.RoomMap.text = "ﺔﻨﻳﺪﻣ ﻂﺧ";
				}
				else if (MapN == 2)
				{

					newOrRecycled.RoomMap.text = "ﺓﺮﻴﺒﻛ ﺔﻨﻳﺪﻣ";
				}
				else if (MapN == 3)
				{
					newOrRecycled.RoomMap.text = "ﺀﺍﺮﺤﺻ ﻂﺧ";

				}
				else if (MapN == 4)
				{
					newOrRecycled.RoomMap.text = "ﺲﻴﻌﻄﺗ";

				}
				else if (MapN == 5)
				{
					newOrRecycled.RoomMap.text = "ﺮﻴﺠﻔﺗ";

				}
				else if (MapN == 6)
				{
					newOrRecycled.RoomMap.text = "ﻂﺧ";

				}
				else if (MapN == 7)
				{
					newOrRecycled.RoomMap.text = "ﺀﺎﻨﻴﻣ";

				}
				else if (MapN == 8)
				{
					newOrRecycled.RoomMap.text = "ﺔﻟﺰﻧ";

				}
				else if (MapN == 9)
				{
					newOrRecycled.RoomMap.text = "ﻢﻴﻤﺼﺗ ﺏﺎﻣ";

				}

				else
				{
					newOrRecycled.RoomMap.text = "TestM";

				}





				// Weather codes 1 to 4 follow the same order as the English branch. Any other code
				// shows "TestW".
				if (WeatherN == 1)
				{
					newOrRecycled.RoomWeather.text = "ﺮﻃﺎﻣ ﻞﻴﻟ";
				}
				else if (WeatherN == 2)
				{
					newOrRecycled.RoomWeather.text = "ﻞﻴﻟ";

				}
				else if (WeatherN == 3)
				{
					newOrRecycled.RoomWeather.text = "ﺮﻃﺎﻣ ﺭﺎﻬﻧ";

				}
				else if (WeatherN == 4)
				{
					newOrRecycled.RoomWeather.text = "ﺭﺎﻬﻧ";

				}
				else
				{
					newOrRecycled.RoomWeather.text = "TestW";

				}
			}
			else
			{



				if (MapN == 1)
				{
					newOrRecycled.RoomMap.text = "City ST";
				}
				else if (MapN == 2)
				{

					newOrRecycled.RoomMap.text = "City";
				}
				else if (MapN == 3)
				{
					newOrRecycled.RoomMap.text = "Desert ST";

				}
				else if (MapN == 4)
				{
					newOrRecycled.RoomMap.text = "Off Road";

				}
				else if (MapN == 5)
				{
					newOrRecycled.RoomMap.text = "Burnout";

				}
				else if (MapN == 6)
				{
					newOrRecycled.RoomMap.text = "Highway";

				}
				else if (MapN == 7)
				{
					newOrRecycled.RoomMap.text = "Port";

				}
				else if (MapN == 8)
				{
					newOrRecycled.RoomMap.text = "Stunt";

				}
				else if (MapN == 9)
				{
					newOrRecycled.RoomMap.text = "Custom map";

				}

				else
				{
					newOrRecycled.RoomMap.text = "TestM";

				}





				if (WeatherN == 1)
				{
					newOrRecycled.RoomWeather.text = "Rainy Night";
				}
				else if (WeatherN == 2)
				{
					newOrRecycled.RoomWeather.text = "Night";

				}
				else if (WeatherN == 3)
				{
					newOrRecycled.RoomWeather.text = "Rainy Day";

				}
				else if (WeatherN == 4)
				{
					newOrRecycled.RoomWeather.text = "Day";

				}
				else
				{
					newOrRecycled.RoomWeather.text = "TestW";

				}
			}

			// The join button receives the parsed codes, so a null map code hands it 0 for both.
			newOrRecycled.root.GetComponent<JoinRoomButton>().RoomName=model.objectName;
			newOrRecycled.root.GetComponent<JoinRoomButton>().MapNumper=MapN;
			newOrRecycled.root.GetComponent<JoinRoomButton>().WeatherNum=WeatherN;
		}


	}
}
