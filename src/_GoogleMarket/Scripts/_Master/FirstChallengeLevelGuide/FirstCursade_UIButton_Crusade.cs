/*
 * Guide button for the first crusade. Each instance is tied to one guide step, and clicking it
 * advances the FirstCursade_UIPanelManager found on the DataManager object to that step and runs
 * the matching cover on TrueData_FirstCrusade_Mgr. It then removes its own BoxCollider so the step
 * cannot fire twice. A step-Two button does not wait for a click and fires itself 0.1 seconds
 * after Start.
 */
using UnityEngine;

public class FirstCursade_UIButton_Crusade : BeginnerGuideDataType {

    // 按钮类型
    public BeginnerGuideDataType.BeginnerGuideStep n_ButtonType = BeginnerGuideStep.One;

    
    public TrueData_FirstCrusade_Mgr n_TrueData_FirstCrusade_Mgr;
    private FirstCursade_UIPanelManager n_UIPanelManager;






    void Start()
    {
        n_UIPanelManager = GameObject.FindGameObjectWithTag("DataManager").GetComponent<FirstCursade_UIPanelManager>();

        if (n_ButtonType == BeginnerGuideDataType.BeginnerGuideStep.Two)
            DelayAction.create(0.1f, gameObject, new DelayBehaviour.Do(OnClickTwo), true);
    }

    /// <summary>
    /// Automatic form of the step-Two click. When a TitleBtnView instance exists, it also refreshes
    /// it and calls WaitDataUpdateResetOpponent 0.2 seconds later.
    /// </summary>
    void OnClickTwo(DelayAction d)
    {
        n_UIPanelManager.F_SetGameGuideStep(n_ButtonType);
        n_TrueData_FirstCrusade_Mgr.F_Cover1();
        Destroy(gameObject.GetComponent<BoxCollider>());
        if (TitleBtnView.getInstance() != null)
        {
            TitleBtnView.getInstance().F_clickTheRefresh();
            DelayDo.Do(0.2f, n_TrueData_FirstCrusade_Mgr.WaitDataUpdateResetOpponent);
        }
    }

    void OnClick()
    {
        // If the panel manager was not found, the click does nothing and the collider stays.
        if (n_UIPanelManager != null)
        {
            n_UIPanelManager.F_SetGameGuideStep(n_ButtonType);
            Debug.Log("OnClick");

            // Steps without a case, such as Five, still advance the guide but show no cover.
            switch (n_ButtonType)
            {
                case BeginnerGuideStep.Two:
                    n_TrueData_FirstCrusade_Mgr.F_Cover1();
                    break;

                case BeginnerGuideStep.Three:
                    n_TrueData_FirstCrusade_Mgr.F_Cover2();
                    break;

                case BeginnerGuideStep.Four:
                    n_TrueData_FirstCrusade_Mgr.F_Cover3();
                    break;

                case BeginnerGuideStep.Six:
                    n_TrueData_FirstCrusade_Mgr.F_Cover4();
                    break;

            }

            // Removing the collider makes this button single-use.
            Destroy(gameObject.GetComponent<BoxCollider>());

        }
    }
}
