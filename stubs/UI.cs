// Stand-in for the engine's UI (UnityEngine.UI.Text and Image): no screen here, so a change of the
// text is printed as a line, and an Image shows or hides through its enabled flag.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        private string shown = "";
        public Color color = Color.white;

        public string text
        {
            get => shown;
            set
            {
                if (value != shown) Engine.Log($"{name}: text \"{value.Replace("\n", "\\n")}\"");
                shown = value;
            }
        }
    }

    public class Image : Behaviour { }
}
