/*
 * Two-page scroller that snaps to either end. Releasing the scrollbar or clicking a page button
 * picks a target of 0 or 1 and updates the page text and toggle at once. Update then eases the
 * scrollbar toward the target with SmoothDamp until it is within 0.01.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
public class UnlockRoomSlider : MonoBehaviour
{
    public Scrollbar m_Scrollbar;       // 滚动条   
    public ScrollRect m_ScrollRect;
    public List<GameObject> txtObjs;
    public List<Toggle> toggleObjs;

    private float mTargetValue;             // 滚动条目标值
    private bool mNeedMove;                 // 是否是自动移动
    private const float MOVE_SPEED = 2f;    // 自动移动的速度
    private const float SMOOTH_TIME = 0.2f; // 减速阻尼
    private float mMoveSpeed;               // 移动速度

    // 按下滚动条时  
    public void OnPointerDown()
    {
        // Stops the automatic movement so that Update does not work against the drag.
        mNeedMove = false;
    }

    // 抬起滚动条时  
    public void OnPointerUp()
    {
        // The halfway point decides the page: 0.5 or less snaps to 0, anything above snaps to 1.
        if (m_Scrollbar.value <= 0.5)
        {
            mTargetValue = 0;
            SetValue(0);
        }
        else
        {
            mTargetValue = 1;
            SetValue(1);
        }
        mNeedMove = true;
        // Clears the SmoothDamp velocity so the glide starts from rest.
        mMoveSpeed = 0f;
    }

    // 点击按钮
    public void OnButtonClick(int value)
    {
        // Values other than 0 and 1 keep the previous target but still restart the movement.
        switch (value)
        {
            case 0:
                mTargetValue = 0;
                SetValue(0);
                break;
            case 1:
                mTargetValue = 1;
                SetValue(1);
                break;
        }
        mNeedMove = true;
    }

    private void Update()
    {
        if (mNeedMove)
        {
            // Setting the value exactly once it is within 0.01 ends the movement, since SmoothDamp
            // only approaches the target gradually.
            if (Mathf.Abs(m_Scrollbar.value - mTargetValue) < 0.01f)
            {
                m_Scrollbar.value = mTargetValue;
                mNeedMove = false;
                return;
            }
            m_Scrollbar.value = Mathf.SmoothDamp(m_Scrollbar.value, mTargetValue, ref mMoveSpeed, SMOOTH_TIME);
        }
    }
    //设置用户当前选择
    private void SetValue(int openIndex)
    {
        for (int i = 0; i < txtObjs.Count; i++)
        {
            txtObjs[i].SetActive(false);
        }
        // openIndex must be a valid index in both lists.
        txtObjs[openIndex].SetActive(true);
        toggleObjs[openIndex].isOn = true;
    }
}
