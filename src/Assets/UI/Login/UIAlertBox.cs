/*
 * Shows a message with a confirm button, plus a cancel button only for the ConfirmCancel style.
 * Show points both buttons at OnClose, which destroys the whole box. A caller that wants confirm
 * to do something else must retarget the confirm button after Show, because Show overwrites both
 * buttons' settings.
 */
using UnityEngine;

/// <summary>
/// 提示框：显示一句提示与“确定”或“确定/取消”按钮。
/// Show 之后两个按钮都是关闭提示框，调用者再给确定按钮设定 target 与 functionName。
/// </summary>
public class UIAlertBox : MonoBehaviour
{
		public enum Style
		{
				Confirm,		// 只有确定按钮
				ConfirmCancel,	// 确定与取消按钮
		}

		public UILabel messageLabel;		// 提示文字
		public UIButtonMessage confirmBtn;	// 确定按钮
		public UIButtonMessage cancelBtn;	// 取消按钮

		public void Show (string message, Style style)
		{
				messageLabel.text = message;
				confirmBtn.target = gameObject;
				confirmBtn.functionName = "OnClose";
				cancelBtn.target = gameObject;
				cancelBtn.functionName = "OnClose";
				confirmBtn.gameObject.SetActiveRecursively (true);
				cancelBtn.gameObject.SetActiveRecursively (style == Style.ConfirmCancel);
				gameObject.SetActive (true);
		}

		public void OnClose ()
		{
				Destroy (gameObject);
		}
}
