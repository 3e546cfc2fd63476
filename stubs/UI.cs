// Stand-in for Unity's UI Image (UnityEngine.UI): not Unity. It prints each sprite it is given to show.
using System;

namespace UnityEngine.UI;

public class Image : MonoBehaviour
{
    Sprite shown;

    public Sprite sprite
    {
        get => shown;
        set
        {
            shown = value;
            Console.WriteLine($"{gameObject.name} shows {value.name}");
        }
    }
}
