/*
 * Switches background panels and detail popups according to the current guide step.
 * F_SetBGPanelStatus chooses between the level background and the monster background, and
 * F_ShowDetail opens or closes the monster and boss detail panels. Steps that neither method names
 * leave the current visibility untouched, so the shown state depends on which steps were passed
 * before.
 */
using UnityEngine;

public class FirstChallengeLevelGuide_ChallengeLevel_BGPanelManager : BeginnerGuideDataType {

    public GameObject n_BGPanel;
    public GameObject n_BGLevel;
    public GameObject n_BGMonster;

    public GameObject n_BGMonsterDetailUI;  // 宠物详细资讯
    public GameObject n_BGBossDetailUI; // Boss详细资讯

    public UIFilledSprite n_MonsterBlood; // 怪血条

    public void F_SetBGPanelStatus(BeginnerGuideDataType.BeginnerGuideStep nStep)
    {
        // Step Three shows the level background and step Four shows the monster background. Other
        // steps up to Six, such as Five, change nothing here.
        if (nStep == BeginnerGuideDataType.BeginnerGuideStep.Three)
        {
            n_BGLevel.SetActiveRecursively(true);
            n_BGMonster.SetActiveRecursively(false);
        }
        else if (nStep == BeginnerGuideDataType.BeginnerGuideStep.Four)
        {
            n_BGLevel.SetActiveRecursively(false);
            n_BGMonster.SetActiveRecursively(true);
        }
        // Compares the enums' underlying values, so every step declared with a value above Six
        // keeps the monster background shown.
        if (nStep > BeginnerGuideDataType.BeginnerGuideStep.Six)
        {
            n_BGLevel.SetActiveRecursively(false);
            n_BGMonster.SetActiveRecursively(true);
        }
    }

    public void F_SetBGPanelShowStatus(bool nStatus = true)
    {
        n_BGPanel.SetActiveRecursively(nStatus);
    }

    /// <summary> 显示层级箭头详细资讯 </summary>
    public void F_ShowDetail(BeginnerGuideDataType.BeginnerGuideStep nStep)
    {
        // Step Eight and steps outside these groups leave both detail panels as they are.
        if (nStep == BeginnerGuideDataType.BeginnerGuideStep.Five)  // 显示宠物详细资料面板
        {
            n_BGMonsterDetailUI.SetActiveRecursively(true);
        }
        else if (nStep == BeginnerGuideDataType.BeginnerGuideStep.Six || nStep == BeginnerGuideDataType.BeginnerGuideStep.Seven) // 关闭宠物详细资料面板
        {
            n_BGMonsterDetailUI.SetActiveRecursively(false);
        }
        else if (nStep == BeginnerGuideDataType.BeginnerGuideStep.Nine) // 显示Boss详细资料面板
        {
            n_BGBossDetailUI.SetActiveRecursively(true);
        }
        else if (nStep == BeginnerGuideDataType.BeginnerGuideStep.Ten ||
            nStep == BeginnerGuideDataType.BeginnerGuideStep.Eleven || nStep == BeginnerGuideDataType.BeginnerGuideStep.Twelve) // 关闭Boss详细资料面板
        {
            n_BGBossDetailUI.SetActiveRecursively(false);
        }
    }
}
