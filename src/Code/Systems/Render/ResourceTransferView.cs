using TMPro;
using UnityEngine;

namespace Code.Systems.Render
{
    /// <summary>
    /// The flying resource icon of "ResourceTransferViewPrefab": a sprite plus its amount, moved
    /// and pooled by RenderResourceTransferSystem.
    /// </summary>
    public class ResourceTransferView : MonoBehaviour
    {
        public SpriteRenderer SpriteRenderer;
        public TextMeshPro Text;
    }
}
