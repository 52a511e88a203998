/*
 * Declares an empty window class with only what WindowBase supplies.
 */
using UnityEngine;
using TMPro;
using Fish;

namespace Fish
{
	public class Charge : WindowBase
	{
                
	}
}
