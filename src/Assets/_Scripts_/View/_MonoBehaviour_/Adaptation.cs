/*
 * Adapts UI objects in the scene to a target height by rescaling, moving and re-clipping them.
 * Start checks the screen's height-to-width ratio once; below 1.7 it disables the component so
 * Update never runs. Otherwise Start adjusts the inspector-assigned first backgrounds and delays
 * showing myView. Update then runs every frame: it finds objects by tag and applies offsets chosen
 * by name, and most of these offsets apply only when the target is exactly 1136 by 640. Most
 * processed objects are untagged so later frames skip them, and a few adjustments are deferred to
 * the DelayAction callbacks at the bottom.
 */
using UnityEngine;

public class Adaptation : MonoBehaviour
{
	/// <summary>
	/// Backgrounds, UIRoot manualHeight and the widget-root scale factor are driven to this height.
	/// Only the exact pair of 1136 with targetWidth 640 enables the name-specific adjustments in
	/// Update.
	/// </summary>
	public float targetHeight;
	public float targetWidth;
	/// <summary>
	/// Serves as the divisor of the widget-root y scale factor, so it must be nonzero or adjusted
	/// positions become infinite or NaN. It is also the y scale a VerticalExtrude sprite must
	/// already have before it is stretched to targetHeight.
	/// </summary>
	public float originalHeight;
	public float originaWidth;

	/// <summary>
	/// Update does any work only while this is kResolutionNoBorder; any other value leaves the
	/// scene untouched.
	/// </summary>
	public Adaptation.kResolutionType mResolutionType = Adaptation.kResolutionType.kResolutionNoBorder;

	/// <summary>
	/// These hold the results of Update's tag lookups and are overwritten on every pass, so they
	/// carry nothing from one frame to the next.
	/// </summary>
	private GameObject[] backgrounds;
	private GameObject[] adaptationBars;
	private GameObject[] widgetRoots;
	private GameObject[] clipPanels;
	private GameObject[] extrudeSprites;
	private UIRoot root;

	/// <summary>
	/// Stays 12 unless Update runs with a 1136 by 640 target and finds a Background-tagged object,
	/// which raises it to 16. Start resets it to 12 on screens whose ratio is under 1.7.
	/// </summary>
	private int tujian_count = 12;

	public int Tujian_count {
		get {
			return this.tujian_count;
		}
	}


	/// <summary>
	/// Set in Awake, so getInstance returns the most recently awakened instance, and null before
	/// any instance has awakened.
	/// </summary>
	private static Adaptation adaptation;
		
	public static Adaptation getInstance()
	{
		return Adaptation.adaptation;
	}

	/// <summary>
	/// Awake runs before Start, so the static instance is already set even when Start later
	/// disables this component.
	/// </summary>
	private void Awake()
	{
		Adaptation.adaptation = this;
	}

	/// <summary>
	/// Start adjusts these inspector-assigned objects once, before Update's tag-driven passes
	/// begin. myView is hidden during that work and shown again by activeMyView.
	/// </summary>
	public UIWidget[] firstBackGrounds;
	public Transform[] firstWidgetRoots;
	public GameObject myView;

	private void Start()
	{
		// Example: 1136 by 640 gives a ratio of 1.775, so the adaptation branch runs. 960 by 640
		// gives 1.5, so the component is disabled, and because a disabled behaviour gets no Update
		// calls, none of Update runs.
		if ((float)Screen.height / (float)Screen.width < 1.7f)
		{
			tujian_count = 12;
			this.enabled = false;
		}
		else
		{

			// myView stays hidden until the delayed activeMyView call, so the rescale and move
			// below are done before it appears.
			myView.SetActive(false);
			if(firstBackGrounds != null && firstBackGrounds.Length > 0)
            {
				for (int i = 0; i < firstBackGrounds.Length; i++)
				{
					if (firstBackGrounds[i] != null)
					{
						float originalScaleX = firstBackGrounds[i].transform.localScale.x;
						float originalScaleY = firstBackGrounds[i].transform.localScale.y;
						float originalScaleZ = firstBackGrounds[i].transform.localScale.z;
						// Height is forced to targetHeight and width is scaled by the same factor
						// to keep the proportion. Example: a scale of 640 by 960 with a
						// targetHeight of 1136 gives x = 1136 / 960 * 640, about 757.3.
						float targetScaleX = targetHeight / originalScaleY * originalScaleX;
						firstBackGrounds[i].transform.localScale = new Vector3(targetScaleX, targetHeight, originalScaleZ);
					}
				}
			}

			if (firstWidgetRoots != null && firstWidgetRoots.Length > 0)
			{
				// Only the first entry is moved and it is not null-checked, so firstWidgetRoots[0]
				// must be assigned whenever the array is non-empty.
				firstWidgetRoots[0].localPosition = new Vector3(firstWidgetRoots[0].localPosition.x, -511, firstWidgetRoots[0].localPosition.z);
			}


			// Hands activeMyView to DelayAction with a 0.05f value and this game object as owner.
			// The returned handle is not used afterwards.
			DelayAction create = DelayAction.create(0.05f, this.gameObject, new DelayBehaviour.Do(activeMyView), true);
		}
	}

	private void activeMyView(DelayAction d)
    {
		// Uses Unity's overloaded boolean check, so the call does nothing if myView or this object
		// was destroyed before the delayed call arrives.
		if (myView && this.gameObject)
		{
			myView.SetActive(true);
		}
    }

