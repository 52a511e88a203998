/*
 * Shows a wing preview and, after the wing's show animation, a cannon that fires on a loop.
 * OnEnable loads the wing under wingParent, and LoadWing schedules LoadCannon after the length of
 * the show clip. LoadCannon pops the cannon in and starts a repeating action that calls FireFunc,
 * which plays the fire animation and spawns a bullet through CreateBullet. Bullets alternate
 * between the normal and fury prefabs via isNormalBullet. OnDisable stops the actions on the wing
 * and cannon and destroys both.
 */
using UnityEngine;
using Fish;

public class NoticeLoadWing : MonoBehaviour {

	public GameObject wingParent;
	public GameObject cannonParent;

	public string wingID;
	public string cannonName;
	public string showAnimMotionName;
	public string fireAnimName;

	public string bulletNormalName;
	public string bulletFuryName;

	private Vector3 netOffset = new Vector3(0f,60f, 0f);

	private GameObject wing;
	private GameObject weapon;

	private GAction fireLoopAction;

	private bool isNormalBullet = true;

	void OnEnable () {
		if(wingParent != null){
			LoadWing(wingParent,wingID);
		}
	}

	void OnDisable () {
		if(wing != null){
			GameObjectExtension.StopAllActions(wing.gameObject);
			Destroy(wing);
		}

		if(weapon != null){
			GameObjectExtension.StopAllActions(weapon.gameObject);
			Destroy (weapon);
		}
    }

    public void LoadWing (GameObject _parent,string wingId) {
        // The prefab name is "1" followed by the wing id string.
        wing = Asset.LoadPrefab(_parent.transform, "ui_wing", "1" + wingId);
        // wing is already stored when this returns early, so OnDisable can still destroy it.
        if (wing == null || !gameObject.activeInHierarchy) return;
        Spine.Unity.SkeletonGraphic[] skes = wing.GetComponentsInChildren<Spine.Unity.SkeletonGraphic>();

        if (skes != null)
        {
            foreach (Spine.Unity.SkeletonGraphic ske in skes)
            {
                // Queues the standby loop on track 0 after whatever is already playing.
                ske.AnimationState.AddAnimation(0, "standby", true, 0);
            }
        }

        // Passing true includes inactive children, so every part ends up on the UI layer.
        foreach (Transform trans in wing.GetComponentsInChildren<Transform>(true))
        {
            trans.gameObject.layer = LayerMask.NameToLayer("UI");
        }
        Animator anim = wing.GetComponentInChildren<Animator>();
        if ( anim != null && wing.activeInHierarchy) {
			anim.Play("Show");
			if(cannonParent && !string.IsNullOrEmpty(cannonName) && !string.IsNullOrEmpty(showAnimMotionName))
			{
				// Cancels a pending call first so enabling again does not schedule two cannons.
				CancelInvoke("LoadCannon");
				Invoke("LoadCannon",GetClipLength(anim,showAnimMotionName));
			}
		}
		// int.Parse throws for a non-numeric wing id.
		wing.transform.localScale = Wing.inst.GetWingScale(int.Parse(wingId));
	}


	private float GetClipLength(Animator animator, string clipName){
		AnimationClip[] animClips = animator.runtimeAnimatorController.animationClips;
		for(int i=0;i<animClips.Length;++i){
			if(animClips[i].name == clipName.Trim()){
				return animClips[i].length;
			}
		}
        // An unknown clip name returns 0, so LoadCannon is invoked without delay.
        return 0;
    }

	void LoadCannon(){
		if (!cannonParent || string.IsNullOrEmpty(cannonName))
			return;
		
		weapon = Asset.LoadPrefab(cannonParent.transform,"ui_cannon", cannonName);
		Vector3 targetScale =Wing.inst.GetWingScale(int.Parse(wingID));
		// Starts small, then grows to the target plus 0.1 in 0.12 s and settles on the target in
		// 0.03 s.
		weapon.transform.localScale = new Vector3(0.2f,0.2f,1f);
		
		
		// Waits 0.2 s, fires, waits 1.6 s, then reruns itself, so shots come every 1.8 s until the
		// actions are stopped.
		fireLoopAction = GAction.Sequence(
			GAction.DelayTime(0.2f),
			GAction.CallFunc(()=>{
				FireFunc();
			}),
			GAction.DelayTime(1.6f),
			GAction.CallFunc(()=>{
				weapon.RunAction(fireLoopAction);
			})
		);
		weapon.RunAction(
			GAction.Sequence(
				GAction.ScaleTo(0.12f,targetScale.x + 0.1f,targetScale.y + 0.1f,1f),
				GAction.ScaleTo(0.03f,targetScale.x,targetScale.y,1f),
				fireLoopAction
			)
		);
	}

	private void FireFunc()
	{
		if (weapon) {
			// This cannon uses a legacy Animation under a child named root and is stopped first so
			// the fire clip restarts; others use an Animator on the cannon itself.
			if (cannonName == "cannon_111") { //这里只是能量塔111
				Animation weaponAnim = weapon.transform.Find("root").GetComponentInChildren<Animation> ();
				weaponAnim.Stop ();
				weaponAnim.Play(fireAnimName);
			} else {
				Animator weaponAnim = weapon.GetComponent<Animator> ();
				if (weaponAnim) {
					weaponAnim.Play(fireAnimName);
				}
			}

			if (wing) {
				// Bullets are scaled by the wing's scale, not the cannon's.
				CreateBullet (wing.transform.localScale);
			}
		}
	}

	public void CreateBullet(Vector3 targetScale)
	{
		if (weapon == null) {
			return ;
		}

		BulletNode mBullet = Asset.LoadPrefab<BulletNode>(weapon.transform, "ui_fire",isNormalBullet ? bulletNormalName : bulletFuryName);
		for (int i=0; i<mBullet.transform.childCount; i++) {
			Vector3 scale = mBullet.transform.GetChild (i).localScale;
			// Only x and y follow the wing scale; z is kept.
			mBullet.transform.GetChild (i).localScale = new Vector3 (scale.x * targetScale.x, scale.y * targetScale.y, scale.z);
		}
		
		Vector3 targetPos = mBullet.transform.localPosition + new Vector3(0f, 100f, 0f);
		mBullet.gameObject.RunAction(GAction.Sequence(
			GAction.MoveTo(0.15f, targetPos),
			GAction.CallFunc(()=>{
				// The net name takes the second underscore-separated part of bulletNormalName even
				// for fury shots, so "bullet_5" gives "net_5_ui" and then "net_5_violent_ui".
				string netname = "net_" + bulletNormalName.Split('_')[1] +(isNormalBullet ? "" : "_violent")+ "_ui";
				var netNode = Asset.LoadPrefab<Transform>(weapon.transform, "ui_fire", netname);
				if (netNode) {
					// The net sits 60 units above where the bullet stopped, which is 100 units
					// above its start.
					netNode.localPosition = targetPos + netOffset;
				}
				mBullet.Die(false);
				// The next shot uses the other bullet type only because this flip runs after the
				// bullet lands.
				isNormalBullet = !isNormalBullet;
			})
		));
	}
}
