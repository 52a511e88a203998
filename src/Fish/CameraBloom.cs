using UnityEngine;

namespace Fish
{
    // 特效相机(Camera_EffectBloom)的泛光后处理; 画质为低时 SceneGame 关掉它. 这里不画任何东西
    public class CameraBloom : MonoBehaviour
    {
    }
}