	/// <summary>
	/// Runs every frame while enabled. The Background lookup also acts as a gate: with no
	/// Background-tagged object in the scene, none of the later passes run, including those for
	/// widget roots, clip panels and extrude sprites.
	/// </summary>
	private void Update()
	{

		backgrounds = GameObject.FindGameObjectsWithTag("Background");
		if (backgrounds != null && backgrounds.Length > 0 && mResolutionType == kResolutionType.kResolutionNoBorder)
		{
			this.adaptationBars = GameObject.FindGameObjectsWithTag("AdaptationBar");

			// The 1136 by 640 pair is compared exactly on floats. Any other target, even one with
			// the same ratio, skips every name-specific branch below.
			if (targetHeight == 1136 && targetWidth == 640)
			{
				tujian_count = 16;
			}

			if(UIShouYeMgr.getInstance() != null)
            {
				// Assumes a GuanQia_ShouYe_Anim sits on the same object as the UIShouYeMgr
				// instance. n_speed is set to -1000 on every frame this branch runs.
				GuanQia_ShouYe_Anim guanQia_ShouYe_Anim = UIShouYeMgr.getInstance().GetComponent<GuanQia_ShouYe_Anim>();
				guanQia_ShouYe_Anim.n_speed = -1000;
			}

			if(BeginnerGuideMain.getInstance() != null)
            {
				// Requires a UIRoot on the BeginnerGuideMain instance. Its manualHeight follows
				// targetHeight, truncated to int.
				UIRoot uiRoot = BeginnerGuideMain.getInstance().GetComponent<UIRoot>();
				uiRoot.manualHeight = (int)targetHeight;
			}


			for (int i = 0; i < backgrounds.Length; i++)
			{
				if (backgrounds[i] != null)
				{
					// Background objects are never untagged, so this rescale repeats every frame.
					// For most objects it is stable: after the first pass y already equals
					// targetHeight, so the factor becomes 1. PVPBackground is the exception,
					// because its scale is overwritten at the end of this loop.
					float originalScaleX = backgrounds[i].transform.localScale.x;
					float originalScaleY = backgrounds[i].transform.localScale.y;
					float originalScaleZ = backgrounds[i].transform.localScale.z;
					float targetScaleX = targetHeight / originalScaleY * originalScaleX;
					backgrounds[i].transform.localScale = new Vector3(targetScaleX, targetHeight, originalScaleZ);

					// Every Background-tagged object needs a parent, since its parent's name is
					// read here.
					if (backgrounds[i].transform.parent.gameObject.name == "05ResultUI(Clone)" || backgrounds[i].name == "MapImg" || backgrounds[i].name == "PointMap" || backgrounds[i].name == "Sprite (UI_xianfu_bg_01)")
					{
						backgrounds[i].transform.localPosition = new Vector3(0, 0, backgrounds[i].transform.localPosition.z);
					}

					if (backgrounds[i].name == "FilledSprite (UI_xianfu_bg_01)")
					{
						backgrounds[i].transform.parent.localPosition = Vector3.zero;
					}
					if (backgrounds[i].name == "BG1" && backgrounds[i].transform.parent.gameObject.name == "03Bg_Pic(Task)")
					{
						backgrounds[i].transform.localPosition = new Vector3(0, -90, backgrounds[i].transform.localPosition.z);
					}

					// PVPBackground gets a fixed scale after the generic rescale, so this value is
					// what remains at the end of each frame.
					if (backgrounds[i].name == "PVPBackground")
					{
						backgrounds[i].transform.localScale = new Vector3(640, 1235, 1);
					}
				}
			}

			// Each AdaptationBar-tagged object must carry a UIWidget and have a parent with a
			// BoxCollider. Both are disabled, which hides the bar and stops its input.
			for (int i = 0; i < adaptationBars.Length; i++)
			{
				adaptationBars[i].GetComponent<UIWidget>().enabled = false;
				adaptationBars[i].transform.parent.GetComponent<BoxCollider>().enabled = false;

			}

			// 根节点偏移
			this.root = GameObject.Find("UI Root (2D)").GetComponent<UIRoot>();
			// An object named UI Root (2D) with a UIRoot must exist whenever this branch runs,
			// because the lookup result is used without a check.
			this.root.manualHeight = (int)this.targetHeight;

			// 更改根节点的相对位置

			this.widgetRoots = GameObject.FindGameObjectsWithTag("WidgetRoot");
			if (this.widgetRoots != null && this.widgetRoots.Length > 0)
			{
				for (int i = 0; i < this.widgetRoots.Length; i++)
				{
					if (this.widgetRoots[i] != null)
					{
						float posx = this.widgetRoots[i].transform.position.x;
						float posy = this.widgetRoots[i].transform.position.y;
						// Scales the world-space y by targetHeight / originalHeight plus an extra
						// one percent. Example: y 100 with targetHeight 1136 and originalHeight
						// 960 gives 100 * 1.1833 * 1.01, about 119.5. Because this is the world
						// position, the localPosition writes below replace y for every object they
						// match.
						float adjustedPosY = posy * (this.targetHeight / this.originalHeight) * 1.01f;

						float posz = this.widgetRoots[i].transform.position.z;
						this.widgetRoots[i].transform.position = new Vector3(posx, adjustedPosY, posz);
						// Logs localPosition, although the adjustment above was made in world
						// space.
						Debug.Log("widgetRoots[" + widgetRoots[i].name + "]=" + widgetRoots[i].transform.localPosition);

						// Each name-specific branch below sets a fixed local y for the 1136 by 640
						// target. Only FriendTopMenu derives its value from targetHeight.
						if (targetHeight == 1136 && targetWidth == 640)
						{
							if (widgetRoots[i].name == "Button_JianTou")
							{
								UIPanel uiPanel = widgetRoots[i].transform.parent.GetComponent<UIPanel>();
								// Changes the clip only on a parent UIPanel that actually clips.
								// Its center x, width and height are kept, and only the center y
								// becomes -172.
								if (uiPanel != null && uiPanel.clipping != UIDrawCall.Clipping.None)
								{
									float originalClipX = uiPanel.clipRange.x;
									float originalClipY = -172;
									uiPanel.clipRange = new Vector4(originalClipX, originalClipY, uiPanel.clipRange.z, uiPanel.clipRange.w);
								}
							}

							// 消息界面
							if (widgetRoots[i].name == "Pic_MessageUI" && widgetRoots[i].transform.parent != null && widgetRoots[i].transform.parent.gameObject.name == "Xianfu_CommonUI")
							{
								// Only the parent's z changes; its x and y stay as they were.
								Transform parentTrans = widgetRoots[i].transform.parent;
								parentTrans.localPosition = new Vector3(parentTrans.localPosition.x, parentTrans.localPosition.y, -260);
							}

							// 登录广告Banner
							if (widgetRoots[i].name == "LoginAD_Banner")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 372, widgetRoots[i].transform.localPosition.z);
							}

							//更新进度条界面
							if (widgetRoots[i].name == "UpdateProgress")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -500, widgetRoots[i].transform.localPosition.z);
							}

							//System面板
							if (widgetRoots[i].name == "bottombg(System)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -511, widgetRoots[i].transform.localPosition.z);
							}

							//战斗底部
							if (widgetRoots[i].name == "XianhuBottomUI")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -93, widgetRoots[i].transform.localPosition.z);
							}

