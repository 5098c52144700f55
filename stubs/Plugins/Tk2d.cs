// Stand-in for 2D Toolkit (tk2d): sprite, animation library, clips and an animator that steps one frame per Update through a placeholder clip of the played name.
using UnityEngine;

public class tk2dSprite : MonoBehaviour { }

public class tk2dSpriteAnimation : MonoBehaviour { }

public class tk2dSpriteAnimationFrame { }

public class tk2dSpriteAnimationClip
{
	public string name;
	public tk2dSpriteAnimationFrame[] frames;
}

/// <summary>
/// No art is loaded, so Play makes a clip of the asked name with PlaceholderFrames frames. The clip
/// plays once, one frame per Update (every frame number is seen), and stops on its last frame.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	const int PlaceholderFrames = 40;

	public tk2dSpriteAnimation Library;
	public tk2dSpriteAnimationClip CurrentClip;
	public int CurrentFrame;
	bool mPlaying;

	public void Play(string name)
	{
		CurrentClip = new tk2dSpriteAnimationClip { name = name, frames = new tk2dSpriteAnimationFrame[PlaceholderFrames] };
		for (int i = 0; i < PlaceholderFrames; i++) CurrentClip.frames[i] = new tk2dSpriteAnimationFrame();
		CurrentFrame = 0;
		mPlaying = true;
	}

	public bool IsPlaying(string name)
	{
		return mPlaying && CurrentClip != null && CurrentClip.name == name;
	}

	void Update()
	{
		if (!mPlaying) return;
		if (CurrentFrame + 1 < CurrentClip.frames.Length) CurrentFrame++;
		else mPlaying = false;
	}
}
