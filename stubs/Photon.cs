// Stand-in for the Photon networking library: offline, the local player is the only player (ID 1).
using UnityEngine;

namespace Photon
{
    public class PunBehaviour : MonoBehaviour { }
}

public class PhotonView : MonoBehaviour { }

public sealed class PhotonPlayer
{
    public int ID { get; private set; }
    internal PhotonPlayer(int id) { ID = id; }
}

public static class PhotonNetwork
{
    public static readonly PhotonPlayer player = new PhotonPlayer(1);
}
