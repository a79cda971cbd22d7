// Stand-in for Photon PUN 1's PhotonView, PunRPC, PhotonTargets and Photon.PunBehaviour: an RPC runs the
// [PunRPC] methods of this object's behaviours at once when its targets include this client; buffered
// RPCs are kept per view ID.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class PunRPC : System.Attribute { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public class PhotonView : MonoBehaviour
{
    public static Dictionary<int, List<(string method, object[] args)>> buffered = new Dictionary<int, List<(string, object[])>>();
    internal static int lastId;
    public int viewID;
    public int ownerId; // 0: a scene view, owned by the master client

    public bool isMine => ownerId == PhotonNetwork.player.ID || ownerId == 0 && PhotonNetwork.isMasterClient;

    void Awake()
    {
        if (viewID == 0) viewID = ++lastId;
    }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (target == PhotonTargets.AllBuffered || target == PhotonTargets.OthersBuffered || target == PhotonTargets.AllBufferedViaServer)
        {
            if (!buffered.TryGetValue(viewID, out var list)) buffered[viewID] = list = new List<(string, object[])>();
            list.Add((methodName, parameters));
        }
        if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered || target == PhotonTargets.MasterClient && !PhotonNetwork.isMasterClient) return;
        foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
        {
            MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.IsDefined(typeof(PunRPC), true)) m.Invoke(b, parameters);
        }
    }
}

namespace Photon
{
    public class PunBehaviour : MonoBehaviour { }
}
