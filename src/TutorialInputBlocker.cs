using UnityEngine;

/// <summary>
/// Covers the screen except one rectangle with four blocker panels, for either a UI RectTransform
/// or a map hex. For a UI target the panels are placed once from its world corners. For a hex,
/// Update re-places them every frame from the camera projection of its bounds, and a grid-input
/// whitelist entity is created for the hex's position. Disabling the blocker destroys all whitelist
/// entities.
/// </summary>
public class TutorialInputBlocker : MonoBehaviour
{
    [SerializeField] RectTransform blockerRoot;
    [SerializeField] RectTransform[] blockers;
    readonly Vector3[] screenCorners = new Vector3[4];
    readonly Vector3[] targetCorners = new Vector3[4];
    Code.HexCell3D target;

    void Start() { }

    public void BlockExcept(RectTransform _target)
    {
        _target.GetWorldCorners(targetCorners);
        blockerRoot.GetWorldCorners(screenCorners);

        // Corners are converted into blockerRoot's local scale so they can serve as panel offsets.
        for (int i = 0; i < 4; i++)
        {
            targetCorners[i] = blockerRoot.InverseTransformVector(targetCorners[i]);
            screenCorners[i] = blockerRoot.InverseTransformVector(screenCorners[i]);
        }

        // Panel 0's left offset is the target's right edge, panel 1 stops at its left edge, panel
        // 2 starts at its top and panel 3 stops at its bottom, which leaves the target uncovered.
        blockers[0].offsetMin =
            new Vector2(targetCorners[2].x, 0);

        blockers[1].offsetMax =
            -new Vector2(screenCorners[2].x - targetCorners[0].x,
                0);

        blockers[1].offsetMin = Vector2.zero;

        blockers[2].offsetMin =
            new Vector2(0, targetCorners[1].y);

        blockers[3].offsetMax =
            -new Vector2(0,
                screenCorners[1].y - targetCorners[0].y);

        blockers[3].offsetMin = Vector2.zero;
    }

    public void BlockExcept(Code.HexCell3D _target)
    {
        // Clearing first means this blocker whitelists only one hex at a time.
        StopBlockHex();
        target = _target;
        if(target != null)
        {
            Contexts.sharedInstance.input.CreateEntity().AddGridInputWhiteList(target.GridPos);
        }
    }

    public void Update()
    {
        if (!target)
        {
            return;
        }

        // Only corners 0 and 2 are refreshed, from the bounds' min and max, so the top edge below
        // is taken from corner 2.
        targetCorners[0] = UnityEngine.Camera.main.WorldToScreenPoint(target.Bounds.min);
        targetCorners[2] = UnityEngine.Camera.main.WorldToScreenPoint(target.Bounds.max);

        blockerRoot.GetWorldCorners(screenCorners);
        for (int i = 0; i < 4; i++)
        {
            targetCorners[i] = blockerRoot.InverseTransformVector(targetCorners[i]);
            screenCorners[i] = blockerRoot.InverseTransformVector(screenCorners[i]);
        }

        blockers[0].offsetMin =
            new Vector2(targetCorners[2].x, 0);

        blockers[1].offsetMax =
            -new Vector2(screenCorners[2].x - targetCorners[0].x,
                0);

        blockers[1].offsetMin = Vector2.zero;

        blockers[2].offsetMin =
            new Vector2(0, targetCorners[2].y);

        blockers[3].offsetMax =
            -new Vector2(0,
                screenCorners[1].y - targetCorners[0].y);

        blockers[3].offsetMin = Vector2.zero;
    }


    void OnDisable()
    {
        StopBlockHex();
    }

    void StopBlockHex()
    {
        foreach(InputEntity input in Contexts.sharedInstance.input.GetGroup(InputMatcher.GridInputWhiteList).GetEntities())
        {
            Contexts.sharedInstance.input.DestroyEntity(input);
        }

        target = null;
    }
}
