// Stand-in for Unity's UI (UnityEngine.UI), its event system's pointer, drag and drop handlers
// (UnityEngine.EventSystems) and scene loading (UnityEngine.SceneManagement).
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        string shown;

        public string text
        {
            get => shown;
            set { if (value != shown) Loop.Print("text " + name + ": " + value); shown = value; }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Shadow : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public int pointerId { get; set; }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built at the end of the frame, in place of the one open now.</summary>
        public static void LoadScene(string sceneName)
        {
            Loop.Print("scene " + sceneName);
            Loop.sceneToLoad = sceneName;
        }
    }
}
