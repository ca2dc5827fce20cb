/*
 * Shows a card with the current helper's name, level and general image, holds it for showTime
 * seconds, then over flyTime seconds moves it toward friendNode while shrinking it to a fifth of
 * its scale, and finally calls the finish callback once and destroys its own GameObject. Show must
 * run first: it stores the callback and target, fills the labels, records the start scale and arms
 * Update, which does nothing until then.
 */
using UnityEngine;

/// <summary>
/// 战斗开始前的协战好友卡: 显示好友名字, 等级和武将图, 停留一会后飞向战场上的好友单位并缩小,
/// 到了回调并销毁自己.
/// </summary>
public class FriendInfoCard : MonoBehaviour
{
	public UILabel friendName;
	public UILabel friendLevel;
	public UISprite generalSprite;

	public float showTime = 1.5f;		//停留的秒数
	public float flyTime = 0.4f;		//飞向好友单位的秒数

	private CustomDelegate.AppDelegate onFinishDo;
	private Transform friendNode;
	private Vector3 startPos;
	private Vector3 startScale;
	private float timer;
	private bool isShowing;

	/// <summary>
	/// 显示当前协战好友; 播完回调 func
	/// </summary>
	public void Show(CustomDelegate.AppDelegate func, Transform friendNode)
	{
		this.onFinishDo = func;
		this.friendNode = friendNode;

		DBManager dbManager = DBManager.getInstance();
		// With no DBManager or no current helper the labels keep their existing text, but the card
		// still animates and finishes.
		StoryObstacleDB.HelpPlayer friend = dbManager != null ? dbManager.m_StoryObstacleDB.CurrentFriend : null;
		if (friend != null)
		{
			if (this.friendName != null) this.friendName.text = friend.name;
			if (this.friendLevel != null) this.friendLevel.text = "Lv" + friend.level;
			if (this.generalSprite != null)
			{
				AtlasManager atlasManager = dbManager.GetComponent<AtlasManager>();
				if (atlasManager != null)
				{
					atlasManager.F_ChangeCardAtlas(this.generalSprite.gameObject, friend.imgPath, AtlasManager.ImageType.Background, AtlasManager.SpriteType.FilledSprite, false, false);
				}
			}
		}

		this.startScale = transform.localScale;
		this.timer = 0f;
		this.isShowing = true;
	}

	void Update()
	{
		if (!this.isShowing)
		{
			return;
		}
		this.timer += Time.deltaTime;
		if (this.timer < this.showTime)
		{
			// Recorded every frame of the hold so the flight starts from wherever the card sits at
			// the end of the hold.
			this.startPos = transform.position;
			return;
		}
		// Flight progress from 0 to 1; with showTime 1.5, flyTime 0.4 and timer 1.7 it is 0.5. A
		// zero or negative flyTime jumps straight to the end.
		float factor = this.flyTime > 0f ? Mathf.Clamp01((this.timer - this.showTime) / this.flyTime) : 1f;
		if (this.friendNode != null)
		{
			transform.position = Vector3.Lerp(this.startPos, this.friendNode.position, factor);
		}
		transform.localScale = Vector3.Lerp(this.startScale, this.startScale * 0.2f, factor);
		if (factor >= 1f)
		{
			this.isShowing = false;
			if (this.onFinishDo != null)
			{
				this.onFinishDo();
				this.onFinishDo = null;
			}
			Destroy(gameObject);
		}
	}
}
