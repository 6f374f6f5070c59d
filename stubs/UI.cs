// Stand-in for Unity's UI (UnityEngine.UI): texts, images and buttons, each a component on an object.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick;
    }
}
