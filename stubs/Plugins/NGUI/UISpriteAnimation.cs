// Stands in for NGUI 2.x (the UI asset-store package): UISpriteAnimation, which plays the
// sprites of its UISprite's atlas one after another, in name order, framesPerSecond a second.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] int mFPS = 30;
	[SerializeField] string mPrefix = "";
	[SerializeField] bool mLoop = true;

	UISprite mSprite;
	float mDelta = 0f;
	int mIndex = 0;
	bool mActive = true;
	List<string> mSpriteNames = new List<string>();

	public int framesPerSecond
	{
		get { return mFPS; }
		set { mFPS = value; }
	}

	void Start() { RebuildSpriteList(); }

	void Update()
	{
		if (!mActive || mSpriteNames.Count < 2 || mFPS <= 0) return;
		mDelta += Time.deltaTime;
		float rate = 1f / mFPS;
		if (rate >= mDelta) return;
		mDelta = mDelta - rate;
		if (++mIndex >= mSpriteNames.Count)
		{
			mIndex = 0;
			mActive = mLoop;
		}
		if (mActive)
		{
			mSprite.spriteName = mSpriteNames[mIndex];
			mSprite.MakePixelPerfect();
		}
	}

	void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames = new List<string>();
		if (mSprite == null || mSprite.atlas == null) return;
		foreach (UIAtlas.Sprite s in mSprite.atlas.spriteList)
			if (string.IsNullOrEmpty(mPrefix) || s.name.StartsWith(mPrefix)) mSpriteNames.Add(s.name);
		mSpriteNames.Sort();
	}
}
