/*
 * Declares Test, a MonoBehaviour with no members, so attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Fish
{
	public class Test : MonoBehaviour
	{
	}
}
