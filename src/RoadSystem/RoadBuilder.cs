using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Photon;

using ExitGames.Client.Photon;


namespace RoadSystem
{
    /// <summary>
    /// Keeps an ordered chain of road blocks, each placed at the end of the one before, and handles
    /// selection, undo records, saving and loading, and sharing a layout through room properties.
    /// </summary>
    public class RoadBuilder : PunBehaviour
    {
        public static string selectedLevel;

        [HideInInspector]
        public List<Block> blocks = new List<Block>();
        List<object> blocksRecord = new List<object>();
        float selectThreshold = 0.2f;

        public Transform startingPoint;

        public BuilderCamera cam;

        public static Block selectedBlock;
        float selectTimer;




        [HideInInspector]
        public string map_s;
        [HideInInspector]
        public BlockSerialize bs = new BlockSerialize();

        void Awake()
        {
            bs = new BlockSerialize();
            BuildFromData(selectedLevel);
            selectedBlock = null;
        }

        public void Generate()    // recalculates the positions of the road blocks when one is added/removed
        {
            // Order matters: each block reads the end position and rotation of the block before
            // it, so blocks must be placed from first to last.
            for (int i = 0; i < blocks.Count; i++)
            {
                if (i == 0)
                {
                    blocks[0].transform.position = startingPoint.position;
                }
                else
                {
                    blocks[i].transform.position = blocks[i - 1].GetEndPosition();
                    // Each block takes the previous block's rotation turned by that block's exit
                    // direction, so a bend carries on through the rest of the chain.
                    blocks[i].transform.rotation = blocks[i - 1].transform.rotation * Quaternion.FromToRotation(transform.forward, blocks[i - 1].direction);
                    if (blocks[i].canBeRotated)
                    {
                        // prevents non-turnable roads from turning when a child is added or removed
                        blocks[i].transform.rotation = Quaternion.Euler(0, blocks[i].transform.eulerAngles.y, 0) * Quaternion.Euler(Vector3.forward * blocks[i].angle);
                    }
                }

                ///
                /// calculates road position offsets
                ///
                blocks[i].transform.position += blocks[i].offset;
            }
        }

        public static void BuildFromData(string json)
        {
        }

        public void AddBlock(Block b)
        {
            b.gameObject.SetActive(true);

            blocks.Add(b);
            // BlockNumber counts from 1, so the first block added gets 1 and the fifth gets 5.
            b.BlockNumber = blocks.Count;
            Generate();
            SelectBlock(b);
            // This stores an array, unlike RemoveBlock, which stores a List; UndoRemoveBlock reads
            // only the List entries.
            blocksRecord.Add(blocks.ToArray());

            // The undo callback gets this same block, so UndoAddBlock can find and drop it again.
            RoadUndo.RecordObject(b, UndoAddBlock);
        }

        public void UndoAddBlock(Block b)
        {
            if (selectedBlock == b)
            {
                // if the undo removes the selected block, selected block must now point to the previous one or the next one if no older variation exists
                int newSelected = blocks.IndexOf(selectedBlock) - 1; // no need to clamp this value as index -1 wouldn't get executed, while the upper limit was already outside the board
                if (newSelected >= 0 && newSelected < blocks.Count)
                    SelectBlock(blocks[newSelected]);
                else
                {
                    // Reached only when the selected block is the first in the chain.
                    if (blocks.Count > 1) // if one block is kept selected and nothing exists to reselect
                    {
                        blocks.Remove(b);
                        SelectBlock(blocks[blocks.Count-1]);
                        b.gameObject.SetActive(false);
                        Generate();
                        return;
                    }
                    else
                        selectedBlock = null;
                }
            }

            // The block is hidden rather than destroyed, so a later undo can show it again.
            blocks.Remove(b);
            b.gameObject.SetActive(false);
            Generate();
        }

        public void RemoveBlock(Block b)
        {
            // The last remaining block can't be removed, and no undo step is recorded for it.
            if (blocks.Count != 1)
            {
                RoadUndo.RecordObject(b, UndoRemoveBlock);
                // A snapshot of the chain taken before the removal; UndoRemoveBlock restores the
                // most recent snapshot.
                blocksRecord.Add(new List<Block>(blocks.ToArray()));

                if (selectedBlock == b)
                {
                    // if the removed block is selected, selected block must now point to the previous one or the next one if no older variation exists
                    int newSelected = blocks.IndexOf(selectedBlock) - 1; // no need to clamp this value as index -1 wouldn't get executed, while the upper limit was already outside the board
                    if (newSelected >= 0 && newSelected < blocks.Count)
                        SelectBlock(blocks[newSelected]);
                    else
                    {
                        if (blocks.Count > 1) // if one block is kept selected and nothing exists to reselect
                        {
                            blocks.Remove(b);
                            SelectBlock(blocks[blocks.Count-1]);
                            b.gameObject.SetActive(false);
                            Generate();
                            return;
                        }
                        else
                            selectedBlock = null;
                    }
                }

                blocks.Remove(b);
                b.gameObject.SetActive(false);
                Generate();

            }
        }

        public void UndoRemoveBlock(Block b)
        {
            // The record is never trimmed, so the snapshot taken when b was last removed is read.
            blocks = new List<Block>(blocksRecord.FindLast(r => r is List<Block> l && l.Contains(b)) as List<Block>);
            b.gameObject.SetActive(true);
            Generate();
            SelectBlock(b);
        }

