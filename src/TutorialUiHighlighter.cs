/*
 * Stretches this RectTransform so it frames a target rect, padded by SizeOffset. Highlight reads
 * world corners of the target and of the parent. It converts both sets into the parent's local
 * scale and sets the offsets from the gaps between matching corners.
 */
using UnityEngine;

public class TutorialUiHighlighter : MonoBehaviour
{
    public Vector2 SizeOffset;

    RectTransform rect;

    readonly Vector3[] screenCorners = new Vector3[4];
    readonly Vector3[] targetCorners = new Vector3[4];

    void Awake()
    {
        rect = GetComponent<RectTransform>();
    }

    public void Highlight(RectTransform _target)
    {
        _target.GetWorldCorners(targetCorners);
        transform.parent.GetComponent<RectTransform>().GetWorldCorners(screenCorners);

        for (var i = 0; i < screenCorners.Length; i++)
        {
            targetCorners[i] = transform.parent.InverseTransformVector(targetCorners[i]);
            screenCorners[i] = transform.parent.InverseTransformVector(screenCorners[i]);
        }

        // Corner 0 is bottom-left. For example, a target 100 units right of the parent's left edge
        // with SizeOffset.x 10 gives offsetMin.x 90.
        rect.offsetMin = new Vector2(
            targetCorners[0].x - screenCorners[0].x - SizeOffset.x,
            targetCorners[0].y - screenCorners[0].y - SizeOffset.y);

        rect.offsetMax = new Vector2(
            -(screenCorners[2].x - targetCorners[2].x - SizeOffset.x),
            -(screenCorners[2].y - targetCorners[2].y - SizeOffset.y));
    }
}
