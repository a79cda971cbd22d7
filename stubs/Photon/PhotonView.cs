// Stand-in for Photon PUN 1's PhotonView, PunRPC, PhotonTargets and Photon.PunBehaviour: buffered RPCs
// are kept per view ID.
using System.Collections.Generic;
using UnityEngine;

public class PunRPC : System.Attribute { }

public enum PhotonTargets { OthersBuffered }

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

    // OthersBuffered: nothing runs on this client; the call is kept for the others.
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!buffered.TryGetValue(viewID, out var list)) buffered[viewID] = list = new List<(string, object[])>();
        list.Add((methodName, parameters));
    }
}

namespace Photon
{
    public class PunBehaviour : MonoBehaviour { }
}
