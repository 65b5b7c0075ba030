// Stand-in for Unity's UI: the HUD's Text.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}
