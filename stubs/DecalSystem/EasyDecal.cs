// Stand-in for Easy Decal (ch.sycoforge.Decal.EasyDecal: a decal baked into its mesh or not)
using UnityEngine;

namespace ch.sycoforge.Decal
{
    public class EasyDecal : MonoBehaviour
    {
        [SerializeField]
        bool baked;

        public bool Baked
        {
            get => baked;
            set
            {
                if (value && !baked) Debug.Log(name + ": decal baked");
                baked = value;
            }
        }
    }
}