        public void SelectBlock(Block b)
        {

            // A null block is ignored, so the current selection stays as it is.
            if (b)
            {
                if (selectedBlock)
                {
                    ///
                    ///  deselects EXISTING BLOCKS by changing their color back to their original color
                    ///
                    selectedBlock.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.white;
                }
                selectedBlock = b;

                ///
                ///  puts the SELECTED BLOCK or CHANGES the currently SELECTED BLOCK 
                ///  color to a color signifying that it's SELECTED
                ///
                selectedBlock.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.grey;
                BuilderUI.Instance.ResetAngle();
                cam.SetCameraTarget();
            }
        }

        public void SaveMap(string mName)
        {
            List<SerializeMap> listOfNames = new List<SerializeMap>();
            foreach (Block b in blocks)
            {
                // Only the name, angle and flip are stored; position and rotation are rebuilt by
                // Generate, so the saved order must match the chain order.
                listOfNames.Add(new SerializeMap(b.name, b.angle, b.flipped));
            }
            bs.SaveMap(mName, listOfNames);
        }

        public void LoadMap(string mapNum)
        {
            if (bs == null)
            {
                bs = new BlockSerialize();
            }

            List<SerializeMap> listOfNames = bs.LoadMap(mapNum);

            foreach (SerializeMap x in listOfNames)
            {
                // The stored name must match a prefab under Resources/Road, otherwise Load returns
                // null and Instantiate throws.
                GameObject buildingType = Instantiate(Resources.Load<GameObject>("Road/" + x.BlockName));
                // Keeps the resource name, as AddBlock does, so saving the edited map stores it.
                buildingType.name = x.BlockName;
                Block buildingBlock = buildingType.GetComponent<Block>();
                buildingBlock.angle = x.Angle;
                // FlipBlock sets the flipped flag, so the saved flip is applied once.
                if (x.flipped)
                {
                    buildingBlock.FlipBlock();
                }
                blocks.Add(buildingBlock);
                buildingBlock.BlockNumber = blocks.Count;
                // Unlike LoadMapForUse, this also adds a UI button for each loaded block.
                BuilderUI.Instance.MakeButton(buildingBlock);
            }

            Generate();
            // As after an add, the last block is selected, so Delete has a block to remove.
            SelectBlock(blocks[blocks.Count - 1]);
        }


        public void LoadMapForUse(string mapNum)
        {
            if (bs == null)
            {
                bs = new BlockSerialize();
            }

            List<SerializeMap> listOfNames = bs.LoadMap(mapNum);

            foreach (SerializeMap x in listOfNames)
            {
                GameObject buildingType = Instantiate(Resources.Load<GameObject>("Road/" + x.BlockName));
                Block buildingBlock = buildingType.GetComponent<Block>();
                buildingBlock.angle = x.Angle;
                buildingBlock.flipped = x.flipped;
                if (buildingBlock.flipped)
                {
                    buildingBlock.FlipBlock();
                }
                blocks.Add(buildingBlock);
                buildingBlock.BlockNumber = blocks.Count;
            }

            Generate();
        }

        public void SendMap(string mapNum)
        {
            // Only the master client publishes the layout; every player, that one included, then
            // waits for it and rebuilds it below.
            if (PhotonNetwork.isMasterClient)
            {
                if (bs == null)
                {
                    bs = new BlockSerialize();
                }

                List<SerializeMap> listOfNames = bs.LoadMap(mapNum);

                map_s = bs.SerializeMapOnline(listOfNames);
                // "CM" is the room property key that OtherPlayerMap waits for.
                ExitGames.Client.Photon.Hashtable props = new ExitGames.Client.Photon.Hashtable() { { "CM", map_s } };

                Debug.Log(props);
                PhotonNetwork.room.SetCustomProperties(props);


            }

            StartCoroutine(OtherPlayerMap());

        }

        public IEnumerator OtherPlayerMap()
        {
            string map_s = string.Empty;

            // Suspends until some player has published the layout, so players who join later still
            // receive it from the room properties.
            yield return new WaitUntil(() => PhotonNetwork.room.customProperties.ContainsKey("CM"));

            if (PhotonNetwork.room.customProperties.ContainsKey("CM"))
            {
                map_s = (string)PhotonNetwork.room.customProperties["CM"];
            }

            Debug.Log("mxmxmxm     " + @",xmxmxmxmxmxmxmxmxm" + "askdgsahjh");

            if (bs == null)
            {
                bs = new BlockSerialize();
            }

            Debug.Log(map_s);
            List<SerializeMap> ms = bs.LoadMapOnline(map_s);

            foreach (SerializeMap x in ms)
            {
                GameObject buildingType = Instantiate(Resources.Load<GameObject>("Road/" + x.BlockName));
                Block buildingBlock = buildingType.GetComponent<Block>();
                buildingBlock.angle = x.Angle;
                buildingBlock.flipped = x.flipped;
                if (buildingBlock.flipped)
                {
                    buildingBlock.FlipBlock();
                }
                blocks.Add(buildingBlock);
                buildingBlock.BlockNumber = blocks.Count;
            }

            Generate();
        }

        protected void SetRoundStartTime()
        {
            // Stores the shared network time under "ST" so every client reads the same round
            // start.
            ExitGames.Client.Photon.Hashtable props = new ExitGames.Client.Photon.Hashtable() { { "ST", PhotonNetwork.time } };
            PhotonNetwork.room.SetCustomProperties(props);
        }




    }
}
