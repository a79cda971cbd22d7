/*
 * Connects the road editor's buttons, tilt slider, flip button and name field to a RoadBuilder,
 * and exposes itself through the static Instance. Outside the "Online" scene, Awake reads
 * PlayerPrefs to pick one of three paths: edit a saved map, load one for use, or start a new map
 * from a start block. It then empties the static RoadUndo stacks. In the online scene the Sendm
 * coroutine is used instead; it waits for a Photon room and passes a map key to builder.SendMap.
 * Block buttons, the slider and the flip button all act on RoadBuilder.selectedBlock and then call
 * builder.Generate to rebuild the road.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

namespace RoadSystem {
	public class BuilderUI : MonoBehaviour {
		public static BuilderUI Instance;
		public RoadBuilder builder;

		public Slider slider;
		public Button undoButton;
        
		public GameObject blockButton;
		public Button flipButton;

		public Transform scrollView;

        public bool DeleteALL=false;

		public InputField mNameInput;

		void Awake()
		{
			Instance = this;

            if (SceneManager.GetActiveScene().name != "Online")
            {

                // "NULL", or no value yet, means no map to edit. Editing disables undo and hides the tilt
                // slider until LoadMap selects the last block.
                if (PlayerPrefs.GetString("MapToEdit", "NULL") != "NULL")
                {
                    undoButton.interactable = false;
                    slider.gameObject.SetActive(false);
                    string mapToedit = PlayerPrefs.GetString("MapToEdit");

                    EditMap(mapToedit);
                }
                else
if (PlayerPrefs.GetString("MapLoad") != "0")// if they choose load a game from the main menu
                {

                    // A chosen map is loaded only when TrafficType is 15; for any other value this
                    // branch adds no block at all.
                    if (PlayerPrefs.GetInt("TrafficType") == 15)
                    {


                        Load(PlayerPrefs.GetString("MapLoad"));
                    }
                }
                else
                {

                    // When set, two stored keys are removed before the new map starts.
                    if (DeleteALL)
                    {
                        PlayerPrefs.DeleteKey("Testmapx");
                        PlayerPrefs.DeleteKey("D_Key");
                    }
                    undoButton.interactable = false;
                    slider.gameObject.SetActive(false);
                    AddBlock("Start_Road-block");
                }
                // Each visit starts with no undo or redo history (the start block's add is no step)
                // and the undo button off.
                RoadUndo.undoActions.Clear();
                RoadUndo.undoObjects.Clear();
                RoadUndo.redoActions.Clear();
                RoadUndo.redoObjects.Clear();
                undoButton.interactable = false;
            
            }

        }
		public IEnumerator Sendm()
        {

         
            Instance = this;

            // The player ID is read only after joining a room.
            yield return new WaitUntil(() => PhotonNetwork.inRoom);



            string MapToEdit = "x";


            // Player 1 sends the key stored in MapLoad, and every other player passes "x".
            if (PhotonNetwork.player.ID ==1)

            {

                MapToEdit = PlayerPrefs.GetString("MapLoad");



            }
            

            LoadOnline(MapToEdit);
        }


        public void AddBlock(string sourceName)
        {
            // Caps the map at 50 blocks: with 49 present one more is added, and with 50 the call
            // does nothing.
            if (builder.blocks.Count <= 49)
            {
                GameObject sourcePrefab = Resources.Load<GameObject>("Road/" + sourceName);
                GameObject clone = Instantiate(sourcePrefab);
                // Naming the clone after its prefab drops the "(Clone)" suffix that Instantiate
                // adds.
                clone.name = sourceName;

                Block block = clone.GetComponent<Block>();
                // The button is built first, so the block's bref link exists before the builder
                // receives it.
                MakeButton(block);

                builder.AddBlock(block);

            }
        }

        public void MakeButton(Block b)
        {
            GameObject btnClone = Instantiate(blockButton);
            btnClone.transform.SetParent(scrollView, false);

            BlockRef bref = btnClone.GetComponent<BlockRef>();
            bref.block = b;
            b.bref = bref;

            Button tempButton = btnClone.GetComponent<Button>();
            // The delegate captures this block, so each button selects its own block.
            tempButton.onClick.AddListener(delegate { builder.SelectBlock(b); });
        }

        public void UpdateAngle()
        {
            // A slider value of 0.75 gives -(0.75 - 0.5) * 45 = -11.25 degrees of tilt.
            RoadBuilder.selectedBlock.angle = -(slider.value - 0.5f) * 45f;
            builder.Generate();
        }

        public void ResetAngle()
        {
            if (RoadBuilder.selectedBlock.canBeRotated)
            {
                slider.gameObject.SetActive(true);
                // The inverse of UpdateAngle, so selecting a block keeps its tilt: 22.5 gives 0,
                // 0 gives 0.5 and -22.5 gives 1.
                slider.value = 0.5f - RoadBuilder.selectedBlock.angle / 45f;
            }
            else if (slider != null)
            {
                slider.gameObject.SetActive(false);
            }

            if (RoadBuilder.selectedBlock.canBeFlipped)
            {
                flipButton.gameObject.SetActive(true);

                // Clearing first keeps one listener on the button; without it, each selection of a
                // flippable block would add another, and one click would flip the block once per
                // listener.
                flipButton.onClick.RemoveAllListeners();

                // The handler reads selectedBlock when the button is clicked, not when the
                // listener is added.
                flipButton.onClick.AddListener(delegate {
                    RoadBuilder.selectedBlock.FlipBlock();
                    builder.Generate();
                });
            }
            else if (flipButton != null)
            {
                flipButton.gameObject.SetActive(false);
            }
        }

        public void DeleteBlock()
        {
            builder.RemoveBlock(RoadBuilder.selectedBlock);
        }

        public void Undo()
        {
            RoadUndo.PerformUndo();
        }

        public void Redo()
        {
            RoadUndo.PerformRedo();
        }


        public void Save()
        {


            builder.SaveMap(mNameInput.text);
        }


        public void Load(string mapNum)
        {
            builder.LoadMapForUse(mapNum);
        }

        public void EditMap(string mapNum)
        {

            builder.LoadMap(mapNum);
        }



        public void LoadOnline(string mapNum)
        {

            builder.SendMap(mapNum);
        }

    }
}
