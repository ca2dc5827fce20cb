using UnityEngine;

public class DaZhao_All_New_MusicMgr : MonoBehaviour {

    private AudioSource m_Jiao;//兮音效，（天朝四神）
    private AudioSource[] m_Effect;//大招音效 可能多个音效

    public AudioClip[] m_DaZhaoClip;//天朝四神音效
    public AudioClip[] m_DaZhaoClip_Jiao;//天朝四神兮音效

	// Use this for initialization
	void Start () {
        if (m_Effect == null)
        {
            m_Effect = new AudioSource[20];
        }

        //创建所有 AudioSource
        for (int i = 0; i < m_Effect.Length; i++)
        {
            m_Effect[i] = (AudioSource)gameObject.AddComponent("AudioSource");
        }

    }

    /// <summary>
    /// 播放 大招，特效
    /// </summary>
    /// <param name="_EM_Monster">特效类型</param>
    /// <param name="_UnderNum">播放编号，同一个组件 可以播放多个AudioSource</param>
    public void F_PlayEffect(Ohter_EffectMgr.EM_Monster _EM_Monster,int _UnderNum)
    {
        int i = (int)_EM_Monster;

        m_Effect[_UnderNum].clip = m_DaZhaoClip[i];
        m_Effect[_UnderNum].loop = false;
        m_Effect[_UnderNum].Play();
    }

    /// <summary>
    /// 播放 大招，”兮“ 音效
    /// </summary>
    /// <param name="_EM_Monster">天朝四神</param>
    public void F_PlayJiao(Ohter_EffectMgr.EM_Monster _EM_Monster)
    {
        int i = (int)_EM_Monster;
        if (m_Jiao == null)
        {
            m_Jiao = (AudioSource)gameObject.AddComponent("AudioSource");
            m_Jiao.loop = false;
        }
        m_Jiao.clip = m_DaZhaoClip_Jiao[i];
        m_Jiao.Play();
    }

}
