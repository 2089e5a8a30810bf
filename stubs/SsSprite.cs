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
	/// <summary>Loops to play; 0 plays forever.</summary>
	public int PlayCount;
	public AnimationCallback AnimationFinished;

	bool playing;
	int loops;

	public void Play()
	{
		AnimFrame = StartFrame;
		loops = 0;
		playing = true;
	}

	void Update()
	{
		if (!playing) return;
		int frames = Animation == null ? 1 : Animation.frameCount;
		AnimFrame += Time.deltaTime * (Animation == null ? 30f : Animation.fps);
		if (AnimFrame < frames) return;
		loops++;
		if (PlayCount > 0 && loops >= PlayCount)
		{
			playing = false;
			AnimFrame = frames;
			if (AnimationFinished != null) AnimationFinished(this);
		}
		else
		{
			AnimFrame -= frames;
		}
	}
}
