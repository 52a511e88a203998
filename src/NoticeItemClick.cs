/*
 * Handles clicks inside a notice panel. SelectItem ticks the checkmark of the child whose name
 * matches and records a per-day, per-user PlayerPrefs flag for that name, which
 * CheckTodayNoticePoint reads back with the same key format. SetWWWImage downloads an image into a
 * UI Image through a coroutine backed by a static texture cache. JumpTo mostly closes the panel
 * and opens another screen, while JumpToVip and JumpToCopy call the SDK interface.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Fish;
using System;
using System.IO;

public class NoticeItemClick : MonoBehaviour {

	private string lastName = "";

	public void SelectItem( string arr)
	{
		string name = arr;
		if (lastName == name)
			return;
		// The index starts at 1, so child 0 is never touched; children are looked up by
		// Find(i.ToString()), so they must be named by their index.
		for(int i=1;i<this.transform.childCount;i++)
		{
			this.transform.Find(i.ToString()).Find("Background/Checkmark").gameObject.SetActive(name == this.transform.GetChild(i).name);
			if(name == this.transform.GetChild(i).name)
			{
				// The key joins the short date string, the name and the user id, so the flag stops
				// matching once the date changes.
				PlayerPrefs.SetInt(System.DateTime.Now.ToShortDateString()+name+Me.userId.ToString(),1);
			}
		}
	}

	public bool CheckTodayNoticePoint(string key)
	{
		// This must build the key exactly as SelectItem does; a missing key defaults to 0 and
		// reads as false.
		return PlayerPrefs.GetInt(DateTime.Now.ToShortDateString()+key+Me.userId.ToString(),0) == 1;
	}

	public void SetWWWImage(GameObject obj, string url)
	{
		StartCoroutine(LoadImage(obj.GetComponent<Image>(),url));
	}

	/// <summary>
	/// Static, so a texture fetched by one instance is reused by every instance for the same URL.
	/// </summary>
	private static Dictionary<string,Texture2D> list = new Dictionary<string, Texture2D>();
	IEnumerator LoadImage(Image image,string path)
	{
		// A cached null texture counts as a miss and is downloaded again.
		if(list.ContainsKey(path)&& list[path]!=null)
		{
			Texture2D _texture  = list[path];
			// Each cache hit still creates a new Sprite spanning the whole texture with a centred
			// pivot.
			Sprite sprite = Sprite.Create(_texture,new Rect(0, 0, (int)_texture.width, (int)_texture.height), new Vector2(0.5f, 0.5f));
			image.sprite = sprite;
		}else
		{
            // Clears the old sprite so it is not shown while the download runs.
            image.sprite = null;
            WWW www = new WWW(path);
			yield return www;
			Texture2D _texture = www.texture;
			Sprite sprite = Sprite.Create(_texture,new Rect(0, 0, (int)_texture.width, (int)_texture.height), new Vector2(0.5f, 0.5f));
			image.sprite = sprite;
			// Avoids Add throwing when the key already exists, as with a cached null entry.
			if(!list.ContainsKey(path))
				list.Add(path,_texture);
		}
	}

	void OnDisable()
	{
		lastName= "";
	}


	public void JumpTo(string target)
	{
		switch(target)
		{
		case "toHongyun":
			// Destroys the object four parents up before switching tabs; the other tab cases
			// repeat this with a different showTab value.
			Destroy( transform.parent.parent.parent.parent.gameObject);
			Activity.inst.showTab = "鸿运当头";
			// The progress callback is empty; the popup loads only if syncing the activity group
			// succeeds.
			Res.SyncGroups(
				(float p) => {
				},(bool success) => {
					if (success) {
						UIPopup.Load("ui_activity", "activity", false);
					}
				}, "activity" // Atlas目录
			);
			break;
		case "toBaisha":
			Destroy( transform.parent.parent.parent.parent.gameObject);
			Activity.inst.showTab = "狩猎大白鲨";
			Res.SyncGroups(
				(float p) => {
				},(bool success) => {
					if (success) {
						UIPopup.Load("ui_activity", "activity", false);
					}
				}, "activity" // Atlas目录
			);
			break;
		case "toChengzhang":
			Destroy( transform.parent.parent.parent.parent.gameObject);
			Activity.inst.showTab = "成长基金";
			Res.SyncGroups(
				(float p) => {
				},(bool success) => {
					if (success) {
						UIPopup.Load("ui_activity", "activity", false);
					}
				}, "activity" // Atlas目录
			);
			break;
		case "toChengjiu":
			Destroy( transform.parent.parent.parent.parent.gameObject);
			NetSender.SendGetAchievementInfo(1, 0, 0);
			break;
		// Unlike the other cases, this one leaves the panel in place and only sets equipment flags
		// before the network call.
		case "toChibang":
			Equipment.showForge = true;
			Equipment.showTap = "翅膀";
			NetSender.WeaponUnclockHall();
			break;
		case "toShuangdanChongci":
			Destroy( transform.parent.parent.parent.parent.gameObject);
			Activity.inst.showTab = "theme_task";
			Res.SyncGroups(
				(float p) => {
				},(bool success) => {
					if (success) {
						UIPopup.Load("ui_activity", "activity", false);
					}
				}, "activity" // Atlas目录
			);
			break;
		case "toShuangdanDuihuan":
			Destroy( transform.parent.parent.parent.parent.gameObject);
			Activity.inst.showTab = "theme_exchange";
			Res.SyncGroups(
				(float p) => {
				},(bool success) => {
					if (success) {
						UIPopup.Load("ui_activity", "activity", false);
					}
				}, "activity" // Atlas目录
			);
			break;
		}
	}

	public void JumpToVip()
	{
		Debug.Log("dev flap jump to vip");
		// super_vip of -1 falls back to vip level, so -1 with level 3 passes "1" and -1 with level
		// 2 passes "0"; any positive super_vip passes "1".
		if(Me.super_vip >0 || (Me.super_vip == -1 && Me.vipLevel >= 3))
		{
			Framework4Unity.Instance.sdkInterface.ShowElva("1",Me.vipLevel);
		}
		else
		{
			Framework4Unity.Instance.sdkInterface.ShowElva("0",Me.vipLevel);
		}
	}

	public void JumpToCopy(string uid)
	{
		Debug.Log("dev flap jump to copy");
		Framework4Unity.Instance.sdkInterface.WriteClipboard(uid);
		//检测复制是否成功
		Debug.Log("dev read clipboard:"+Framework4Unity.Instance.sdkInterface.ReadClipboard());
		// The tip shows for 2 seconds whatever the clipboard read returned.
		MessageTip.Inst.Show("复制成功", 2f);
	}
}
