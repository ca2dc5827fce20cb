using UnityEngine;

/// <summary>
/// 新手引导效果点击管理器
/// </summary>
public class FirstEffect_MonsterPanelManager : MonoBehaviour
{
	/// <summary>
	/// 怪物1
	/// </summary>
	public HitTheEnemy n_Monster1;
	/// <summary>
	/// 怪物2
	/// </summary>
	public HitTheEnemy n_Monster2;
	/// <summary>
	/// 怪物3
	/// </summary>
	public HitTheEnemy n_Monster3;
	/// <summary>
	/// 怪物4
	/// </summary>
	public HitTheEnemy n_Monster4;
	/// <summary>
	/// 怪物5
	/// </summary>
	public HitTheEnemy n_Monster5;

	/// <summary>
	/// 销毁所有怪物
	/// </summary>
	/// <param name="nDelegate"></param>
	/// <param name="nStep"></param>
	public void F_DestroyAllMonster(CustomDelegate.BeginnerGuideStepDelegate nDelegate = null, BeginnerGuideDataType.BeginnerGuideStep nStep = BeginnerGuideDataType.BeginnerGuideStep.Null)
	{
		n_Monster1.F_hitEnemyX(nDelegate, nStep, 0);
		n_Monster2.F_hitEnemyX(nDelegate, nStep, 0);
		n_Monster3.F_hitEnemyX(nDelegate, nStep, 0);
		n_Monster4.F_hitEnemyX(nDelegate, nStep, 0);
		n_Monster5.F_hitEnemyX(nDelegate, nStep, 0);
	}

}
