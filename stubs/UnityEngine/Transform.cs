// Stand-in for Unity's Transform and RectTransform: a parent/child tree of translate-rotate-scale poses.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition, localScale = Vector3.one;
        Quaternion lr = Quaternion.identity;
        [NonSerialized] internal Transform par;
        [NonSerialized] internal List<Transform> kids = new List<Transform>();

        public Quaternion localRotation
        {
            get => lr;
            set => lr = Quaternion.Dot(value, value) < 1e-12f ? Quaternion.identity : value;
        }

        public Transform parent { get => par; set => SetParent(value); }
        public Transform root => par == null ? this : par.root;
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
                if ((t = t.kids.Find(k => k.name == part)) == null) return null;
            return t;
        }
        public Transform FindChild(string n) => Find(n);

        static Vector3 Div(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        public Vector3 TransformPoint(Vector3 p)
        {
            p = localPosition + lr * Vector3.Scale(localScale, p);
            return par == null ? p : par.TransformPoint(p);
        }
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (par != null) p = par.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(lr) * (p - localPosition), localScale);
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public Vector3 position
        {
            get => par == null ? localPosition : par.TransformPoint(localPosition);
            set => localPosition = par == null ? value : par.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => par == null ? lr : par.rotation * lr;
            set => localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value;
        }
        public Vector3 lossyScale => par == null ? localScale : Vector3.Scale(par.lossyScale, localScale);
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Matrix4x4 localToWorldMatrix =>
            par == null ? Matrix4x4.TRS(localPosition, lr, localScale) : par.localToWorldMatrix * Matrix4x4.TRS(localPosition, lr, localScale);

        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
        }

        public void Rotate(float x, float y, float z) => localRotation = lr * Quaternion.Euler(x, y, z);
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = go.activeInHierarchy;
            Attach(p, worldPositionStays);
            if (was != go.activeInHierarchy) Host.Propagate(go, !was);
        }

        internal void Attach(Transform p, bool stays)
        {
            Vector3 pos = position, s = lossyScale;
            Quaternion r = rotation;
            par?.kids.Remove(this);
            par = p;
            p?.kids.Add(this);
            if (!stays) return;
            rotation = r;
            position = pos;
            localScale = p == null ? s : Div(s, p.lossyScale);
        }

        public void DetachChildren()
        {
            foreach (Transform k in kids.ToArray()) k.SetParent(null);
        }

        // Takes the place of the GameObject's old Transform (AddComponent<RectTransform>).
        internal void Take(Transform old)
        {
            localPosition = old.localPosition;
            lr = old.lr;
            localScale = old.localScale;
            par = old.par;
            kids = old.kids;
            foreach (Transform k in kids) k.par = this;
            if (par != null) par.kids[par.kids.IndexOf(old)] = this;
            old.dead = true;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// The rect comes from sizeDelta alone around a centred pivot; in Unity it also depends on
        /// the anchors and the pivot, so it differs when the anchors are apart or the pivot is
        /// moved.
        /// </summary>
        public Rect rect => new Rect(-0.5f * sizeDelta.x, -0.5f * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }
}
