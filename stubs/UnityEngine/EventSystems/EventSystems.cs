// Stand-in for Unity's UnityEngine.EventSystems (UIBehaviour and the pointer handler interfaces),
// written from the game's callers. There is no input module: the host calls the handlers directly.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Base of the UI components; they all sit on a RectTransform.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }
}
