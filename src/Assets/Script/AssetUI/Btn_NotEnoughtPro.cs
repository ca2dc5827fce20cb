/*
 * A Buy or Using button: when clicked, it first makes sure the tagged DBManager and EventManager
 * objects are found, then branches on m_BtnType.
 */
using UnityEngine;

public class Btn_NotEnoughtPro : MonoBehaviour {
    public enum EM_BtnType
    {
        Buy,
        Using,
    }

    public EM_BtnType m_BtnType;
    private GameObject m_DBManager;
    private GameObject m_eventManager;
	// Use this for initialization
	void Start () {
        m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
    }

    void OnClick()
    {
        Find_DBManager();
        switch (m_BtnType)
        {
            case EM_BtnType.Buy:
                {
                }
                break;
            case EM_BtnType.Using:
                {
                }
                break;
            default:
                break;
        }
	}

    /// <summary>
    /// Looks objects up by tag only while the cached reference is null; Start fills only the
    /// DBManager one, so the EventManager is first found on a click.
    /// </summary>
    private void Find_DBManager()
    {
        if (m_DBManager == null)
        {
            m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
        }
        if (m_eventManager == null)
        {
            m_eventManager = GameObject.FindGameObjectWithTag("EventManager");
        }
    }
}
