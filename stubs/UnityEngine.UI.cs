// Stand-in for Unity's UI components (UnityEngine.UI): they hold their values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine.UI;

public class Text : Behaviour { public string text = ""; }
public class Image : Behaviour { public Sprite sprite; }
public class Button : Behaviour { public bool interactable = true; }
public class Toggle : Behaviour { public bool isOn; }
public class Slider : Behaviour { public float value; }
public class InputField : Behaviour { public string text = ""; }

public class Dropdown : Behaviour
{
    public class OptionData
    {
        public string text;
        public Sprite image;
    }

    public List<OptionData> options = new List<OptionData>();
    /// <summary>
    /// Unlike Unity, setting this refreshes no caption and raises no event.
    /// </summary>
    public int value;
    public Text captionText;
    public Image captionImage;

    public void ClearOptions() => options.Clear();
}
