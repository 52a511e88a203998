using UnityEngine;

public class CorsairBgAdapt : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        float targetRatio = 2;
        float screenRatio = (float)Screen.width / (float)Screen.height;
        // Only screens wider than 2:1 are stretched. For 2400x1080 the ratio is 2.22, so x scales
        // by 1.11. Narrower screens keep scale 1.
        if (screenRatio > targetRatio)
        {
            transform.localScale = new Vector3(screenRatio / targetRatio, 1, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
