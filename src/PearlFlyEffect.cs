/*
 * Moves a UI object through scripted GAction sequences. Start waits two seconds, then flies the
 * object from ptFrom to ptTo while shrinking it to half size, calls actionFinish and removes it.
 * DropCrystal is a separate sequence that pops the object out, holds it, then collects it toward a
 * given point.
 */
using Fish;
using UnityEngine;

public class PearlFlyEffect : MonoBehaviour
{
    /// <summary>
    /// Set by the caller before Start, which reads ptFrom and ptTo once.
    /// </summary>
    [HideInInspector]
    public Vector2 ptFrom;
    [HideInInspector]
    public Vector2 ptTo;
    [HideInInspector]
    public int seatId;
    [HideInInspector]
    public int showNum;
    public System.Action actionFinish;
    public GameObject showAddNumText;

    // 正常来说，抛出时间消耗是离抛出地点的距离来决定  
    private void Start()
    {
        gameObject.transform.localPosition = ptFrom;
        
        // The log keeps long throws from taking much longer: a distance of 999 gives
        // log10(1000)/3.5, about 0.86 s.
        float fTime = Mathf.Log10(Vector2.Distance(ptFrom, ptTo) + 1) / 3.5f;
        gameObject.RunAction(
            GAction.Sequence(
                GAction.DelayTime(2f),
                GAction.Spawn(
                    GAction.MoveTo(fTime, new Vector3(ptTo.x, ptTo.y, 0)).Ease(EaseType.QuadIn),
                    GAction.ScaleTo(fTime, 0.5f, 0.5f, 1f)
                ),
                GAction.CallFunc(() => {
                    // Called without a null check, so actionFinish must be assigned.
                    actionFinish();
                }),
                GAction.RemoveSelf()
            )
        );
    }

    private void DropCrystal(Vector2 fromPos, Vector2 desPos)
    {
        // point1 lands within 100 units sideways and up to 100 above fromPos, and point2 continues
        // a little further in the same direction.
        var randomX = Random.Range(-1f, 1f);
        var randomY = Random.Range(0f, 1f);
        Vector2 point1 =
            new Vector2(fromPos.x + randomX * 100, fromPos.y + randomY * 100);
        Vector2 point2 = new Vector2(point1.x + randomX * 40, point1.y + randomY * 20);
        // Both points go through Utils.Clamp with bounds 150 in from the left, right and bottom
        // edges and 100 from the top.
        Utils.Clamp(ref point1, new Vector2(150, 150),
            new Vector2(Position.uiWidth - 150, Position.uiHeight - 100));
        Utils.Clamp(ref point2, new Vector2(150, 150),
            new Vector2(Position.uiWidth - 150, Position.uiHeight - 100));

        // After 0.5 s the object appears and pops in scale while hopping to both points, rests 2.5
        // s, then shrinks to half while flying to desPos before it is removed.
        gameObject.RunAction(
            GAction.Sequence(
                GAction.DelayTime(0.5f),
                GAction.Show(),
                GAction.CallFunc(() =>
                {
                }),
                GAction.Spawn(
                    GAction.Sequence(
                        GAction.ScaleTo(0.1f, 0.6f, 0.6f, 1f),
                        GAction.ScaleTo(0.12f, 1.2f, 1.2f, 1f),
                        GAction.ScaleTo(0.1f, 1f, 1f, 1f)
                    ),
                    GAction.Sequence(
                        GAction.MoveTo(0.25f, new Vector3(point1.x, point1.y, 0)),
                        GAction.MoveTo(0.1f, new Vector3(point2.x, point2.y, 0)),
                        GAction.DelayTime(2.5f),
                        GAction.Spawn(
                            GAction.ScaleTo(0.3f, 0.5f, 0.5f, 1f),
                            GAction.Sequence(
                                GAction.MoveTo(0.3f, new Vector3(desPos.x, desPos.y, 0)),
                                GAction.RemoveSelf()
                            )
                        )
                    )
                )
            )
        );
    }
}
