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

        // Setting a different value raises Engine.TextChanged (not for prefabs).
        public string text
        {
            get { return value; }
            set
            {
                if (this.value == value)
                {
                    return;
                }
                this.value = value;
                if ((object)go != null && !go.isPrefab && !destroyed)
                {
                    Engine.RaiseTextChanged(this);
                }
            }
        }

        internal override void CopyFrom(Component src)
        {
            base.CopyFrom(src);
            value = ((Text)src).value;
        }
    }
}
