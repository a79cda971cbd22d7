/*
 * Shows the linked block's number in a child UI text at start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RoadSystem
{
    public class BlockRef : MonoBehaviour
    {
        public Block block;

        void Start()
        {
            GetComponentInChildren<Text>().text = block.BlockNumber.ToString();
        }
    }
}
