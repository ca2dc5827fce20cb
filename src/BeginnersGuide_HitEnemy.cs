/*
 * While enabled, listens for taps and hits the first active enemy whose hit box around its local
 * position contains the tap. The tap is first converted to coordinates with the origin at the
 * screen centre.
 */
using UnityEngine;

/// <summary>
/// 新手引导: 点击攻击敌人. 启用时监听点击, 点中的敌人 (有 HitTheEnemy 的物体) 挨一下打.
/// </summary>
public class BeginnersGuide_HitEnemy : MonoBehaviour 
{
	/// <summary>
	/// 可以点的敌人
	/// </summary>
	public GameObject[] n_EnemyObj;
	
	/// <summary>
	/// 敌人图片的点击范围 (以敌人位置为中心)
	/// </summary>
	public Vector2 n_HitSize = new Vector2(120f, 160f);
	
	void OnEnable()
	{
		// Subscribing in OnEnable and unsubscribing in OnDisable keeps taps from reaching a
		// disabled guide.
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
	}
	
	void OnDisable()
	{
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}
	
	private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		// Only the first finger's taps count.
		if(fingerIndex != 0 || n_EnemyObj == null)
		{
			return;
		}
		//屏幕坐标转成以屏幕中心为原点的 UI 坐标
		Vector2 uiPos = new Vector2(fingerPos.x - Screen.width / 2, fingerPos.y - Screen.height / 2);
		for(int i = 0; i < n_EnemyObj.Length; i++)
		{
			GameObject enemy = n_EnemyObj[i];
			if(enemy == null || !enemy.activeInHierarchy)
			{
				continue;
			}
			Vector3 pos = enemy.transform.localPosition;
			// For example, an enemy at (100, 0) with size 120x160 accepts x from 40 to 160 and y
			// from -80 to 80.
			Rect area = new Rect(pos.x - n_HitSize.x / 2, pos.y - n_HitSize.y / 2, n_HitSize.x, n_HitSize.y);
			if(area.Contains(uiPos))
			{
				HitTheEnemy hit = enemy.GetComponent<HitTheEnemy>();
				if(hit != null)
				{
					hit.F_hitEnemyX();
				}
				// The loop stops at the first matching box, even if that enemy has no HitTheEnemy,
				// so overlapping enemies are hit at most once.
				return;
			}
		}
	}
}
