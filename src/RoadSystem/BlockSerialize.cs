/*
 * Converts road maps (lists of block name, angle and flip state) to and from JSON with
 * Newtonsoft.Json. Local saves keep every map in one dictionary stored as a single PlayerPrefs
 * string, keyed by map name plus a PlayerPrefs counter; loading parses the whole dictionary again
 * and returns one entry. The online pair only converts a list to a JSON string and back.
 */
using UnityEngine;
using System.Collections.Generic;
using RoadSystem;
using System.Text;
using Newtonsoft.Json;
namespace RoadSystem
{
    public class BlockSerialize :MonoBehaviour
    {
        public void SaveMap(string mName,List<SerializeMap> map)
        {
            int DKey = PlayerPrefs.GetInt("D_Key");
            Dictionary<string, List<SerializeMap>> DicBlock = new Dictionary<string, List<SerializeMap>>();

            // The counter is 0 until the first save, so the stored string is parsed only after
            // that.
            if (DKey != 0)
            {
                DicBlock.Clear();
                DicBlock = JsonConvert.DeserializeObject<Dictionary<string, List<SerializeMap>>>(PlayerPrefs.GetString("Testmapx"));
            }
            // Key example: name "Track" with counter 2 gives "Track2", then the counter becomes 3,
            // so repeated names still get distinct keys.
            DicBlock.Add(mName + DKey.ToString(), map);
            ++DKey;
            string ob = JsonConvert.SerializeObject(DicBlock);
            PlayerPrefs.SetString("Testmapx", ob);
            PlayerPrefs.SetInt("D_Key", DKey);

            foreach (KeyValuePair<string, List<SerializeMap>> item in DicBlock)
                Debug.Log(item.Key + "    " + item.Value);

        }

        public string SerializeMapOnline(List<SerializeMap> map)
        { 
            string ob = JsonConvert.SerializeObject(map);
            return ob;
        }

        public List<SerializeMap> LoadMapOnline(string key )
        {
            List<SerializeMap> dic = JsonConvert.DeserializeObject<List<SerializeMap>>(key);
            return dic;
        }

        public List<SerializeMap> LoadMap(string MapNum)
        {
            Dictionary<string, List<SerializeMap>> DicBlock = new Dictionary<string, List<SerializeMap>>();

            DicBlock = JsonConvert.DeserializeObject<Dictionary<string, List<SerializeMap>>>(PlayerPrefs.GetString("Testmapx"));
           
            // MapNum must be a full stored key, name plus counter, as built by SaveMap.
            return DicBlock[MapNum];

        }
        public List<SerializeMap> LoadMapForSend(string MapNum)
        {
            Dictionary<string, List<SerializeMap>> DicBlock = new Dictionary<string, List<SerializeMap>>();

            DicBlock = JsonConvert.DeserializeObject<Dictionary<string, List<SerializeMap>>>(PlayerPrefs.GetString("Testmapx"));
            
            return DicBlock[MapNum];
        }

    }

    public class SerializeMap
    {
        public string BlockName { get; set; }
        public float Angle { get; set; }
        public bool flipped { get; set; }
     

        public SerializeMap(string BlockNamex, float Anglex, bool flippedx)
        {
            BlockName = BlockNamex;
            Angle = Anglex;
            flipped = flippedx;
        }

   
    }
}
