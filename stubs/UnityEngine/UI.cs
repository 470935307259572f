// Stand-in for the Unity engine's UI fields: the text a player typed or a label shows.
namespace UnityEngine.UI
{
    public class InputField : Component
    {
        public string text = "";
    }

    public class Text : Component
    {
        public string text = "";
    }
}
