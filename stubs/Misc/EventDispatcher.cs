// Stand-in for UnionAssets' event dispatcher base (plain stand-in: only the MonoBehaviour base SAC_Singleton needs).
using UnityEngine;

namespace UnionAssets.FLE
{
	public class EventDispatcher : MonoBehaviour { }
}
