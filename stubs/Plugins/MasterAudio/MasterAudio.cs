// Stand-in for Master Audio by Dark Tonic (the asset-store sound manager). The game only
// imports its namespace (using DarkTonic.MasterAudio;) and calls nothing in it, so this is
// just the namespace with the plugin's manager component, which plays nothing.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	/// <summary>The sound manager object of a scene; no script of the game calls it.</summary>
	public class MasterAudio : MonoBehaviour
	{
	}
}
