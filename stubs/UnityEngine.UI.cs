// Stand-in for Unity's UnityEngine.UI, which can't be had here: only the Text that the scripts
// write to.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }
}
