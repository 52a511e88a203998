/*
 * Shows the pearl gift task as a progress bar with a glow overlay, a reward icon with tooltip, and
 * a countdown. RefreshUI rebuilds all of it from PearlGiftData on enable and on each
 * ZHENZHU_UPDATE_TASK event. ZHENZHU_UPDATE_SLIDER moves only the bar and its label during
 * animations. OnDisable removes both listeners and stops the timer.
 */
using UnityEngine;
using UnityEngine.UI;
using Fish;

public class ActivityPearlGiftBoxGame : WindowBase
{
    public Slider _slider;
    private GameObject sliderEffect;
    public Text sliderText;
    public Image rewardIcon;
    public Text countDownText;
    /// <summary>
    /// Reward name shown with the ballinko icon, no count label and fixed tooltip strings.
    /// </summary>
    private string gzItemName { get; } = "gangzhu";

    /// <summary>
    /// Seconds left, seeded by RefreshUI and lowered each tick by CountDownFunc.
    /// </summary>
    private int numRemain;
    private float currentNum; //> 已经获得
    private float requireNum; //需求数量
   
    
    private void RefreshUI(params object[] arr)
    {
        if (PearlGiftData.inst.msgPearlGiftTaskInfo == null) return;
        currentNum = PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.current_peal_count;
        requireNum = PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.require_peal_count;
        // For example, 30 of 120 pearls gives 0.25, and the overlay below gets an x scale of 0.13.
        _slider.value = currentNum / requireNum;
        if (sliderEffect == null)
            sliderEffect = _slider.transform.Find("Fill Area/Fill/activity_pearlgift_game_jdt").gameObject;

        sliderEffect.transform.localScale = new Vector3(_slider.value * 0.52f, 1, 1);
        sliderText.text = string.Format("{0}/{1}", currentNum, requireNum);

        // Only items[0] is read, so the task needs at least one reward.
        string rewardName = PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.items[0].name;
        rewardIcon.sprite = Asset.LoadSprite("atlas_icon", rewardName == gzItemName ? "icon_ballinko" : Config.GetItemIcon(rewardName));
        int itemCount = PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.items[0].count;
        rewardIcon.transform.Find("txt_num").GetComponent<Text>().text = itemCount < 1 || rewardName == gzItemName ? "" : Utils.AbbrWan(itemCount);
        var itemData = rewardIcon.GetComponent<ActivityTipsPointer>();
        // Without a config entry, the tooltip keeps its earlier title and description.
        if (rewardName != gzItemName)
        {
            var cfgItem = Utils.GetItem(rewardName);
            if (cfgItem != null)
            {
                itemData.title = Config.Str(cfgItem.itemName);
                itemData.desc = Config.Str(cfgItem.itemDesc);
            }
        }
        else
        {
            itemData.title = Config.Str("string_xingyuntanqiu");
            itemData.desc = Config.Str("string_xingyuntanqiumiaoshu");
        }
        // Runs after the general setup and overrides it: item:13104 swaps the icon and title but
        // keeps the config description, while chip and diamond swap only the sprite.
        if (rewardName == "item:13104")
        {
            rewardIcon.sprite = Asset.LoadSprite("atlas_icon", "icon_fury_none");
            itemData.title = Config.Str("string_kuangbao");
        }
        else if (rewardName == "user:chip")
        {
            rewardIcon.sprite = Asset.LoadSprite("atlas_icon", "icon_gold3");
        }
        else if (rewardName == "user:diamond")
        {
            rewardIcon.sprite = Asset.LoadSprite("atlas_icon", "icon_diamond3");
        }
        numRemain = PearlGiftData.inst.msgPearlGiftTaskInfo.countdown_sec;
        //剩余时间倒计时
        CancelInvoke("CountDownFunc");
        InvokeRepeating("CountDownFunc", 0, 1f);
    }
    
    void OnEnable()
    {
        RefreshUI();
        EventCenter.Listen("ZHENZHU_UPDATE_TASK", RefreshUI);
        EventCenter.Listen("ZHENZHU_UPDATE_SLIDER", UpdateSlider);//动画过程中手动设定slider进度
    }

    void OnDisable()
    {
        EventCenter.Ignore("ZHENZHU_UPDATE_TASK", RefreshUI);
        EventCenter.Ignore("ZHENZHU_UPDATE_SLIDER", UpdateSlider);
        CancelInvoke("CountDownFunc");
    }

    public void OnCloseFunc()
    {
        CloseWindow();
    }

    private void CountDownFunc()
    {
        if (numRemain <= 0) return;
        // The count drops before it is displayed, so the first tick shows one second less; 90061
        // shows as 1 day, 1 hour, 1 minute, 0 seconds.
        numRemain--;
        int second = numRemain % 60;
        int minute = (numRemain / 60) % 60;
        int hour = (numRemain / 3600) % 24;
        int day = numRemain / 86400;
        
        string remainTime = hour < 100 ? string.Format(Fish.Config.Str("string_shengyushijiang3"), day, hour, minute, second) : string.Format(Fish.Config.Str("string_shengyushijiang4"), day, hour, minute, second);
        countDownText.text = remainTime;
    }

    //动画过程中手动设定slider进度
    private void UpdateSlider(params object[] arr) {
        // The first argument must be a boxed int; the overlay scale and currentNum stay unchanged.
        if (arr.Length != 0) {
            sliderText.text = (int)arr[0] + "/" + PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.require_peal_count;
            _slider.value = (float)(int)arr[0] / PearlGiftData.inst.msgPearlGiftTaskInfo.taskInfo.require_peal_count;
        }
    }
}
