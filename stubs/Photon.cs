// Stand-in for Photon, the multiplayer plug-in: a view that knows whether this copy is the owner's, and a
// stream that carries values from the writer to the reader in order. No network is reached.
using System.Collections.Generic;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public class PhotonView : UnityEngine.MonoBehaviour
{
	public bool isMine;
}

public class PhotonStream
{
	readonly Queue<object> values;
	public bool isWriting;
	public PhotonStream(bool isWriting, Queue<object> values) { this.isWriting = isWriting; this.values = values; }
	public void SendNext(object value) { values.Enqueue(value); }
	public object ReceiveNext() { return values.Dequeue(); }
}

public class PhotonMessageInfo { }
