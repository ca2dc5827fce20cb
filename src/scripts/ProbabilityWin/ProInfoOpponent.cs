/*
 * Fills an opponent detail panel for the seat set by F_setSeatNum: card icon, nickname, attack
 * range, and win and loss gold and experience, all read from the FightingDB crusade entry. Defence
 * is shown only as question marks. When the fight was entered through the DuoBao path, lost gold
 * shows 0 and the panel adds the selected shatter's name and a worded win chance derived from the
 * level gap. F_setSeatNum also hands that seat's account to FightingDB as the opponent.
 */
using UnityEngine;

public class ProInfoOpponent : MonoBehaviour {

    public GameObject NickName;
    public GameObject Atk;
    public GameObject Def;
    public GameObject WinGetGold;
    public GameObject WinGetExp;
    public GameObject ShatterName;
    public GameObject LostGold;
    public GameObject LostGetExp;
    public GameObject CardGnlId_Pic;
    public UILabel probabilityLabel;
    public string[] probabilityWords;
  
    private GameObject m_DBManager;

    private int n_seatNum;
    private string str_OpponentMin = string.Empty;
    private string str_OpponentMax = string.Empty;

    /// <summary>
    /// Start shows seat 0, the default of n_seatNum, until F_setSeatNum picks another seat and
    /// redraws.
    /// </summary>
    void Start () {
        Find_m_DBManager();
        ShowUiLable();	

    }

    void Update () {
    }

    private void Find_m_DBManager()
    {
        if( m_DBManager == null )
        {
            m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
        }
    }

    private void ShowUiLable()
    {
        Find_m_DBManager();

        if (m_DBManager.GetComponent<DBManager>().m_FightingDB == null)
        {
            Debug.Log("m_FightingDB=null");
        }

        int cid = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getCrusadeArr(n_seatNum).n_Cid;
        string Pic = m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_GeneralConfig.F_GetCardInfoById( cid ).pic;
        m_DBManager.GetComponent<AtlasManager>().F_ChangeCardAtlas(CardGnlId_Pic, Pic, AtlasManager.ImageType.Icon, AtlasManager.SpriteType.FilledSprite, false, false);

        NickName.GetComponent<UILabel>().text = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getCrusadeArr(n_seatNum).str_NickName;

        str_OpponentMin = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getCrusadeArr( n_seatNum ).n_atkMin.ToString();
        str_OpponentMax = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getCrusadeArr( n_seatNum ).n_atkMax.ToString();
        Atk.GetComponent<UILabel>().text = str_OpponentMin + " - " + str_OpponentMax;

        str_OpponentMin = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getCrusadeArr(n_seatNum).n_defMin.ToString();
        str_OpponentMax = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getCrusadeArr(n_seatNum).n_defMax.ToString();
        Def.GetComponent<UILabel>().text = "???"+ " - "+"???";

        WinGetGold.GetComponent<UILabel>().text = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getCrusadeArr(n_seatNum).n_getGold.ToString();
        WinGetExp.GetComponent<UILabel>().text = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getCrusadeArr(n_seatNum).n_getWinExp.ToString();
        LostGold.GetComponent<UILabel>().text = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getCrusadeArr(n_seatNum).n_lostGold.ToString();
        LostGetExp.GetComponent<UILabel>().text = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getCrusadeArr(n_seatNum).n_getLostExp.ToString();

        if ( m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getloginfightScenePath() == FightingDB.Em_LoginFightScenePath.DuoBao )
        {
            LostGold.GetComponent<UILabel>().text =  "0";

            int ShatterId = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getSelect_ShatterId();
            int ShatterNameId = m_DBManager.GetComponent<DBManager>().m_ConfigDB.m_ShatterConfigDB.F_getShatterById( ShatterId ).nShatterNameId;

            // Without a ShatterName label the method returns here, so the chance label is not
            // updated either.
            if ( ShatterName == null )
            {
                return ;
            }
            ShatterName.GetComponent< UILabel >().text = m_DBManager.GetComponent<DBManager>().F_GetStrById( ShatterNameId );
            //機率
            Debug.Log("player lev = " + m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_getPlayerLv());
            // Chance starts at 0.5 and moves 0.009 per level of difference between opponent and
            // player; for example, opponent level 30 against player level 40 gives
            // (30-40)*0.009+0.5 = 0.41.
            float probability = ( m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getCrusadeArr(n_seatNum).n_lv - m_DBManager.GetComponent<DBManager>().m_PlayerDB.F_getPlayerLv() ) * 0.009f + 0.5f;
            // With clamping, an opponent 23 or more levels above the player reaches 0.7 (band 3),
            // 34 or more below drops under 0.2 (band 0), and 50 or more below sits at the 0.05
            // floor.
            probability = probability < 0.05f ? 0.05f : probability;
            probability = probability > 0.7f ? 0.7f : probability;

            // The bands below are checked in order, and a later match overwrites an earlier one;
            // every clamped value falls in exactly one band, so index -1 never reaches the label.
            int probabilityIndex = -1;
            //0:probability<0.2                probabilityWords[0]
            probabilityIndex = (probability) < 0.2f ? 0 : probabilityIndex;
            //1:0.2<=probability<0.5           probabilityWords[1]
            probabilityIndex = ((probability >= 0.2f) && (probability < 0.5f)) ? 1 : probabilityIndex;
            //2:0.5<=probability<0.7           probabilityWords[2]
            probabilityIndex = ((probability >= 0.5f) && (probability < 0.7f)) ? 2 : probabilityIndex;
            //3:0.7<=probability               probabilityWords[3]
            probabilityIndex = (probability >= 0.7f) ? 3 : probabilityIndex;

            // probabilityWords needs at least four entries, one per band.
            probabilityLabel.text = probabilityIndex != -1 ? probabilityWords[probabilityIndex] : probabilityLabel.text;
        }
    }

    /// <summary>
    /// Sets the seat, redraws the panel for it, and records that seat's account as the opponent in
    /// FightingDB.
    /// </summary>
    public void F_setSeatNum( int nSeatNum )
    {
        n_seatNum = nSeatNum;
        ShowUiLable();

        string nOpponentCrusade_account  = string.Empty;
        // ShowUiLable has just made sure m_DBManager is found, so this lookup works even if Start
        // has not yet run.
        nOpponentCrusade_account = m_DBManager.GetComponent<DBManager>().m_FightingDB.F_getCrusadeArr( nSeatNum ).str_account;
        m_DBManager.GetComponent<DBManager>().m_FightingDB.F_setOpponentAccount( nOpponentCrusade_account );
    }
}
