/*
 * Removes the five assigned monsters of the first-skill guide by calling F_hitEnemyX on each in
 * turn, each call getting the same delegate and step and the value 1.
 */
using UnityEngine;

public class FirstSkill_MonsterPanelManager : MonoBehaviour {

	public HitTheEnemy n_Monster1;
	public HitTheEnemy n_Monster2;
	public HitTheEnemy n_Monster3;
	public HitTheEnemy n_Monster4;
	public HitTheEnemy n_Monster5;

	public void F_DestroyAllMonster(CustomDelegate.BeginnerGuideStepDelegate nDelegate = null, BeginnerGuideDataType.BeginnerGuideStep nStep = BeginnerGuideDataType.BeginnerGuideStep.Null) {
		n_Monster1.F_hitEnemyX(nDelegate, nStep, 1);
		n_Monster2.F_hitEnemyX(nDelegate, nStep, 1);
		n_Monster3.F_hitEnemyX(nDelegate, nStep, 1);
		n_Monster4.F_hitEnemyX(nDelegate, nStep, 1);
		n_Monster5.F_hitEnemyX(nDelegate, nStep, 1);
	}
}
