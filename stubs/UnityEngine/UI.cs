// Stand-in for the game engine's UI and image-effect components, not the engine's: the members that
// the scripts call. Nothing is drawn.
namespace UnityEngine.UI {

public class Text : Behaviour {
	public string text;
	public Color color = Color.white;
}

public class Image : Behaviour {
	public Sprite sprite;
	public Color color = Color.white;
}
}

namespace UnityStandardAssets.ImageEffects {

/// <summary>A field type of GameManager that no script calls: an empty behaviour.</summary>
public class Grayscale : UnityEngine.MonoBehaviour {
}
}
