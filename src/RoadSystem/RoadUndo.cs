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
            // The list can reach 21 entries before the oldest is dropped; MAX_STEPS is not read
            // here.
            if (undoActions.Count > 20)
            {
                undoActions.RemoveAt(0);
                undoObjects.RemoveAt(0);
            }
            undoActions.Add(a);
            undoObjects.Add(o);
            // Recording a new action empties the redo history.
            redoActions = new List<UndoAction>();
            redoObjects = new List<object>();

            BuilderUI.Instance.undoButton.interactable = true;
        }

        public static void PerformUndo()
        {
            // Called with an empty history this throws, so the undo button must stay disabled when
            // nothing is left to undo.
            undoActions[undoActions.Count - 1](undoObjects[undoObjects.Count - 1] as Block);
            // Removing by value drops the first equal entry, which can differ from the last one
            // when the same delegate or block appears more than once.
            undoActions.Remove(undoActions[undoActions.Count - 1]);
            undoObjects.Remove(undoObjects[undoObjects.Count - 1]);

            if (undoActions.Count < 1)
            {
                BuilderUI.Instance.undoButton.interactable = false;
            }
        }

        public static void PerformRedo()
        {

        }
    }
}
