// Stand-in for ExitGames.Client.Photon.Hashtable (Photon's property table: a missing key reads as null).
using System.Collections.Generic;
using System.Linq;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { return TryGetValue(key, out object v) ? v : null; }
            set { base[key] = value; }
        }

        public override string ToString() => "{" + string.Join(", ", this.Select(p => p.Key + "=" + p.Value)) + "}";
    }
}
