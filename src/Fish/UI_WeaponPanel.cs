/*
 * Weapon panel placed at the local seat that collapses on any touch, on laser or bomb start, and
 * when toggled by OnClick. Reopening through OnClick is blocked while the drill skill is active.
 * The touch listener does not swallow touches and is disabled while the panel is hidden, so only
 * the first touch after showing hides it.
 */
using UnityEngine;


namespace Fish
{
public class UI_WeaponPanel : MonoBehaviour
{
	public GameObject root;

	bool isOpen = true;


	TouchListener listener;


	void OnEnable()
	{
		EventCenter.Listen("laser_begin", HideWeaponEvent);
		EventCenter.Listen("nbomb_begin", HideWeaponEvent);
	}

	void OnDisable()
	{
		EventCenter.Ignore("laser_begin", HideWeaponEvent);
		EventCenter.Ignore("nbomb_begin", HideWeaponEvent);
	}


	void Start()
	{
		int relativeSeat = Position.GetRelativeSeat(Game.seatId);
		Vector3 pos = Position.GetSeatPositionUI(relativeSeat);
		transform.localPosition = pos;

		listener = new TouchListener();
		listener.swallow = false;
		listener.enable = true;
		listener.onTouchBegin += HideWeapon;
		TouchEngine.Add(listener);

		// Starts collapsed even though isOpen begins true, and needs listener to be set before
		// this call.
		HideWeapon(Vector2.zero);
	}

	void OnDestroy()
	{
		TouchEngine.Remove(listener);
	}


	public void OnClick()
	{
		if(!isOpen)
		{
			if(!Game.play.isSkillDrill)
			{
				ShowWeapon();
			}
		}
		else
		{
			HideWeapon(Vector2.zero);
		}
	}

	public void ShowWeapon()
	{
		root.RunAction(GAction.Sequence(
			GAction.ScaleTo(0.1f, 1, 1, 1)
		));
		isOpen = true;
		listener.enable = true;
	}

	public bool HideWeapon(Vector2 ptUI)
	{
		if(root != null)
		{
			listener.enable = false;
			root.RunAction(GAction.Sequence(
				GAction.ScaleTo(0.1f, 0, 0, 1)
			));
			isOpen = false;
		}
		return false;
	}

	void HideWeaponEvent(params object[] arr)
	{
		HideWeapon(Vector2.zero);
	}
}

}
