// Stand-in for Edelweiss Decal System's runtime decals updater and projectors (decals as data: pose, colour,
// image index; the garage's decal editing acts on the first projector)
using UnityEngine;

namespace Edelweiss.DecalSystem.Example
{
    public class DS_DecalProjector : MonoBehaviour
    {
        public Color vertexColor = Color.white;
        public int uv1RectangleIndex;
    }

    public class RuntimeDecalsUpdater : MonoBehaviour
    {
        public MeshFilter[] m_AffectedMeshFilters = new MeshFilter[1];
        public DS_DecalProjector[] a_Projector;
        public HSVPicker decalPicker;
        public bool xmx;     // decal editing open: the picker's colour and screen drags go to the decals
        bool edit, move, held;
        Vector3 last;
        HSVPicker listened;

        DS_DecalProjector Sel => a_Projector[0];

        void Update()
        {
            if (decalPicker != listened)
            {
                listened = decalPicker;
                decalPicker.onValueChanged.AddListener(c =>
                {
                    if (!this || !xmx || !edit) return;
                    Sel.vertexColor = c;
                    UpdateProjector(Sel);
                });
            }
            // In move mode a drag slides the decal over the body; it is projected again on release.
            bool press = Input.GetMouseButton(0);
            if (xmx && move && press && held) Sel.transform.localPosition += (Input.mousePosition - last) * 0.01f;
            if (xmx && move && held && !press) UpdateProjector(Sel);
            held = press;
            last = Input.mousePosition;
        }

        public void UpdateProjector(DS_DecalProjector p)
        {
            Debug.Log("Decal " + System.Array.IndexOf(a_Projector, p) + ": image " + p.uv1RectangleIndex + ", colour "
                + HexRGB.ColorToHex(p.vertexColor) + ", at " + p.transform.localPosition + ", scale " + p.transform.localScale
                + ", angle " + p.transform.localEulerAngles.z);
        }

        // A removed decal projects nothing (zero size).
        public void RemoveDecals(int value)
        {
            a_Projector[value].transform.localScale = Vector3.zero;
            UpdateProjector(a_Projector[value]);
        }

        public void FlipDecalX() => Scale(new Vector3(-1, 1, 1));

        public void FlipDecalY() => Scale(new Vector3(1, -1, 1));

        void Scale(Vector3 s)
        {
            Sel.transform.localScale = Vector3.Scale(Sel.transform.localScale, s);
            UpdateProjector(Sel);
        }

        // value: the angle in degrees around the projection axis
        public void RotateDecals(float value)
        {
            Vector3 e = Sel.transform.localEulerAngles;
            Sel.transform.localEulerAngles = new Vector3(e.x, e.y, value);
            UpdateProjector(Sel);
        }

        public void editMode() => edit = true;

        public void EnableMove() => move = true;

        public void StopEditMode() => edit = move = false;
    }
}
