// Stand-in for SpriteStudio's animated sprite: Play() runs its animation PlayCount times from
// StartFrame at the animation's frame rate, then calls AnimationFinished. Nothing is drawn.
using UnityEngine;

/// <summary>A SpriteStudio animation: how many frames it has and how fast it plays.</summary>
public class SsAnimation : Object
{
	public int frameCount = 1;
	public float fps = 30f;
}

public class SsSprite : MonoBehaviour
{
	public delegate void AnimationCallback(SsSprite sprite);

	public SsAnimation Animation;
	public float AnimFrame;
	public float StartFrame;
	/// <summary>Loops to play.</summary>
	public int PlayCount;
	public AnimationCallback AnimationFinished;

	bool playing;

	public void Play()
	{
		AnimFrame = StartFrame;
		playing = true;
	}

	void Update()
	{
		if (!playing) return;
		AnimFrame += Time.deltaTime * Animation.fps;
		if (AnimFrame < Animation.frameCount * PlayCount) return;
		playing = false;
		AnimationFinished(this);
	}
}
