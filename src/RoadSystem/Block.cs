using UnityEngine;

namespace RoadSystem
{
    [System.Serializable]
    public class Block : MonoBehaviour
    {

        public Vector3 startPos;
        public Vector3 endPos;
        public float angle;
        public Vector3 offset;
        public Vector3 direction;


        /// This variable defines the direction the block should be built. Typically you want to leave this true, unless the direction is incorrect.
        public bool FlipDiriction = true;


        /// Whether the block can be rotated.
        public bool canBeRotated;
        /// Whether the block can be flipped.
        public bool canBeFlipped;


        public float AngleD;

        public bool flipped = false;

        [HideInInspector]
        public BlockRef bref;
        [HideInInspector]
        public int BlockNumber;


        void Awake()
        {


            // Unit vector in the XZ plane from AngleD degrees: 0 gives (0,0,1) and 90 gives
            // (1,0,0).
            direction = new Vector3(Mathf.Sin(Mathf.Deg2Rad * AngleD), 0.0f, Mathf.Cos(Mathf.Deg2Rad * AngleD));
        }
        /// <summary>
        /// Same formula as Awake, but AngleD is left unchanged.
        /// </summary>
        public void CalculateAngle(float xAngle)
        {

            direction = new Vector3(Mathf.Sin(Mathf.Deg2Rad * xAngle), 0.0f, Mathf.Cos(Mathf.Deg2Rad * xAngle));
        }

        // Get the position of the "end" child.
        public Vector3 GetEndPosition()
        {


            // Needs a child named "end". Without one, Find returns null and reading position
            // throws.
            return transform.FindChild("end").position;
        }
        void OnDisable()
        {
            // Hides this block's number label along with it; OnEnable shows it again (undo, redo).
            if (bref)
                bref.gameObject.SetActive(false);
        }
        void OnEnable()
        {
            if (bref)
                bref.gameObject.SetActive(true);
        }

        public void FlipBlock()
        {
            if (!canBeFlipped) 
                return;
            // Mirrors by negating local Z scale, so flipping twice restores the block. The flipped
            // flag toggles even when direction is kept.
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, -transform.localScale.z);
            if (FlipDiriction) direction = new Vector3(-direction.x, -direction.y, -direction.z);
            flipped = !flipped;
        }
    }

}
