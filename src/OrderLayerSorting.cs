using UnityEngine;
using Spine.Unity;
/// <summary>
/// ExecuteInEditMode makes Start and Update run in the editor as well.
/// </summary>
[ExecuteInEditMode]
public class OrderLayerSorting : MonoBehaviour
{
    public MeshRenderer[][] meshRenderers;
    public Vector2[] orders;
    public int SortingLayerID = 3;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// Sets only the sorting layer ID on each renderer. orders is used here just to match array
    /// lengths.
    /// </summary>
    void Init()
    {
        // If the two arrays differ in length, no renderer is touched.
        if (orders.Length != meshRenderers.Length)
        {
            return;
        }

        for (int i = 0; i < orders.Length; i++)
        {
            for (int j = 0; j < meshRenderers[i].Length; j++)
            {
                meshRenderers[i][j].sortingLayerID = SortingLayerID;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
