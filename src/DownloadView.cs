/*
 * Switches a download widget between a waiting state, which shows the size in megabytes, and a
 * download state with a radial progress fill and a rotating end marker. A destroyed flag makes
 * later calls do nothing once the object has been destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DownloadView : MonoBehaviour
{
  public GameObject download;
  public GameObject waiting;
  public Image progress;
  public RectTransform end;
  public TextMeshProUGUI sizeText;

  private bool destroyed;

  // Start is called before the first frame update
  private void Start()
  {
    destroyed = false;
  }

  // Update is called once per frame
  private void Update()
  {

  }

  private void OnDestroy()
  {
    destroyed = true;
  }

  public void ShowDownload()
  {
    if (!destroyed)
    {
        download.SetActive(true);
        waiting.SetActive(false);
    }
  }

  public void ShowWaiting(int size)
  {
    if (!destroyed)
    {
        // Rounds bytes up to whole megabytes, so 1 gives 1, 1048576 gives 1 and 1048577 gives 2.
        int mb = (size + 1024 * 1024 - 1) / (1024 * 1024);
        download.SetActive(false);
        waiting.SetActive(true);
        if (sizeText != null)
        {
            sizeText.text = mb.ToString() + "\nMB";
        }
    }
  }

  public void SetProgress(float ratio)
  {
    if (!destroyed)
    {
        progress.fillAmount = ratio;
        // Only the marker's ratio is clamped. At a ratio of 0 the fill stays empty, but the marker
        // rotates by -10.8 degrees.
        if (ratio < 0.03)
        {
            ratio = 0.03f;
        }
        end.localRotation = Quaternion.Euler(0, 0, -360 * ratio);
    }
  }
}
