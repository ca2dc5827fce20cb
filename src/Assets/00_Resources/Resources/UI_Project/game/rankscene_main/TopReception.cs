/*
 * Rebuilds the on-screen ranking list whenever DelegateMgr reports that the top view needs
 * refreshing. Each rebuild clears the old rows and any description box and moves the content root
 * to the position for the current board type. For the score and typeFire boards it also adds a
 * description box. It then creates one TopItem for each entry in TopDB's content list, passing
 * each row its list index.
 */
using System.Collections.Generic;
using UnityEngine;

public class TopReception : MonoBehaviour {

    public GameObject Content;

    public GameObject TopItem;

    public Transform ContentRoot;

    public Transform TopDespParent;

    public GameObject[] TopDespBoxs;

    List<TopDB.TopContent> m_list;

    int count;

    DBManager m_DBMgr;

    DelegateMgr m_DelegateMgr;

    public Vector4[] clipingRects;

    public Transform[] ParentRoots;

    public GameObject RewardShowPanel;

    void Start()
    {
        FindDB();
    }

    void Update()
    {
        // Checked every frame, and the rebuild runs on any frame where this reads true.
        if (m_DelegateMgr.F_Get_IsTopRefView())
        {
            // GetComponentsInChildren includes Content's own Transform at index 0, so the loop
            // starts at 1 and keeps Content itself.
            Transform[] transforms_pos = Content.GetComponentsInChildren<Transform>();

            for (int i = 1; i < transforms_pos.Length; i++)
            {
                Destroy(transforms_pos[i].gameObject);
            }

            UIButtonMessage childUIBtnMessage = TopDespParent.GetComponentInChildren<UIButtonMessage>();
            if (childUIBtnMessage != null)
            {
                // The button's parent is the root of the old description box, so the whole box is
                // removed.
                Destroy(childUIBtnMessage.transform.parent.gameObject);
            }

            TopDB.EM_TopType m_EM_TopType = m_DBMgr.m_TopDB.F_get_m_EM_TopType();

            if (m_EM_TopType == TopDB.EM_TopType.typeAtk || m_EM_TopType == TopDB.EM_TopType.typeDef ||
                m_EM_TopType == TopDB.EM_TopType.typeLv)
            {
                // The Lv, Atk and Def boards use ParentRoots[0]; score and typeFire use
                // ParentRoots[1] and also get a description box whose button sends its messages to
                // this object.
                ContentRoot.localPosition = ParentRoots[0].localPosition;
            }
            else
            {
                ContentRoot.localPosition = ParentRoots[1].localPosition;
                if (m_EM_TopType == TopDB.EM_TopType.typeScore)
                {
                    var obj = InstantiateTool.InstantiateByPrefab(TopDespBoxs[0], TopDespParent, Vector3.one, Vector3.zero, true);
                    obj.GetComponentInChildren<UIButtonMessage>().target = this.gameObject;
                }
                else
                {
                    var obj = InstantiateTool.InstantiateByPrefab(TopDespBoxs[1], TopDespParent, Vector3.one, Vector3.zero, true);
                    obj.GetComponentInChildren<UIButtonMessage>().target = this.gameObject;
                }
            }


            m_list = m_DBMgr.m_TopDB.F_getList_TopContent();

            count = m_DBMgr.m_TopDB.F_getList_TopContent_Count();

            for (int i = 0; i < count; i++)
            {
                GameObject mGameObject;

                mGameObject = Instantiate(TopItem) as GameObject;
                mGameObject.transform.parent = Content.transform;	//	设置条目的父节点
                mGameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                // Rows are spaced 130 units apart from y 0 downward, so row i = 3 sits at y -390,
                // z -10.
                mGameObject.transform.localPosition = new Vector3(0, -i * 130, -10);

                string strNiName = string.Empty;
                string strContent = string.Empty;
                int nPlaces = 0;

                strNiName = m_list[i].nickName;

                // The value shown depends on the board type; a type outside these five leaves it
                // empty.
                if(m_DBMgr.m_TopDB.F_get_m_EM_TopType() == TopDB.EM_TopType.typeLv)
                {
                    strContent = m_list[i].lv;
                }else if(m_DBMgr.m_TopDB.F_get_m_EM_TopType() == TopDB.EM_TopType.typeAtk){//  攻击
                    strContent = m_list[i].atk;
                }else if(m_DBMgr.m_TopDB.F_get_m_EM_TopType() == TopDB.EM_TopType.typeDef){//  防御
					strContent = m_list[i].def;
				}else if(m_DBMgr.m_TopDB.F_get_m_EM_TopType() == TopDB.EM_TopType.typeScore){
					strContent = m_list[i].score;
				}else if(m_DBMgr.m_TopDB.F_get_m_EM_TopType() == TopDB.EM_TopType.typeFire){
					strContent = m_list[i].sliver;
				}
                nPlaces = m_list[i].places;

                // The list index i is passed so the row can read its own places value back from
                // TopDB.
                mGameObject.GetComponent<TopItem>().F_Init(strNiName, strContent, nPlaces, i, m_list[i].account);
            }
        }
    }

    void FindDB()
    {
        // 获取数据库的引用
        if (m_DBMgr == null)
        {
            m_DBMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
        }

        if (m_DelegateMgr == null) 
        {
            // DelegateMgr is taken from the object tagged NetManager.
            m_DelegateMgr = GameObject.FindGameObjectWithTag("NetManager").GetComponent<DelegateMgr>();
        }
    }

    public void F_OnClickRewardShowBtn()
    {
        RewardShowPanel.SetActive(true);
    }
}
