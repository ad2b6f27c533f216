using TMPro;
using UnityEngine;

/// <summary>
/// Scrolls a TextMeshPro label sideways inside its parent in a 7.5-second loop. The curve shapes
/// the movement, and the distance is the part of the text wider than the parent.
/// </summary>
public class TmProScroller : MonoBehaviour
{
    TextMeshProUGUI text;
    RectTransform rect;
    RectTransform parentRect;
    float width;
    Vector3 startPosition;
    float rectWidth;
    float wait;

    [SerializeField] AnimationCurve curve;

    private void Awake()
    {
        text = GetComponent<TextMeshProUGUI>();
        rect = GetComponent<RectTransform>();
        parentRect = transform.parent.GetComponent<RectTransform>();
    }

    private void OnEnable()
    {
        width = text.preferredWidth;
        startPosition = rect.position;
        rectWidth = parentRect.rect.width;
    }

    void Update()
    {
        float t = Time.time / 7.5f;
        t = t - Mathf.Floor(t);

        t = curve.Evaluate(t);
        width = text.preferredWidth;

        // For example, with text 300 wide, a parent 200 wide and a curve value of 0.5, x = 50, so
        // the label sits 50 units to the left.
        float x = t * (width - rectWidth);

        rect.anchoredPosition = new Vector2(-x, 0);

    }
}
