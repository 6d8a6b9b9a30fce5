// Stand-in for the NGUI kit's UILabel, UISprite and UIButtonTween, outside scripts that the engine
// would compile beside the game's own. Nothing is drawn: they keep what the game sets.
using AnimationOrTween;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISprite : MonoBehaviour {
	public string spriteName;

	/// <summary>
	/// Sizing a sprite from its atlas is the renderer's work; with no atlas here it keeps its size.
	/// </summary>
	public void MakePixelPerfect() {
	}
}

/// <summary>
/// A click plays the tween on tweenTarget: Forward shows it, Reverse hides it, Toggle flips it.
/// </summary>
public class UIButtonTween : MonoBehaviour {
	public GameObject tweenTarget;
	public Direction playDirection = Direction.Forward;

	void OnClick() {
		tweenTarget.SetActive(playDirection == Direction.Toggle ? !tweenTarget.activeSelf : playDirection == Direction.Forward);
	}
}
