// Stand-in for the Unity engine: Transform and RectTransform (world position through the parent chain,
// scale, z rotation, children).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 scale = Vector3.one;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent => parentTransform;
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 localScale { get => scale; set => scale = value; }
        public Vector3 lossyScale => parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale);

        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPos);
            set => localPos = parentTransform == null ? value : Divide(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 up
        {
            get => rotation * Vector3.up;
            // Only the x and y of the given vector are used, to set a turn about z. Unity's up
            // setter turns the whole rotation so that up points along any 3D vector.
            set => rotation = Quaternion.Euler(0, 0, (float)(System.Math.Atan2(-value.x, value.y) * 180 / System.Math.PI));
        }

        static Vector3 Divide(Vector3 v, Vector3 s) => new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);

        /// <summary>Keeps the world position, rotation and scale, as Unity does by default.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = p;
            rotation = r;
            scale = newParent == null ? s : Divide(s, newParent.lossyScale);
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(System.Math.Min(index, parentTransform.children.Count), this);
        }

        /// <summary>Self: the move is turned by the object's rotation, not scaled.</summary>
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position = position + (relativeTo == Space.Self ? rotation * translation : translation);

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion turn = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRot = localRot * turn;
            else rotation = turn * rotation;
        }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return gameObject;
            foreach (Transform child in children.ToArray())
                foreach (GameObject g in child.Hierarchy()) yield return g;
        }

        internal RectTransform ToRect()
        {
            if (this is RectTransform rect) return rect;
            rect = new RectTransform { localPos = localPos, localRot = localRot, scale = scale, parentTransform = parentTransform, children = children };
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = rect;
            foreach (Transform child in children) child.parentTransform = rect;
            GameObject go = gameObject;
            go.components[go.components.IndexOf(this)] = rect;
            rect.gameObject = go;
            go.transform = rect;
            return rect;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => localPos; set => localPos = value; }
    }
}
