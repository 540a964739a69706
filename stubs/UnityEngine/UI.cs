// Stand-in for the Unity engine's UI, not Unity itself. Layout is the renderer's, so
// SetNativeSize changes nothing here.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
        public void SetNativeSize() { }
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}
