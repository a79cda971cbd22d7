/*
 * Schedules timed actions on other objects: at Awake, the action of each Entry is started once,
 * after that entry's own delay in seconds. Activate and Deactivate run as coroutines on this
 * component. Destroy hands the delay to Unity's delayed Destroy, and ReloadLevel reloads a scene
 * after waiting.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectActivator : MonoBehaviour
    {
        public enum Action
        {
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            Call
        }


        [Serializable]
        public class Entry
        {
            public GameObject target; // the game object to target
            public Action action; // the action to perform on the game object
            public float delay; // the delay before the action is invoked
        }


        [Serializable]
        public class Entries
        {
            public Entry[] entries;
        }


        public Entries entries = new Entries();


        private void Awake()
        {
            // cycle through all the entries
            foreach (var entry in entries.entries)
            {
                switch (entry.action)
                {
                    case Action.Activate:
                        {
                            // Coroutines stop if this component's object is deactivated or
                            // destroyed before the delay ends, and the target then never changes.
                            StartCoroutine(Activate(entry));
                            break;
                        }
                    case Action.Deactivate:
                        {
                            StartCoroutine(Deactivate(entry));
                            break;
                        }
                    case Action.Destroy:
                        {
                            // Unlike the coroutine cases, this destruction is scheduled by the
                            // engine and still happens if this object goes away first.
                            Destroy(entry.target, entry.delay);
                            break;
                        }
                    case Action.ReloadLevel:
                        {
                            StartCoroutine(ReloadLevel(entry));
                            break;
                        }
                }
            }
        }


        private IEnumerator Activate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }


        private IEnumerator Deactivate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }


        private IEnumerator ReloadLevel(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            // Index 0 is the first currently loaded scene, not the first scene in the build list.
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).path);
        }
    }
}
