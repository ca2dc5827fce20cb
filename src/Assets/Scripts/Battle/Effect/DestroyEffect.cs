using UnityEngine;

public class DestroyEffect : MonoBehaviour {

    private float m_fStartTime;
    public float DestroyTime = 1.0f;    // 默认1秒


    // Use this for initialization
    void Start()
    {
        this.m_fStartTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        var delta = Time.time - this.m_fStartTime;

        if (delta >= this.DestroyTime)
        {
            Object.Destroy(this.gameObject);
        }
    }
}
