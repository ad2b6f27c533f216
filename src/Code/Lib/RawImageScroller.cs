using UnityEngine;
using UnityEngine.UI;

namespace Code.Lib
{
    /// <summary>
    /// Scrolls the texture of a RawImage by moving its UV rect, e.g. a shine running over a
    /// button.
    /// </summary>
    [RequireComponent(typeof(RawImage))]
    public class RawImageScroller : MonoBehaviour
    {
        [SerializeField] private Vector2 speed = new Vector2(1f, 0f);
        private RawImage image;

        private void Awake()
        {
            image = GetComponent<RawImage>();
        }

        private void Update()
        {
            var rect = image.uvRect;
            rect.x = Mathf.Repeat(rect.x + speed.x * Time.deltaTime, 1f);
            rect.y = Mathf.Repeat(rect.y + speed.y * Time.deltaTime, 1f);
            image.uvRect = rect;
        }
    }
}
