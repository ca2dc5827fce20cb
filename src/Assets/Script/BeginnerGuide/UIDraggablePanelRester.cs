/*
 * Records a panel's local position and clip range once, and puts both back when Rest is called.
 */
using UnityEngine;

//可拖动面板复位：记住面板开始时的位置和裁剪区域，Rest() 时放回（新手引导开始手势教学前把滚动菜单复位）
public class UIDraggablePanelRester : MonoBehaviour {

	private bool isSaved = false;
	private Vector3 startPosition;
	private Vector4 startClipRange;

	void Awake()
	{
		Save();
	}

	private void Save()
	{
		if(isSaved)
			return;
		isSaved = true;
		startPosition = transform.localPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if(panel != null)
			startClipRange = panel.clipRange;
	}

	//放回开始时的位置
	public void Rest()
	{
		// Captures first if Awake has not run yet; isSaved keeps the earliest capture.
		Save();
		transform.localPosition = startPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if(panel != null)
			panel.clipRange = startClipRange;
	}
}
