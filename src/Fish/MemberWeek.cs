/*
 * Window with no members of its own; everything comes from WindowBase.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Fish
{
    public class MemberWeek : WindowBase
    {
    }
}
