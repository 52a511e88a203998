/*
 * Opens the artifact popup after setting the static initArtifact back to lianjinlu.
 */
using UnityEngine;
namespace Fish
{
    public class ArtifactBtn : MonoBehaviour
    {
        public void OnBtnArtifact()
        {
            Artifact.initArtifact = "lianjinlu";
            UIPopup.Load("ui_artifact", "main");
        }
    }
}
