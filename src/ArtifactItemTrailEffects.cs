using UnityEngine;
using UnityEngine.UI;

public class ArtifactItemTrailEffects: MonoBehaviour
{
    /// <summary>
    /// Filled in from the Inspector; nothing in this class reads or changes the array.
    /// </summary>
    public Transform[] effects;

    // Start is called before the first frame update
    private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
}
