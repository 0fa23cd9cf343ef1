// Stand-in for the Unity engine: the UI text that the ammo counter writes.
namespace UnityEngine.UI;

public class Text : Behaviour
{
    public string text;
}
