/*
 * Tabbed fish guide window. Start wires each toggle under the group to show or hide the element
 * with the same index, selects the first tab and sizes the frame. Tab 0's two children and the
 * frame height each switch between two layouts, depending on whether Game.roomId is at least
 * 280060000.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
public class GameFishBook : WindowBase
{
    public UIToggleGroupFnt group;

    public GameObject[] elements;
    public RectTransform frameTran;

    void Start()
    {
        group.Refresh();

        for (int i = 0, count = group.transform.childCount; i < count; i++)
        {
            // Copies the loop index so each listener captures its own tab number, not the shared
            // loop variable.
            int ii = i;
            group.transform.GetChild(i).GetComponent<Toggle>().onValueChanged.AddListener((value) =>
                {
                    OnSelectTab(ii, value);
                }
            );
        }

        SelectTab(0);
        InitFrame();
    }

    void SelectTab(int index)
    {
        if (index < group.transform.childCount)
        {
            group.transform.GetChild(index).GetComponent<Toggle>().isOn = true;
        }
    }

    void OnSelectTab(int index, bool isOn)
    {
        // Runs for both on and off changes, so each element's active state follows its toggle;
        // elements needs an entry for every toggle index.
        var go = elements[index].gameObject;
        go.SetActive(isOn);
        if (index == 0)
        {
            if (Game.roomId >= 280060000)
            {
                go.transform.GetChild(0).gameObject.SetActive(true);
                go.transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                go.transform.GetChild(0).gameObject.SetActive(false);
                go.transform.GetChild(1).gameObject.SetActive(true);
            }
        }
    }
    
    void InitFrame()
    {
        if (Game.roomId >= 280060000)
        {
            frameTran.SetSizeDeltaHeight(555);
        }
        else
        {
            frameTran.SetSizeDeltaHeight(530);
        }
        
    }
    public void CallFish(string str)
    {
    }
    public void CallFish2(string str)
    {

    }

 
}
}
