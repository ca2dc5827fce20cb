/*
 * On click, moves the guide to this button's configured step, destroys its BoxCollider so it no
 * longer receives clicks, and sends a MainUI guide request with -1.
 */
using System;
using UnityEngine;

public class BeginnerGuide_CoverStepButton : MonoBehaviour
{
    public BeginnerGuide_UIManager n_BeginnerGuideUIManager;
    public BeginnerGuideDataType.BeginnerGuideStep n_Step;
    private DBManager n_DBManager;

    private void OnClick()
    {
        n_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        n_BeginnerGuideUIManager.F_SetGameGuideStep(n_Step);
        UnityEngine.Object.Destroy(this.gameObject.GetComponent<BoxCollider>());
        n_DBManager.m_LoginDB.F_SendGameGuideRequest(LoginDB.GameGuideType.MainUI, -1);
    }
}