							//战斗顶部
							if (widgetRoots[i].name == "XianhuTopUI")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 93, widgetRoots[i].transform.localPosition.z);
							}

							//开场动画
							if (widgetRoots[i].name == "DragonOpening(Clone)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -516, widgetRoots[i].transform.localPosition.z);
							}

							//选择技能
							if (widgetRoots[i].name == "UpPlayerInfo(PropSelect)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 92, widgetRoots[i].transform.localPosition.z);
							}

							//结算界面
							if (widgetRoots[i].name == "Title(ResultUI)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 82, widgetRoots[i].transform.localPosition.z);
							}
							// 点击返回提示
							if (widgetRoots[i].name == "ReturnTip")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -506, widgetRoots[i].transform.localPosition.z);
							}
							if (widgetRoots[i].name == "mask(Result1)" || widgetRoots[i].name == "mask(Result2)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -659, widgetRoots[i].transform.localPosition.z);
							}
							if (widgetRoots[i].name == "mask(Result3)" || widgetRoots[i].name == "mask(Result4)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -617.5f, widgetRoots[i].transform.localPosition.z);
							}

							//列表界面
							if (widgetRoots[i].name == "ListPanelManager")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 59 , widgetRoots[i].transform.localPosition.z);
							}

							//前往界面
							if (widgetRoots[i].name == "MainPanelManager" && widgetRoots[i].transform.parent.gameObject.name == "QianhuaPanel")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 18, widgetRoots[i].transform.localPosition.z);
							}

							//Normal商店界面
							if (widgetRoots[i].name == "BGPanel(Shop)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 65, widgetRoots[i].transform.localPosition.z);
							}
							if (widgetRoots[i].name == "OneLuckyPokeCard(Clone)")
							{
								// These two card roots also have z reset to 0, unlike most
								// entries, which keep their z.
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -80, 0);
							}
							if (widgetRoots[i].name == "TenLuckyPokeCard(Clone)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -80, 0);
							}
							//初代商店界面
							if (widgetRoots[i].name == "BGPanel(FirstShop)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 60, widgetRoots[i].transform.localPosition.z);
							}

							if (widgetRoots[i].name == "Cover1(FirstShop)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 80, widgetRoots[i].transform.localPosition.z);
							}

							//选卡界面
							if (widgetRoots[i].name == "UpPanel(Anim_Fighting)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 92, widgetRoots[i].transform.localPosition.z);
							}

							// Parent-name checks like this one tell apart same-named objects on
							// different screens, and they assume the object has a parent.
							if (widgetRoots[i].name == "UpTabPanel" && widgetRoots[i].transform.parent.gameObject.name == "PointLayer")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 70, widgetRoots[i].transform.localPosition.z);
							}

							//背包界面
							if(widgetRoots[i].name == "gamePanel(Package)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 65, widgetRoots[i].transform.localPosition.z);
							}

							if (widgetRoots[i].name == "Btn_Title(Xiangxi)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 138, widgetRoots[i].transform.localPosition.z);
							}
							

							if(widgetRoots[i].name == "00BgPanel" && widgetRoots[i].transform.parent.gameObject.name == "Alert_Home_Pro_XiangXiXinxi")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 518, widgetRoots[i].transform.localPosition.z);
							}

							if(widgetRoots[i].name == "Title(TaoFa)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 72, widgetRoots[i].transform.localPosition.z);
							}

							// 排行界面
							if (widgetRoots[i].name == "01Mid(PaihanbangPanel)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -52, widgetRoots[i].transform.localPosition.z);
								// Needs a TopReception on the same object with at least two
								// ParentRoots entries and two clipingRects entries. All four
								// entries are overwritten with fixed values.
								TopReception topReception = widgetRoots[i].GetComponent<TopReception>();
								topReception.ParentRoots[0].transform.localPosition = new Vector3(0, 58, 0);
								topReception.ParentRoots[1].transform.localPosition = new Vector3(0,-118,0);
								topReception.clipingRects[0] = new Vector4(0,-116, 735.5f, 820);
								topReception.clipingRects[1] = new Vector4(0,-15, 735.5f, 650);
							}
							if(widgetRoots[i].name == "01Content(Paihang)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -72, widgetRoots[i].transform.localPosition.z);
							}

							// 左上活动界面
							if(widgetRoots[i].name == "GameActivity")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 50, widgetRoots[i].transform.localPosition.z);
							}

							if (widgetRoots[i].name == "FriendTopMenu")
							{
								// y is derived from the target height. With 1136 it is (1136 -
								// 1080) * 68 / 56 = 68; with 1080 it would be 0.
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, (targetHeight - 1080f) * 68f / 56f, widgetRoots[i].transform.localPosition.z);
								// BG_Cover, BG_Cover_Message and BG_Background must all exist
								// under the same parent, because each FindChild result is used
								// without a check.
								Transform _parentTrans = widgetRoots[i].transform.parent.FindChild("BG_Cover");
								UIWidget[] __bgWidget = _parentTrans.GetComponentsInChildren<UIWidget>();
								// Children are matched by exact sprite name. The bottom one is
								// hidden and its parent's collider disabled, while the top one's
								// parent is moved.
								for (int j = 0; j < __bgWidget.Length; j++)
								{
									if (__bgWidget[j].name == "SlicedSprite (UI_ZhenRong_PaiXu01_Bottom)")
									{
										__bgWidget[j].enabled = false;
										__bgWidget[j].transform.parent.GetComponent<BoxCollider>().enabled = false;
									}
									if (__bgWidget[j].name == "SlicedSprite (UI_ZhenRong_PaiXu01_TOP)")
									{
										__bgWidget[j].transform.parent.localPosition = new Vector3(0, 420, 0);
									}
								}
								Transform message_Panel = widgetRoots[i].transform.parent.FindChild("BG_Cover_Message");
								UIWidget[] message_Bg = message_Panel.GetComponentsInChildren<UIWidget>();
								for(int j = 0; j < message_Bg.Length; j++)
                                {
									if (message_Bg[j].name == "SlicedSprite (UI_ZhenRong_PaiXu01_Bottom)")
									{
										message_Bg[j].transform.parent.transform.localPosition = new Vector3(0, -520, 0);
									}
									if (message_Bg[j].name == "SlicedSprite (UI_ZhenRong_PaiXu01_TOP)")
									{
										message_Bg[j].transform.parent.localPosition = new Vector3(0,483,0);
										// The top cover in the message group is also stretched by
										// 1.5 in y.
										message_Bg[j].transform.parent.localScale = new Vector3(1, 1.5f, 1);
									}
                                }

								//Slider的背景特效
								Transform _parentTrans2 = widgetRoots[i].transform.parent.FindChild("BG_Background");
								// Only the first UIFilledSprite found under BG_Background is
								// moved.
								UIFilledSprite __bgWidget2 = _parentTrans2.GetComponentInChildren<UIFilledSprite>();
								__bgWidget2.transform.localPosition = new Vector3(__bgWidget2.transform.localPosition.x, 25f, __bgWidget2.transform.localPosition.z);
							}

							if(widgetRoots[i].name == "ListScrollManager(Friend)")
							{
								// Unlike most branches, this one sets the full local position
								// rather than only y. The parent UIPanel is both re-clipped, to
								// center y -156 and height 800, and moved.
								widgetRoots[i].transform.localPosition = new Vector3(0, 160, 0);
								Transform trans = widgetRoots[i].transform.parent;
								UIPanel uiPanel = trans.GetComponent<UIPanel>();
								float clipX = uiPanel.clipRange.x;
								float clipW = -156;
								uiPanel.clipRange = new Vector4(clipX, clipW, uiPanel.clipRange.z, 800);
								uiPanel.transform.localPosition = new Vector3(0, 40, -5);
							}

							if (widgetRoots[i].name == "ListUI_BGPanel(Camp)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 81.5f, widgetRoots[i].transform.localPosition.z);
							}

							if (widgetRoots[i].name == "MainUI(Camp)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -0.05f, widgetRoots[i].transform.localPosition.z);
							}

							if (widgetRoots[i].name == "CampBG")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -0.05f, widgetRoots[i].transform.localPosition.z);
							}

							if(widgetRoots[i].name == "FingerAnimation7(Camp)" && widgetRoots[i].activeSelf)
                            {
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 293, widgetRoots[i].transform.localPosition.z);
							}
							//编队界面
							if (widgetRoots[i].name == "Cover7(Camp)" && widgetRoots[i].activeSelf)
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 72.5f, widgetRoots[i].transform.localPosition.z);
								// Schedules FindAndPolarization with a 0.03f value. The tag names
								// the object to look up, and the Vector3 carries the position it
								// will be given: x and z from this cover, with y -346.
								DelayAction d = DelayAction.create(0.03f, this.gameObject, new DelayBehaviour.Do(FindAndPolarization),true);
								d.setTag("BeginnerGuide_Tips2(Camp)");
								d.createMessage(new Vector3(widgetRoots[i].transform.localPosition.x, -346, widgetRoots[i].transform.localPosition.z));
							}

							if (widgetRoots[i].name == "Cover4(Camp)" && widgetRoots[i].activeSelf)
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 68f, widgetRoots[i].transform.localPosition.z);
							}

							if (widgetRoots[i].name == "Cover6(Camp)" && widgetRoots[i].activeSelf)
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -65, widgetRoots[i].transform.localPosition.z);
							}

							if (widgetRoots[i].name == "03Bg_Pic(Task)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 108, widgetRoots[i].transform.localPosition.z);
							}
							if (widgetRoots[i].name == "BG_Under(Task)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -626, widgetRoots[i].transform.localPosition.z);
							}
							if(widgetRoots[i].name == "SwitchPanel" && widgetRoots[i].transform.parent.gameObject.name == "TujianPanel(Clone)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -80, widgetRoots[i].transform.localPosition.z);
							}

							// Matches on the parent's name alone, so every WidgetRoot child of
							// CardDetail_BG gets y -360.
							if(widgetRoots[i].transform.parent != null && widgetRoots[i].transform.parent.gameObject.name == "CardDetail_BG")
                            {
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -360, widgetRoots[i].transform.localPosition.z);
							}

							if(widgetRoots[i].name == "CardTopInfo")
                            {
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 87, widgetRoots[i].transform.localPosition.z);

							}

							if(widgetRoots[i].name == "ArenaCurrentRewardPanel")
                            {
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 118, widgetRoots[i].transform.localPosition.z);
							}

							if(widgetRoots[i].name == "BeginnerGuidePanel(Home)")
                            {
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -90, widgetRoots[i].transform.localPosition.z);
							}

							if(widgetRoots[i].name == "FingerPanel" && widgetRoots[i].transform.parent.gameObject.name == "BeginnerGuidePanel(Story)")
                            {
								Debug.LogWarning("widgetRoots[i].name == FingerPanel(Story)");
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 60, widgetRoots[i].transform.localPosition.z);
							}
							if (widgetRoots[i].name == "FingerPanel2" && widgetRoots[i].transform.parent.gameObject.name == "BeginnerGuidePanel(Story)")
							{
								Debug.LogWarning("widgetRoots[i].name == FingerPanel2(Story)");
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -100, widgetRoots[i].transform.localPosition.z);
							}
							if (widgetRoots[i].name == "BeginnerGuideTalk(Xianhu)")
							{
								Debug.LogWarning("widgetRoots[i].name == BeginnerGuideTalk(Xianhu)");
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -443, widgetRoots[i].transform.localPosition.z);
							}

							if(widgetRoots[i].name == "Dislog_ByGuanQai(Clone)")
                            {
								Debug.LogWarning("widgetRoots[i].name == Dislog_ByGuanQai(Clone)");
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -443, widgetRoots[i].transform.localPosition.z);
							}

							if (widgetRoots[i].name == "FingerPanel02" && widgetRoots[i].transform.parent.gameObject.name == "BeginnerGuideGroup(Prop)(Clone)")
                            {
								Debug.LogWarning("widgetRoots[i].name == FingerPanel02(BeginnerGuideGroup(Prop))");
								widgetRoots[i].transform.localPosition = new Vector3(2, -80, widgetRoots[i].transform.localPosition.z);
							}

							if (widgetRoots[i].name == "FingerAnimation_Skill" && widgetRoots[i].transform.parent.gameObject.name == "BeginnerGuideGroup(Prop)(Clone)")
							{
								Debug.LogWarning("widgetRoots[i].name == FingerAnimation_Skill(BeginnerGuideGroup(Prop))");
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -725, widgetRoots[i].transform.localPosition.z);
							}

							if (widgetRoots[i].name == "TalkBox" && widgetRoots[i].transform.parent.gameObject.name == "BeginnerGuideGroup(Prop)(Clone)")
							{
								Debug.LogWarning("widgetRoots[i].name == FingerAnimation_Skill(BeginnerGuideGroup(Prop))");
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 150, widgetRoots[i].transform.localPosition.z);
							}

							// TalkBox is matched under three parent names, and the parent decides
							// whether it gets y 150, 460 or -760.
							if(widgetRoots[i].name == "TalkBox" && widgetRoots[i].transform.parent.gameObject.name == "BeginnerGuideMain")
                            {
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 460, widgetRoots[i].transform.localPosition.z);
							}

							//强化引导定位
							if (widgetRoots[i].name == "FingerPanel02" && widgetRoots[i].transform.parent.gameObject.name == "BeginnerGuideGroup(Strengthen)(Clone)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 60.5f, widgetRoots[i].transform.localPosition.z);
							}
							if (widgetRoots[i].name == "FingerPanel04" && widgetRoots[i].transform.parent.gameObject.name == "BeginnerGuideGroup(Strengthen)(Clone)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 60, widgetRoots[i].transform.localPosition.z);
							}
							if (widgetRoots[i].name == "FingerPanel05" && widgetRoots[i].transform.parent.gameObject.name == "BeginnerGuideGroup(Strengthen)(Clone)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -90, widgetRoots[i].transform.localPosition.z);
							}
							if (widgetRoots[i].name == "FingerPanel06" && widgetRoots[i].transform.parent.gameObject.name == "BeginnerGuideGroup(Strengthen)(Clone)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, 166, widgetRoots[i].transform.localPosition.z);
							}
							if (widgetRoots[i].name == "TalkBox" && widgetRoots[i].transform.parent.gameObject.name == "BeginnerGuideGroup(Strengthen)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -760, widgetRoots[i].transform.localPosition.z);
							}
							if (widgetRoots[i].name == "FingerPanel09" && widgetRoots[i].transform.parent.gameObject.name == "BeginnerGuideGroup(Strengthen)(Clone)")
							{
								widgetRoots[i].transform.localPosition = new Vector3(widgetRoots[i].transform.localPosition.x, -580, widgetRoots[i].transform.localPosition.z);
							}

							//洗炼引导定位
							if (widgetRoots[i].name == "FingerPanel04" && widgetRoots[i].transform.parent.gameObject.name == "BeginnerGuideGroup(Treasure)(Clone)")
							{
								// Both Treasure guide entries are reset to their parent's origin.
								widgetRoots[i].transform.localPosition = Vector3.zero;
							}
							if (widgetRoots[i].name == "TalkPanel" && widgetRoots[i].transform.parent.gameObject.name == "BeginnerGuideGroup(Treasure)(Clone)")
							{
								widgetRoots[i].transform.localPosition = Vector3.zero;
							}

							//H2手指引导
							if (widgetRoots[i].name == "Finger(H2S)(Clone)")
							{
								// Sets all three coordinates, including z at -800.
								widgetRoots[i].transform.localPosition = new Vector3(0, -63, -800);
							}

						}
						// Clearing the tag means FindGameObjectsWithTag will not return this
						// object on later frames, so each root is adjusted once. Without this, the
						// world-space scaling above would compound every frame.
						widgetRoots[i].tag = "Untagged";

						// CampBG and MainUI(Camp) stay tagged until a later frame reads their y
						// back as exactly -0.05. Until then they are processed again each frame,
						// world-space scaling included.
						if (widgetRoots[i].name == "CampBG" || widgetRoots[i].name == "MainUI(Camp)")
						{
							if (widgetRoots[i].transform.localPosition.y != -0.05f)
							{
								widgetRoots[i].tag = "WidgetRoot";
							}
						}

					}
				}
			}

			//改裁剪区域
			this.clipPanels = GameObject.FindGameObjectsWithTag("ClipPanel");
			if (this.clipPanels != null && this.clipPanels.Length > 0)
			{
				for (int i = 0; i < this.clipPanels.Length; i++)
				{
					if (this.clipPanels[i] != null)
					{
						// uiPanel and trans are read before either is checked. Every
						// ClipPanel-tagged object is therefore assumed to have a parent, and the
						// branches that use uiPanel assume it carries a UIPanel.
						UIPanel uiPanel = this.clipPanels[i].GetComponent<UIPanel>();
						Transform trans = this.clipPanels[i].transform.parent;
						// 1136 下来调较
						if (targetHeight == 1136 && targetWidth == 640)
						{
							// 转生界面调整
							if (this.clipPanels[i].gameObject.name == "02SonPreList")
							{
								trans.localPosition = new Vector3(0, -25, 0);

								float clipX = uiPanel.clipRange.x;
								float clipY = -30;

								// Keeps the center x and width and sets center y -30 and height
								// 760. Most branches below follow this pattern with their own
								// values.
								uiPanel.clipRange = new Vector4(clipX, clipY, uiPanel.clipRange.z, 760);
							}

							if(this.clipPanels[i].gameObject.name == "ListScrollPanel(Qianghua)")
                            {
								float clipX = uiPanel.clipRange.x;
								float clipY = -65;

								uiPanel.clipRange = new Vector4(clipX, clipY, uiPanel.clipRange.z, 760);
							}

							// Normal Shop Adjust
							if (this.clipPanels[i].gameObject.name == "ListScrollPanel(Shop)")
							{
								float clipX = uiPanel.clipRange.x;
								float clipY = -107.5f;

								uiPanel.clipRange = new Vector4(clipX, clipY, uiPanel.clipRange.z, 780);
								uiPanel.transform.localPosition = new Vector3(0, 45, -100);
							}

							// First Shop Adjust
							if (this.clipPanels[i].gameObject.name == "ListScrollPanel(FirstShop)")
							{
								float clipX = uiPanel.clipRange.x;
								float clipY = -105;

								uiPanel.clipRange = new Vector4(clipX, clipY, uiPanel.clipRange.z, 780);
								uiPanel.transform.localPosition = new Vector3(0, 60, -1);
							}

							// 背包界面调整
							if (this.clipPanels[i].gameObject.name == "ListViewPanel(Package)")
							{
								float clipX = uiPanel.clipRange.x;
								float clipY = -56;

								uiPanel.clipRange = new Vector4(clipX, clipY, uiPanel.clipRange.z, 760);
								uiPanel.transform.localPosition = new Vector3(0, -65, -1);
							}

							if (this.clipPanels[i].gameObject.name == "ScrollPanel(Xiangxi)")
							{
								float clipX = uiPanel.clipRange.x;
								float clipY = -140;

								uiPanel.clipRange = new Vector4(clipX, clipY, uiPanel.clipRange.z, 890);
								uiPanel.transform.localPosition = new Vector3(0, 133.5f, -1);
							}

							// 任务界面
							if(trans.gameObject.name == "01MainMgr" && trans.parent.gameObject.name == "TaskPanel(Clone)")
							{
								UIPanel panel = trans.GetComponent<UIPanel>();
								float clipX = panel.clipRange.x;
								float clipY = -132.5f;

								panel.clipRange = new Vector4(clipX, clipY, panel.clipRange.z, 800);
								panel.transform.localPosition = new Vector3(0, 78.8f, -1);
							}

							//活动中心界面
							if(this.clipPanels[i].gameObject.name == "ActivityCenterPanel(Clone)")
                            {
								// Here the clip is applied to the UIPanel of the child 01MainMgr
								// rather than to the tagged object's own panel.
								uiPanel = this.clipPanels[i].transform.FindChild("01MainMgr").GetComponent<UIPanel>();
								float clipX = uiPanel.clipRange.x;
								float clipY = -130;

								uiPanel.clipRange = new Vector4(clipX, clipY, uiPanel.clipRange.z, 800);
								uiPanel.transform.localPosition = new Vector3(0, 76, -1);
							}

							// 好友界面
							if(this.clipPanels[i].gameObject.name == "ListScrollPanel(Friend)")
                            {
								float clipX = uiPanel.clipRange.x;
								float clipY = -122;

								uiPanel.clipRange = new Vector4(clipX, clipY, uiPanel.clipRange.z, 800);
								uiPanel.transform.localPosition = new Vector3(0, 80, -1);
							}


							// 消息界面
							if(this.clipPanels[i].gameObject.name == "ClipRoot(Message)")
                            {
								UIPanel uiPanel2 = this.clipPanels[i].GetComponentInChildren<UIPanel>();
								float clipX = uiPanel2.clipRange.x;
								float clipY = -48;
								// The new clip range is not applied yet. It is packed with the
								// panel into an object array, element 0 the Vector4 and element 1
								// the UIPanel, which PolarizationClip reads back by those indices
								// after a 0.1f delay.
								DelayAction action = DelayAction.create(0.1f, this.gameObject, new DelayBehaviour.Do(PolarizationClip),true);
								action.createMessageArray(new object[] { new Vector4(clipX, clipY, uiPanel2.clipRange.z, 780), uiPanel2 });

								this.clipPanels[i].transform.localPosition = new Vector3(0, 16, 0);
							}

							if(this.clipPanels[i].gameObject.name == "ListUI_ListScrollPanel(Camp)")
                            {
								float clipX = uiPanel.clipRange.x;
								float clipY = -84;

								uiPanel.clipRange = new Vector4(clipX, clipY, uiPanel.clipRange.z, 880);
								uiPanel.transform.localPosition = new Vector3(0, 72, -1);
							}

							if (this.clipPanels[i].name == "MainUI_ScrollPanel" && this.clipPanels[i].transform.parent.gameObject.name == "MainUI(Camp)")
							{
								float clipX = uiPanel.clipRange.x;
								float clipY = -275;

								uiPanel.clipRange = new Vector4(clipX, clipY, uiPanel.clipRange.z, 800);
							}


							// 挂认法首领活动忽查查裁减背景
							if(this.clipPanels[i].gameObject.name == "ActivityItemsLayer")
                            {
								float clipX = uiPanel.clipRange.x;
								float clipY = -72;

								uiPanel.clipRange = new Vector4(clipX, clipY, uiPanel.clipRange.z, 790);
								// Requires a child named ItemsLayer under this panel.
								uiPanel.transform.FindChild("ItemsLayer").transform.localPosition = new Vector3(0, 168, 0); ;

							}

							//图鉴界面
							if(this.clipPanels[i].gameObject.name == "InfoListPanel(TuJian)")
                            {
								// Both the panel and its parent are moved. The clip keeps its
								// center and width, and only its height changes.
								uiPanel.transform.localPosition = new Vector3(0, -38, -1);

								trans.localPosition = new Vector3(0, 115, -1);

								float min_X = uiPanel.clipRange.x;
								float min_Y = uiPanel.clipRange.y;

								uiPanel.clipRange = new Vector4(min_X, min_Y, uiPanel.clipRange.z, 964.6f);

							}

							//卡片详细裁剪
							if (this.clipPanels[i].gameObject.name == "ClipPanel(CardInfo)" || this.clipPanels[i].gameObject.name == "BGPanel(CardInfo)")
							{
								float clipX = uiPanel.clipRange.x;
								float clipY = uiPanel.clipRange.y;
								float clipZ = uiPanel.clipRange.z;

								// Height is set to targetHeight, which is 1136 inside this branch,
								// with center and width unchanged.
								uiPanel.clipRange = new Vector4(clipX, clipY, clipZ, this.targetHeight);
							}

							//道法&多宝裁切
							if(this.clipPanels[i].gameObject.name == "ClipPanel(TaoFa&DuoBao)")
                            {
								float clipX = uiPanel.clipRange.x;
								float clipY = -152;

								uiPanel.clipRange = new Vector4(clipX, clipY, uiPanel.clipRange.z, 760);
								uiPanel.transform.localPosition = new Vector3(0, 78, 0);
							}

							//竞技场
							if(this.clipPanels[i].name == "ClipPanel(Arena)")
                            {
								// The arena panel is not edited now; it is passed to ArenaAdj
								// after a 0.1f delay.
								DelayAction create = DelayAction.create(0.1f, this.gameObject, new DelayBehaviour.Do(ArenaAdj),true);
								create.createMessage(this.clipPanels[i]);
							}

							if(this.clipPanels[i].name == "PlayerListPanel" && this.clipPanels[i].transform.parent.gameObject.name == "FriendHelpPanel(Clone)")
                            {
								float clipX = uiPanel.clipRange.x;
								float clipY = -325;

								uiPanel.clipRange = new Vector4(clipX, clipY, uiPanel.clipRange.z, 780);
                                uiPanel.transform.localPosition = new Vector3(0, 268, 0);
							}
						}

					}

					// Every ClipPanel except InfoListPanel(TuJian) is untagged so later frames
					// skip it. That one stays tagged and gets the same fixed values again on each
					// frame.
					if(this.clipPanels[i].gameObject.name != "InfoListPanel(TuJian)")
                    {
						this.clipPanels[i].tag = "Untagged";

					}

					// Runs after the untagging, so a panel named 01MainMgr ends the frame tagged
					// TaskSceneScroll and is no longer found as a ClipPanel.
					if(this.clipPanels[i].gameObject.name == "01MainMgr")
                    {
						this.clipPanels[i].tag = "TaskSceneScroll";
                    }
				}
			}

			//消息板块
			GameObject goMessageClipPanel = GameObject.FindGameObjectWithTag("MessageListCreatePanel");
			// Runs every frame whatever the target size; only the clip range height changes, to
			// 780.
			if (goMessageClipPanel)
            {
				UIPanel uiMessageClipPanel = goMessageClipPanel.GetComponent<UIPanel>();
				uiMessageClipPanel.clipRange = new Vector4(uiMessageClipPanel.clipRange.x, uiMessageClipPanel.clipRange.y, uiMessageClipPanel.clipRange.z, 780);
            }

			//纵向纹理
			this.extrudeSprites = GameObject.FindGameObjectsWithTag("VerticalExtrude");
			// VerticalExtrude objects are never untagged, so this pass runs every frame. The
			// equality checks stop a stretched sprite from being stretched again once its y has
			// changed.
			if (this.extrudeSprites != null && this.extrudeSprites.Length > 0)
			{
				for (int i = 0; i < this.extrudeSprites.Length; i++)
				{
					if (this.extrudeSprites[i] != null && this.targetHeight == 1136 && this.targetWidth == 640)
					{
						if(this.extrudeSprites[i].gameObject.name == "DlgBG_sprite(PropSelecter)")
                        {
							this.extrudeSprites[i].transform.localScale = new Vector3(this.extrudeSprites[i].transform.localScale.x, 1024, this.extrudeSprites[i].transform.localScale.z);
                        }
                        else
                        {
							// Only sprites whose y scale is exactly originalHeight are stretched;
							// sprites of any other height keep it.
							if (this.extrudeSprites[i].transform.localScale.y == this.originalHeight)
							{
								this.extrudeSprites[i].transform.localScale = new Vector3(this.extrudeSprites[i].transform.localScale.x, this.targetHeight, this.extrudeSprites[i].transform.localScale.z);
							}
							// 结算界面背景比较坑爹，统一拉伸
							if (this.extrudeSprites[i].transform.localScale.y == 877 && (this.extrudeSprites[i].transform.parent.parent.gameObject.name == "05ResultUI(Clone)" || (this.extrudeSprites[i].transform.parent.parent.parent.gameObject.name == "FriendInvitePanel(Clone)")))
							{
								// Reached only for a y scale of 877 with the named grandparent or
								// great-grandparent, so the sprite's hierarchy must be deep enough
								// for those ancestor lookups.
								this.extrudeSprites[i].transform.localScale = new Vector3(this.extrudeSprites[i].transform.localScale.x, this.targetHeight, this.extrudeSprites[i].transform.localScale.z);
							}

							if(this.extrudeSprites[i].name == "Background(HelpOut)")
                            {
								this.extrudeSprites[i].transform.localScale = new Vector3(this.extrudeSprites[i].transform.localScale.x, 660, this.extrudeSprites[i].transform.localScale.z);

							}
						}

					}
				}
			}
		}
	}

	/// <summary>
	/// Delayed handler for the arena clip panel. The panel's parent must carry an ArenaItemCreater,
	/// whose itemParentVect is set. The panel is then re-clipped to center y -255 and height 720
	/// and moved to y 180, and the handler calls itself again while the y read back differs from
	/// 180.
	/// </summary>
	private void ArenaAdj(DelayAction d)
    {
		print("------Arena Try Adj !");
		GameObject argPanel = d.getObject() as GameObject;
		ArenaItemCreater itemCreater = argPanel.transform.parent.GetComponent<ArenaItemCreater>();

		itemCreater.itemParentVect = new Vector3(0, 180, 0);

		UIPanel uiPanel = argPanel.GetComponent<UIPanel>();
		float clipX = uiPanel.clipRange.x;
		float clipY = -255f;

		uiPanel.clipRange = new Vector4(clipX, clipY, uiPanel.clipRange.z, 720);
		uiPanel.transform.localPosition = new Vector3(0, 180f, 0);

		if(uiPanel.transform.localPosition.y != 180f)
        {
			ArenaAdj(d);
        }
    }

	/// <summary>
	/// Finds the object whose name was stored as the action's tag and, if it exists and is active,
	/// moves it to the stored Vector3. A missing or inactive object is left alone and is not
	/// retried.
	/// </summary>
	private void FindAndPolarization(DelayAction d)
    {
		string _tag = d.getTag();
		GameObject _go = GameObject.Find(_tag);
		if (_go && _go.activeSelf)
		{
			Debug.Log("Find And Polarization = " + _tag);
			_go.transform.localPosition = d.getVector3();
		}
	}

	/// <summary>
	/// Expects element 0 of the action's data to be a GameObject. It sets the parent's local
	/// position from getVector3(1) and the object's own from getVector3(), but only while the
	/// object is active.
	/// </summary>
	private void Polarization(DelayAction d)
    {
		GameObject go = d.getObject(0) as GameObject;
		if(go && go.activeSelf)
        {
			Debug.Log("Polarization = " + go.name);

			go.transform.parent.localPosition = d.getVector3(1);
			go.transform.localPosition = d.getVector3();
		}
    }

	/// <summary>
	/// The array order must match what Update packs: index 0 the Vector4, index 1 the UIPanel. The
	/// unboxing cast of index 0 throws if anything else is stored there.
	/// </summary>
	private void PolarizationClip(DelayAction d)
    {
		UIPanel mUIPanel = d.getObjectArray()[1] as UIPanel;
		mUIPanel.clipRange = (Vector4)d.getObjectArray()[0];
		Debug.Log("ClipRoot(Message) = " + mUIPanel.gameObject.name + " = " + mUIPanel.clipRange);
	}

	/// <summary>
	/// Update acts only for kResolutionNoBorder; the other three values, Null included, make its
	/// main branch skip.
	/// </summary>
	public enum kResolutionType
	{
		kResolutionShowAll,
		kResolutionExactFit,
		kResolutionNoBorder,
		Null
	}
}
