using UnityEngine;

public class CursadeCtrlManager : MonoBehaviour
{
    GameObject m_DBManager;

    void Awake() {
        Find_m_DBManager();
    }

	// Update is called once per frame
	void Update () {
	}
    //获取 m_DBmanager
    private void Find_m_DBManager()
    {
        if (m_DBManager == null)
        {
            m_DBManager = GameObject.FindGameObjectWithTag("DBManager");
        }
    }

}
