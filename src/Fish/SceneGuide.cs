/*
 * Marks the guide scene as current on Awake; on destroy it releases game state and turns single
 * mode off.
 */
using Fish;
using DG.Tweening;

namespace Fish {
public class SceneGuide : UnityEngine.MonoBehaviour
{
	public static string SCENE_GUIDE = "guide";

	// Use this for initialization
	void Awake () {
		Global.currentScene = SCENE_GUIDE;
	}
	
	void OnDestroy () {
		Fish.Game.Release();
		Fish.Game.isSingleMode = false;
	}
}

}
