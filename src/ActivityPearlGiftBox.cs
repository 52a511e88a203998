/*
 * Declares a pearl gift box window that adds nothing to WindowBase.
 */
using UnityEngine;
using UnityEngine.UI;
using Fish;

public class ActivityPearlGiftBox : WindowBase
{
    public ActivityPearlGiftBox() { }
}
