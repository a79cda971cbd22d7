/*
 * Keeps index-aligned static lists of undo steps, each a delegate paired with the object it acts
 * on, plus matching redo lists. RecordObject appends a step and clears the redo lists. PerformUndo
 * runs the newest step on its object as a Block and moves it to redo. PerformRedo pops the newest
 * redo step and replays the original add or remove through its RoadBuilder.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RoadSystem
{
    public class RoadUndo : MonoBehaviour
    {
        public int MAX_STEPS = 20;
        public static List<UndoAction> undoActions = new List<UndoAction>();
        public static List<object> undoObjects = new List<object>();

        public static List<UndoAction> redoActions = new List<UndoAction>();
        public static List<object> redoObjects = new List<object>();

        void Start()
        {

        }

        public static void RecordObject(object o, UndoAction a)
        {
            // With 21 steps stored, the oldest pair is dropped before appending, so each list
            // holds at most 21.
            if (undoActions.Count > 20)
            {
                undoActions.RemoveAt(0);
                undoObjects.RemoveAt(0);
            }
            undoActions.Add(a);
            undoObjects.Add(o);
            // Any new step discards the redo history.
            redoActions = new List<UndoAction>();
            redoObjects = new List<object>();

            BuilderUI.Instance.undoButton.interactable = true;
        }

        public static void PerformUndo()
        {
            // At least one step must be stored; the undo button is disabled once the list empties.
            undoActions[undoActions.Count - 1](undoObjects[undoObjects.Count - 1] as Block);
            redoActions.Add(undoActions[undoActions.Count - 1]);
            redoObjects.Add(undoObjects[undoObjects.Count - 1]);
            undoActions.RemoveAt(undoActions.Count - 1);
            undoObjects.RemoveAt(undoObjects.Count - 1);

            if (undoActions.Count < 1)
            {
                BuilderUI.Instance.undoButton.interactable = false;
            }
        }

        public static void PerformRedo()
        {
            if (redoActions.Count == 0) return;
            // Re-doing records a new undo step, which replaces the redo lists; the rest of them is kept.
            List<UndoAction> actions = redoActions;
            List<object> objects = redoObjects;
            UndoAction a = actions[actions.Count - 1];
            Block b = objects[objects.Count - 1] as Block;
            actions.RemoveAt(actions.Count - 1);
            objects.RemoveAt(objects.Count - 1);
            RoadBuilder builder = (RoadBuilder)a.Target;
            // A step undone by UndoAddBlock was an add, so redo adds the block again; any other
            // step is removed again.
            if (a.Method.Name == nameof(RoadBuilder.UndoAddBlock)) builder.AddBlock(b); else builder.RemoveBlock(b);
            redoActions = actions;
            redoObjects = objects;
        }
    }
}
