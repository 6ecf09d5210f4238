// Stand-in for Unity (UnityEngine.UI): Graphic, Image and Text, as plain data (nothing is drawn).
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;

        internal override void CopyFrom(Component src)
        {
            base.CopyFrom(src);
            color = ((Graphic)src).color;
        }
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        private string value = "";

        public string text
        {
            get { return value; }
            // Null stays null here; Unity's Text stores null as empty.
            set { this.value = value; }
        }

        internal override void CopyFrom(Component src)
        {
            base.CopyFrom(src);
            value = ((Text)src).value;
        }
    }
}
