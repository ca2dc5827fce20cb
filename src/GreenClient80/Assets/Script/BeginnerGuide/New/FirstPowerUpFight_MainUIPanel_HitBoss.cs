/*
 * Handles drag-to-hit for the guide boss. Start copies the inspector EnemyObj array into
 * arr_Enemy, and OnEnable and OnDisable add and remove the FingerGestures handlers. Each drag move
 * tests the finger against a rect built for every child tagged "Enemy_Pic". F_MovePositionCount
 * uses the enemy's BossInfo flags to detect a pass that goes in and then out. Each completed pass
 * lowers the blood bar, or, once the bar is at zero, plays the fight animation and hides the tips.
 */
using UnityEngine;
using System.Collections;

public class FirstPowerUpFight_MainUIPanel_HitBoss : MonoBehaviour {

    public GameObject[] EnemyObj;
    /// <summary>
    /// Filled once in Start; null entries are skipped by the drag handler.
    /// </summary>
    private ArrayList arr_Enemy;


	void Start () 
	{
        if (arr_Enemy == null)
        {
            arr_Enemy = new ArrayList();
        }

        if (EnemyObj != null)
        {
		    for(int i=0; i< EnemyObj.Length; i++)
		    {
			    arr_Enemy.Add (EnemyObj[i]);
		    }
        }
	}


    void OnEnable() {
        // The same delegates are removed in OnDisable, so a disabled panel gets no gestures and
        // re-enabling does not subscribe twice.
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
        FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
        FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
        FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
    }

    void OnDisable() {
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
        FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
        FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
    }

    void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount) {
    }

    void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos) {
    }

    void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown) {
    }

    void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos) {
    }

    void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta) {
        for (int i = 0; i < arr_Enemy.Count; i++) {
            GameObject _enemy = (GameObject)arr_Enemy[i];
            if (_enemy != null) {
                // GetComponentsInChildren also returns the enemy's own Transform, so the root is
                // tested for the tag too.
                Transform[] _tmp_tra = _enemy.GetComponentsInChildren<Transform>();
                for (int k = 0; k < _tmp_tra.Length; k++) {
                    if (_tmp_tra[k].tag == "Enemy_Pic") {
                        // Shifts the enemy's local position by half the screen size and uses half
                        // the child's x scale as the width. Example: on a 960x640 screen, an enemy
                        // at (100, 50) with a child scaled (200, 300) gives x 580, y 50 + 320 -
                        // 300 = 70, width 100 and height 300.
                        Rect _tmp_Rect = new Rect(_enemy.GetComponent<Transform>().localPosition.x + Screen.width / 2, _enemy.GetComponent<Transform>().localPosition.y + Screen.height / 2 - _tmp_tra[k].localScale.y, _tmp_tra[k].localScale.x / 2, _tmp_tra[k].localScale.y);
                        Vector3 pointer = new Vector3(fingerPos.x, fingerPos.y, 0);

                        F_MovePositionCount(_tmp_Rect, pointer, _tmp_tra[k], _enemy);
                    }
                }
            }
        }
    }

    void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos) {
    }

    void F_TapPositionCount(Rect Area, Vector3 Position, Transform DestroyObj) {
    }

    void F_MovePositionCount(Rect Area, Vector3 Position, Transform DestroyObj, GameObject Enemy) {
        FirstPowerUpFight_MainUIPanel_BossInfo _tempComponent = Enemy.GetComponent<FirstPowerUpFight_MainUIPanel_BossInfo>();

        //进入
        if (Area.Contains(Position) && !_tempComponent.F_GetSignPointInlts()) {
            _tempComponent.F_SetSignPointInIts(true);
        }

        //出去
        if (!Area.Contains(Position) && _tempComponent.F_GetSignPointInlts()) {
            _tempComponent.F_SetSignPointOutIts(true);


        }

        // Both flags set means one in-then-out pass is complete. The flags are cleared first so
        // the next pass starts fresh. Then a bar above 0 loses 0.1, and a bar at exactly 0
        // triggers the animation and hides the tips.
        if (_tempComponent.F_GetSignPointInlts() && _tempComponent.F_GetSignPointOults()) {
            _tempComponent.F_SetSignPointInIts(false);
            _tempComponent.F_SetSignPointOutIts(false);


            if (_tempComponent.F_GetBloodValue() > 0)
            {
                _tempComponent.F_SetBloodValue(0.1f);
            }
            else if (_tempComponent.F_GetBloodValue() == 0) {
                _tempComponent.F_ShowFightAnimation();
                _tempComponent.F_ShowTipsStatus();
            }

        }
    }

}
