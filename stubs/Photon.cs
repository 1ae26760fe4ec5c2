// Stand-in for Photon PUN 2 (Photon.Pun, Photon.Realtime). Photon's cloud is a game's server and
// isn't rebuilt: this is an offline room with one client, so every view is the local player's and
// every RPC target includes this client.
using System;
using System.Collections.Generic;
using System.Linq;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon.Realtime
{
    public class Player
    {
        public string NickName = "";
    }

    public class RoomOptions { }

    public class TypedLobby { }
}

namespace Photon.Pun
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PunRPC : Attribute { }

    public enum RpcTarget { All, AllBuffered }

    public class MonoBehaviourPunCallbacks : MonoBehaviour
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnJoinedRoom() { }
    }

    /// <summary>Prefabs by name, which the host fills as Resources would.</summary>
    public class DefaultPool
    {
        public readonly Dictionary<string, GameObject> ResourceCache = new Dictionary<string, GameObject>();
    }

    public class PhotonView : MonoBehaviour
    {
        /// <summary>
        /// Always true in this stub, whereas PUN is true only for views the local client controls.
        /// </summary>
        public bool IsMine => true;
        public Player Owner => PhotonNetwork.LocalPlayer;

        /// <summary>Calls at once every [PunRPC] method of that name on this view's object.</summary>
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            var calls = gameObject.components
                .SelectMany(c => c.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                    .Where(m => m.Name == methodName && m.IsDefined(typeof(PunRPC), true)).Select(m => (c, m))).ToList();
            if (calls.Count == 0) Debug.LogError("PhotonView on " + name + " has no method \"" + methodName + "\" marked [PunRPC].");
            foreach (var (c, m) in calls) Engine.Guard(() => m.Invoke(c, parameters));
        }
    }

    public static class PhotonNetwork
    {
        public static Player LocalPlayer = new Player();
        public static DefaultPool PrefabPool = new DefaultPool();

        static void Callback(Action<MonoBehaviourPunCallbacks> call)
            => Engine.Later(() => { foreach (var c in UnityEngine.Object.FindObjectsOfType<MonoBehaviourPunCallbacks>().Where(c => c.enabled)) Engine.Guard(() => call(c)); });

        public static bool ConnectUsingSettings() { Callback(c => c.OnConnectedToMaster()); return true; }
        public static bool JoinLobby() { Callback(c => c.OnJoinedLobby()); return true; }
        /// <summary>
        /// Room name, options and lobby are ignored; unlike PUN, no server is contacted, and
        /// OnJoinedRoom fires later regardless.
        /// </summary>
        public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby) { Callback(c => c.OnJoinedRoom()); return true; }
        public static void LoadLevel(int levelNumber) => SceneManager.LoadScene(levelNumber);

        /// <summary>
        /// An unknown name throws from the dictionary here, where PUN's default pool logs an error
        /// and returns null.
        /// </summary>
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation)
            => UnityEngine.Object.Instantiate(PrefabPool.ResourceCache[prefabName], position, rotation);

        public static void Destroy(PhotonView targetView) => UnityEngine.Object.Destroy(targetView.gameObject);
        public static void Destroy(GameObject targetGo) => UnityEngine.Object.Destroy(targetGo);
    }
}
