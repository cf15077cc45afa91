// Stand-in for the Unity engine: the base of UI components (its object gets a RectTransform).
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}
}
