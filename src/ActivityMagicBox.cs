/*
 * Drives a lottery-style slot window whose state lives in the shared AllMagicData.inst. InitMaigc
 * lays out the reward items, the draw button and the frame text from the box info and reward list.
 * OnBtnSlot sends a draw request. The MAGIC_SLOT_RESULT event then updates the local counters and
 * starts ActionSlot, which flashes random positions before settling on the drawn one.
 * ShowSlotResultFunc shows the reward and asks for fresh info, whose MAGIC_BASE_INFO event runs
 * InitMaigc again. canSlotBtnUse blocks repeated clicks while a request or animation is in flight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Fish;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Object = UnityEngine.Object;
public class ActivityMagicBox : Fish.WindowBase {

	/// <summary>
	/// Indexed by reward position minus one, so position 1 is items[0]; it needs an entry for every
	/// position used, including the special positions 15 and 16.
	/// </summary>
	public MagicItem[] items;

	public Button slotBtn;

	public GameObject img_time;
	public TextMeshProUGUI txt_frame;

	/// <summary>
	/// Shown for the length of the draw animation, and hidden again when the result appears or the
	/// button is rebuilt.
	/// </summary>
	public GameObject slotAnim_mask;

	float rotateSpeed = 18f;
	/// <summary>
	/// Number of random flashes before the result; at 0.12 s each, the random phase lasts about 16
	/// × 0.12 = 1.92 s.
	/// </summary>
	int splashTime = 16;
    /// <summary>
    /// Position flashed last, or -1 before any flash; GetRandomID rerolls when it would pick this
    /// one again, so no position flashes twice in a row.
    /// </summary>
    int lastSplashId = -1;
    /// <summary>
    /// Set true on enable and false on disable, and cleared by InitItem once the matching special
    /// position is drawn or the round has ended.
    /// </summary>
    bool ctrRotate_pos1 = false;
    bool ctrRotate_pos2 = false;

    /// <summary>
    /// Display objects for position 15; InitItem activates only the one whose fixed item name
    /// matches that position's reward.
    /// </summary>
    public GameObject donghuangzhong_3554_pos1;
    public GameObject jubaopen_3555_pos1;
    public GameObject fantianyin_3556_pos1;    
    public GameObject fantianyin_shandian_pos1;
    /// <summary>
    /// Children found by name in InitReference; InitItem rotates them to a fixed tilt.
    /// </summary>
    private GameObject donghuangzhong_artifact_pos1;
    private GameObject donghuangzhong_lightEffect_pos1;
    private GameObject jubaopen_artifact_pos1;
    private GameObject jubaopen_lightEffect_pos1;
    private GameObject fantianyin_artifact_pos1;
    private GameObject fantianyin_lightEffect_pos1;

    /// <summary>
    /// Same set as the pos1 fields, used for position 16.
    /// </summary>
    public GameObject donghuangzhong_3554_pos2;
    public GameObject jubaopen_3555_pos2;
    public GameObject fantianyin_3556_pos2;  
    public GameObject fantianyin_shandian_pos2;        
    private GameObject donghuangzhong_artifact_pos2;
    private GameObject donghuangzhong_lightEffect_pos2;
    private GameObject jubaopen_artifact_pos2;
    private GameObject jubaopen_lightEffect_pos2;
    private GameObject fantianyin_artifact_pos2;
    private GameObject fantianyin_lightEffect_pos2;

	/// <summary>
	/// Countdown in seconds, copied from dayLeftSeconds and lowered by one on each ShowRemainTime
	/// tick.
	/// </summary>
	int totalSecond;
	GameObject ruleObj;

	/// <summary>
	/// Does nothing while the activity is closed, so the button stays blocked. Otherwise it
	/// rebuilds items, button and text, and re-enables the button only after that. It runs again on
	/// every MAGIC_BASE_INFO event.
	/// </summary>
	public void InitMaigc()
	{
        if (!AllMagicData.inst.msgMagicBoxInfo.isOpen)
        {
            return;
        }

        InitItem();
		InitSlotBtn();
		InitFrameText();        
        canSlotBtnUse = true;
	}    

	void OnEnable() {
        // InitItem rotates the artifact children, so these references are resolved before any
        // refresh the events below can trigger.
        InitReference();
        ctrRotate_pos1 = true;
        ctrRotate_pos2 = true;
		// Each Listen here has a matching Ignore with the same handler in OnDisable, so a disabled
		// window gets no events.
		EventCenter.Listen ("MAGIC_SLOT_RESULT", GetMagicSlotResultSuccess);
		EventCenter.Listen ("MAGIC_BASE_INFO", RefushUI);
		EventCenter.Listen ("MAGIC_RESULT_FINISH", ShowFinish);
		EventCenter.Listen ("MAGIC_FINISH", FinshActivity);
	}

    private void OnDisable()
    {
        ctrRotate_pos1 = false;
        ctrRotate_pos2 = false;
        EventCenter.Ignore("MAGIC_SLOT_RESULT", GetMagicSlotResultSuccess);
        EventCenter.Ignore("MAGIC_BASE_INFO", RefushUI);
        EventCenter.Ignore("MAGIC_RESULT_FINISH", ShowFinish);
        EventCenter.Ignore("MAGIC_FINISH", FinshActivity);

        // Mirrors the condition under which InitFrameText starts the repeating ShowRemainTime.
        if (!AllMagicData.inst.msgMagicBoxInfo.isRoundEnd && AllMagicData.inst.msgMagicBoxInfo.hasGotSlotTime)
        {          
            CancelInvoke("ShowRemainTime");
        }

        // Stops a running ActionSlot or ReactiveSlotBtnClick; canSlotBtnUse then stays as it was
        // until InitMaigc or ShowSlotResultFunc sets it again.
        StopAllCoroutines();
    }   

    private void InitReference()
    {
        // Transform.Find returns null for a missing child name, so reading .gameObject on it
        // throws.
        donghuangzhong_artifact_pos1 = donghuangzhong_3554_pos1.transform.Find("artifact_3554").gameObject;
        jubaopen_artifact_pos1 = jubaopen_3555_pos1.transform.Find("artifact_3555").gameObject;
        fantianyin_artifact_pos1 = fantianyin_3556_pos1.transform.Find("artifact_3556").gameObject;
        donghuangzhong_artifact_pos2 = donghuangzhong_3554_pos2.transform.Find("artifact_3554").gameObject;
        jubaopen_artifact_pos2 = jubaopen_3555_pos2.transform.Find("artifact_3555").gameObject;
        fantianyin_artifact_pos2 = fantianyin_3556_pos2.transform.Find("artifact_3556").gameObject;
    } 

	void InitItem()
	{        
		// Visits positions 1 to Count and looks up each reward by position, so items[i] always
		// pairs with position i+1 whatever the list order. For example, rewards at positions 1, 2
		// and 5 give Count 3: positions 1 and 2 are shown, position 3 is skipped, and 5 is never
		// reached.
		for (int i = 0; i < AllMagicData.inst.msgMagicRewardList.rewardArr.Count; i++) {
			rewardItem item = AllMagicData.inst.msgMagicRewardList.rewardArr.Find(p => p.pos == (i + 1));
			if (item != null) {
                // Position 15 shows whichever of its three display objects matches the reward name
                // and hides the other two.
                if (item.pos == 15)
                {
                    var item_name = item.reward.name;
                    if (donghuangzhong_3554_pos1 != null)
                        donghuangzhong_3554_pos1.SetActive(item_name == "item:13554");
                    if (jubaopen_3555_pos1 != null)
                        jubaopen_3555_pos1.SetActive(item_name == "item:13555");
                    if (fantianyin_3556_pos1 != null)
                        fantianyin_3556_pos1.SetActive(item_name == "item:13556");

                    // Once this position is drawn or the round is over, rotation stops. The shown
                    // artifact is fixed at -90 degrees for the first kind or -105 for the other
                    // two, and its effects are hidden.
                    if (AllMagicData.inst.msgMagicBoxInfo.usedPositions.Contains(15) || AllMagicData.inst.msgMagicBoxInfo.isRoundEnd)
                    {
                        ctrRotate_pos1 = false;
                        if (item_name == "item:13554")
                        {
                            if (donghuangzhong_artifact_pos1 != null)
                                donghuangzhong_artifact_pos1.transform.rotation = Quaternion.Euler(-90, 0, 0);
                            if (donghuangzhong_lightEffect_pos1 != null)
                                donghuangzhong_lightEffect_pos1.SetActive(false);
                        }
                        else if (item_name == "item:13555")
                        {
                            if (jubaopen_artifact_pos1 != null)
                                jubaopen_artifact_pos1.transform.rotation = Quaternion.Euler(-105, 0, 0);
                            if (jubaopen_lightEffect_pos1 != null)
                                jubaopen_lightEffect_pos1.SetActive(false);
                        }
                        else if (item_name == "item:13556")
                        {
                            if (fantianyin_artifact_pos1 != null)
                                fantianyin_artifact_pos1.transform.rotation = Quaternion.Euler(-105, 0, 0);
                            if (fantianyin_lightEffect_pos1 != null)
                                fantianyin_lightEffect_pos1.SetActive(false);
                            if (fantianyin_shandian_pos1 != null)
                                fantianyin_shandian_pos1.SetActive(false);
                        }
                    }                    
                }
                else if (item.pos == 16)
                {
                    // Same handling as position 15, applied to the pos2 objects.
                    var item_name = item.reward.name;
                    if (donghuangzhong_3554_pos2 != null)
                        donghuangzhong_3554_pos2.SetActive(item_name == "item:13554");
                    if (jubaopen_3555_pos2 != null)
                        jubaopen_3555_pos2.SetActive(item_name == "item:13555");
                    if (fantianyin_3556_pos2 != null)
                        fantianyin_3556_pos2.SetActive(item_name == "item:13556");

                    if (AllMagicData.inst.msgMagicBoxInfo.usedPositions.Contains(16) || AllMagicData.inst.msgMagicBoxInfo.isRoundEnd)
                    {
                        ctrRotate_pos2 = false;
                        if (item_name == "item:13554")
                        {
                            if (donghuangzhong_artifact_pos2 != null)
                                donghuangzhong_artifact_pos2.transform.rotation = Quaternion.Euler(-90, 0, 0);
                            if (donghuangzhong_lightEffect_pos2 != null)
                                donghuangzhong_lightEffect_pos2.SetActive(false);
                        }
                        else if (item_name == "item:13555")
                        {
                            if (jubaopen_artifact_pos2 != null)
                                jubaopen_artifact_pos2.transform.rotation = Quaternion.Euler(-105, 0, 0);
                            if (jubaopen_lightEffect_pos2 != null)
                                jubaopen_lightEffect_pos2.SetActive(false);
                        }
                        else if (item_name == "item:13556")
                        {
                            if (fantianyin_artifact_pos2 != null)
                                fantianyin_artifact_pos2.transform.rotation = Quaternion.Euler(-105, 0, 0);
                            if (fantianyin_lightEffect_pos2 != null)
                                fantianyin_lightEffect_pos2.SetActive(false);
                            if (fantianyin_shandian_pos2 != null)
                                fantianyin_shandian_pos2.SetActive(false);
                        }
                    }                   
                }
                // The item is shown as used when its position is already in usedPositions.
                items[i].InitMagicItem(item, AllMagicData.inst.msgMagicBoxInfo.usedPositions.Contains(item.pos));
			}
		}
	}

	/// <summary>
	/// Picks one of three button states. Draws were granted and are used up: the button is grayed.
	/// No draws were ever granted: the button keeps its normal look with a different label, and
	/// OnBtnSlot opens the shop. Draws remain: the count badge shows them, e.g. slotTimes 3 formats
	/// 3 into it.
	/// </summary>
	void InitSlotBtn()
	{
		if (slotAnim_mask) {
			slotAnim_mask.SetActive (false);
		}
		// The button label is taken as the Text on the button's first child.
		var text = slotBtn.transform.GetChild (0).GetComponent<Text> ();		
        if(AllMagicData.inst.msgMagicBoxInfo.hasGotSlotTime && AllMagicData.inst.msgMagicBoxInfo.slotTimes <= 0)
		{
            text.text = Config.Str("string_choujiang");
			slotBtn.GetComponent<Image> ().SetGray ();
			slotBtn.transform.GetChild (0).GetComponent<Text> ().SetGray ();

			img_time.gameObject.SetActive (false);
		}
        else if(!AllMagicData.inst.msgMagicBoxInfo.hasGotSlotTime && AllMagicData.inst.msgMagicBoxInfo.slotTimes <= 0)
		{
            text.text = Config.Str("string_quchongzhi");
			slotBtn.GetComponent<Image> ().SetNormal ();
			slotBtn.transform.GetChild (0).GetComponent<Text> ().SetNormal ();
			img_time.gameObject.SetActive (false);
        }
		else if(AllMagicData.inst.msgMagicBoxInfo.slotTimes > 0)
		{
            text.text = Config.Str ("string_choujiang");
			slotBtn.GetComponent<Image> ().SetNormal ();
			slotBtn.transform.GetChild (0).GetComponent<Text> ().SetNormal ();
			img_time.gameObject.SetActive (true);
			img_time.transform.GetChild (0).GetComponent<TextMeshProUGUI> ().text = string.Format (Config.Str ("string_Xci"), AllMagicData.inst.msgMagicBoxInfo.slotTimes);
		}
	}

	/// <summary>
	/// Text comes from the first matching case: round ended, then draw time granted (live
	/// countdown), then the default prompt. A closed activity overrides any of these last.
	/// </summary>
	void InitFrameText()
	{        
		if (AllMagicData.inst.msgMagicBoxInfo.isRoundEnd) {
			txt_frame.text = Config.Str ("string_benlunhuodongjieshu");
		} else if (AllMagicData.inst.msgMagicBoxInfo.hasGotSlotTime) {
			totalSecond = AllMagicData.inst.msgMagicBoxInfo.dayLeftSeconds;
			// Cancelling first keeps repeated refreshes from stacking several one-second timers;
			// the first tick runs at once.
			CancelInvoke ("ShowRemainTime");
			InvokeRepeating ("ShowRemainTime", 0f, 1f);
		} else {			
			txt_frame.text = Config.Str ("string_leijichongzhi30huodeyicichoujiangjihui");
		}

        if (!AllMagicData.inst.msgMagicBoxInfo.isOpen)
        {
            txt_frame.text = Config.Str("string_benlunhuodongjieshu2");
        }
	}

	void ShowRemainTime()
	{
		if (totalSecond > 0) {
			totalSecond--;			
			// Hours do not wrap. For example, 3725 gives 01:02:05 and 90000 gives 25:00:00.
			string str = string.Format ("{0:D2}:{1:D2}:{2:D2}", totalSecond / 3600, (totalSecond / 60) % 60, totalSecond % 60);			
			txt_frame.text = string.Format (Config.Str ("string_Xhouchongzhikezaihuodechoujiangjihui"), str);
		} else {
			// At zero the timer stops and fresh info is requested; its MAGIC_BASE_INFO reply
			// restarts the countdown from the new dayLeftSeconds.
			CancelInvoke ("ShowRemainTime");
			NetSender.RequestMagicInfo ();
		} 
	}

	void  RefushUI(params object[] arr){
		InitMaigc ();
	}

	void ShowFinish(params object[] arr){
	}   

	void FinshActivity(params object[] arr){
		// The result position is 1-based, so it is shifted to index items.
		int pos = AllMagicData.inst.msgMagicSlotResult.slotResult.pos - 1;
		items [pos].mask.gameObject.SetActive (true);
	}

    /// <summary>
    /// Updates the local counts before the server refresh arrives. With slotTimes 2 the badge shows
    /// 2, then slotTimes becomes 1 and the badge is rewritten to 1. With slotTimes 1 the badge is
    /// hidden and the count drops to 0.
    /// </summary>
    void GetMagicSlotResultSuccess(params object[] arr)
    {        
		if (AllMagicData.inst.msgMagicBoxInfo.slotTimes <= 1) {
			img_time.SetActive (false);
		}
		else {
			img_time.transform.GetChild (0).GetComponent<TextMeshProUGUI> ().text = string.Format (Config.Str ("string_Xci"), AllMagicData.inst.msgMagicBoxInfo.slotTimes);
		}
        AllMagicData.inst.msgMagicBoxInfo.slotTimes--;
        if (AllMagicData.inst.msgMagicBoxInfo.slotTimes >= 0)
            img_time.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = string.Format(Config.Str("string_Xci"), AllMagicData.inst.msgMagicBoxInfo.slotTimes);
		// Removing the drawn position before ActionSlot matters: canUsePos.Count decides whether
		// random flashing runs, and GetRandomID picks only from what remains.
		if (AllMagicData.inst.msgMagicBoxInfo.canUsePos.Contains (AllMagicData.inst.msgMagicSlotResult.slotResult.pos)) {
			AllMagicData.inst.msgMagicBoxInfo.canUsePos.Remove (AllMagicData.inst.msgMagicSlotResult.slotResult.pos);
		}
        if (!AllMagicData.inst.msgMagicBoxInfo.usedPositions.Contains(AllMagicData.inst.msgMagicSlotResult.slotResult.pos))
        {
            AllMagicData.inst.msgMagicBoxInfo.usedPositions.Add(AllMagicData.inst.msgMagicSlotResult.slotResult.pos);
        }
		StartCoroutine (ActionSlot ());
    }

    /// <summary>
    /// Random flashing runs only while more than one undrawn position remains. The result position
    /// then flashes six times, 0.14 s apart plus a final 0.2 s wait (about 0.9 s), before
    /// ShowSlotResultFunc runs.
    /// </summary>
    IEnumerator ActionSlot()
	{
        if (slotAnim_mask) {
			slotAnim_mask.SetActive (true);
		}
		// GetRandomID must find a position different from lastSplashId, which needs at least two
		// candidates.
		if (AllMagicData.inst.msgMagicBoxInfo.canUsePos.Count > 1) {
			for (int i = 0; i < splashTime; i++) {
				// 播放闪烁特效
                Audio.PlayEffect("magic_slot_random", false);
				int index = GetRandomID ();
                lastSplashId = index;
				items [index - 1].ShowEffectFunc ();
				yield return new WaitForSeconds (0.12f);
			}
		}
        // 播放拉霸结束音效
        Audio.PlayEffect("magic_slot_get", false);
        items [AllMagicData.inst.msgMagicSlotResult.slotResult.pos - 1].ShowSplashFunc ();
		yield return new WaitForSeconds (0.14f);
		items [AllMagicData.inst.msgMagicSlotResult.slotResult.pos - 1].ShowSplashFunc ();
		yield return new WaitForSeconds (0.14f);
		items [AllMagicData.inst.msgMagicSlotResult.slotResult.pos - 1].ShowSplashFunc ();
		yield return new WaitForSeconds (0.14f);
		items [AllMagicData.inst.msgMagicSlotResult.slotResult.pos - 1].ShowSplashFunc ();
		yield return new WaitForSeconds (0.14f);
		items [AllMagicData.inst.msgMagicSlotResult.slotResult.pos - 1].ShowSplashFunc ();
		yield return new WaitForSeconds (0.14f);
		items [AllMagicData.inst.msgMagicSlotResult.slotResult.pos - 1].ShowSplashFunc ();
		yield return new WaitForSeconds (0.2f);
		ShowSlotResultFunc ();
	}

	/// <summary>
	/// Range with int arguments excludes the upper bound, so any index into canUsePos can come out.
	/// The pick recurses until it differs from the last flash, and the result is a 1-based
	/// position.
	/// </summary>
	int GetRandomID()
	{
		int result = AllMagicData.inst.msgMagicBoxInfo.canUsePos [UnityEngine.Random.Range (0, AllMagicData.inst.msgMagicBoxInfo.canUsePos.Count)];
        if (lastSplashId == result)
        {
            return GetRandomID();
        }
        else
        {
            return result;
        }
	}

    /// <summary>
    /// Used only on the shop path, where no server reply would set the flag back.
    /// </summary>
    IEnumerator ReactiveSlotBtnClick() {
        yield return new WaitForSeconds(0.5f);
        canSlotBtnUse = true;
    }
    
    /// <summary>
    /// Cleared by each accepted click; set again by InitMaigc, ShowSlotResultFunc or
    /// ReactiveSlotBtnClick.
    /// </summary>
    bool canSlotBtnUse = true;
	public void OnBtnSlot()
	{
        if (!canSlotBtnUse) {
            return;
        }
        canSlotBtnUse = false;
        if (!AllMagicData.inst.msgMagicBoxInfo.isOpen)
        {
            return;
        }
        if (!AllMagicData.inst.msgMagicBoxInfo.hasGotSlotTime && AllMagicData.inst.msgMagicBoxInfo.slotTimes <= 0)
        {
            // No draws and none ever granted: the shop opens instead of a draw.
            Shop.ShowWindow("gift", true);
            // 解决快速点击可能导致流程卡住的问题
            StartCoroutine(ReactiveSlotBtnClick());
            return;
        }
		
		if (AllMagicData.inst.msgMagicBoxInfo.isRoundEnd) {
			MessageBox.Inst.Show (Config.Str ("string_benlunhuodongjieshu"));
			return;
		}

        // The reply arrives as MAGIC_SLOT_RESULT and drives the animation.
        if (AllMagicData.inst.msgMagicBoxInfo.slotTimes > 0) {
			NetSender.RequestMagicSlotResult ();           
        }
	}

	public void OnBtnClose()
	{
		CloseWindow ();
	}

	public void OnBtnRuleOpen()
	{
		// The first Button found under the loaded popup is wired to close it.
		ruleObj = UIPopup.Load ("ui_activity_magic_box", "magicbox_rule", false);
		if (ruleObj != null)
			ShowAnimation (ruleObj);
		ruleObj.GetComponentInChildren <Button> ().onClick.AddListener (OnBtnRuleClose);
	}

	public void OnBtnRuleClose()
	{
		if (ruleObj != null)
			Destroy (ruleObj);
		Audio.PlayEffect ("window_hide");
	}

	/// <summary>
	/// If a mask child exists, its alpha starts at 0 and it fades in. The anchor starts at 0.2
	/// scale, overshoots to 1.1 and settles at 1, then calls OnShown. A SortingNode with needTouch
	/// lets SortingNodeManager give the popup its own sorting Canvas and a GraphicRaycaster on its
	/// next pass.
	/// </summary>
	void ShowAnimation(GameObject go)
	{
		if (go.transform.Find ("mask") != null) {
			var mask = go.transform.Find ("mask").GetComponent<Image> ();
			var color = mask.color;
			color.a = 0f;
			mask.color = color;
			mask.gameObject.RunAction (GAction.FadeTo (0.417f, 0.97f));
		}

		GameObject anchor = go.transform.Find ("anchor").gameObject;
		if(anchor == null)
		{
			anchor = go.transform.Find ("anchor").gameObject;
		}
		if (anchor != null) {
			anchor.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
			anchor.RunAction (GAction.Sequence (new GAction[] {
				GAction.ScaleTo (8f / 60, 1.1f, 1.1f, 1f).Ease (EaseType.QuadOut),
				GAction.ScaleTo (10f / 60, 1f, 1f, 1f).Ease (EaseType.QuadIn),
				GAction.CallFunc (OnShown),
			}));
		}
		if (go.GetComponent<SortingNode> () == null) {
			go.AddComponent<SortingNode> ().needTouch = true;
		}
		Audio.PlayEffect ("window_show");		
	}

	/// <summary>
	/// Hides the animation mask and turns the reward name into a MsgGiftItem: chips become 101,
	/// diamonds 102. Any other name is split on ":1" and the second part is parsed, e.g. item:12345
	/// gives 2345.
	/// </summary>
	void ShowSlotResultFunc()
	{
		if (slotAnim_mask) {
			slotAnim_mask.SetActive (false);
		}

		List<MsgGiftItem> rewardList = new List<MsgGiftItem> ();
		var name = AllMagicData.inst.msgMagicSlotResult.slotResult.reward.name;
		if (name == "user:chip") {
			rewardList.Add (new MsgGiftItem (101, AllMagicData.inst.msgMagicSlotResult.slotResult.reward.count, -1));
		} else if (name == "user:diamond") {
			rewardList.Add (new MsgGiftItem (102, AllMagicData.inst.msgMagicSlotResult.slotResult.reward.count, -1));
		} else {
			var item = int.Parse (name.Split (new string[]{ ":1" }, StringSplitOptions.None) [1]);
			rewardList.Add (new MsgGiftItem (item, AllMagicData.inst.msgMagicSlotResult.slotResult.reward.count, -1));
		}
		GameReward.Inst.ShowReward (rewardList);
        StopAllCoroutines();

		// Marks the drawn position as used on screen.
		int pos = AllMagicData.inst.msgMagicSlotResult.slotResult.pos - 1;
		items [pos].mask.gameObject.SetActive (true);

		// An empty canUsePos means every position has been drawn, so the round-end text replaces
		// the countdown.
		if (AllMagicData.inst.msgMagicBoxInfo.canUsePos.Count <= 0) {
			txt_frame.text = Config.Str ("string_benlunhuodongjieshu");
			if (AllMagicData.inst.msgMagicBoxInfo.hasGotSlotTime)
				CancelInvoke ("ShowRemainTime");
		}

        if (!AllMagicData.inst.msgMagicBoxInfo.isOpen)
        {
            txt_frame.text = Config.Str("string_benlunhuodongjieshu2");
        }

        canSlotBtnUse = true;

        // The reply comes back as MAGIC_BASE_INFO and rebuilds the window through InitMaigc.
        NetSender.RequestMagicInfo ();

    }
}

/// <summary>
/// Holds the latest activity messages in one static instance. The window reads them and also
/// changes the box info locally: slotTimes, canUsePos and usedPositions.
/// </summary>
public class AllMagicData {
	public static AllMagicData inst;

	public MsgMagicBoxInfo msgMagicBoxInfo;
	public MsgMagicRewardList msgMagicRewardList;
	public MsgMagicSlotResult msgMagicSlotResult;
}
