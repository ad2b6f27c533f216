using UnityEngine;

/// <summary>
/// Each frame shows the world arrow and moves it onto the target passed to Highlight.
/// </summary>
public class TutorialCellHighlighter : MonoBehaviour
{
    [SerializeField] GameObject TutorialWorldHighlightArrow;
    GameObject target;

    public void Highlight(GameObject _target)
    {
        target = _target;
    }

    public void Update()
    {
        TutorialWorldHighlightArrow.gameObject.SetActive(true);
        TutorialWorldHighlightArrow.transform.position = target.transform.position;
    }
}
