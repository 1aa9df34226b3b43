// a plain stand-in for unity's ui: a text is a component holding what it shows
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}
