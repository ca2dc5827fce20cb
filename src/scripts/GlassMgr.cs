/*
 * Hides a glass sprite two seconds after F_Appear and hands its spawn point, by Index, back to
 * Break_GlassMgr's ready list.
 */
using UnityEngine;

//---------玻璃掉落效果管理器
public class GlassMgr : MonoBehaviour
{
    public int Index;
    public Break_GlassMgr Script_Break_Glass;

    private float tmp_Appear_Time;
    private float Appear_Time = 2f;


    // Update is called once per frame
    void Update()
    {
        if (tmp_Appear_Time > 0)
        {
            tmp_Appear_Time -= Time.deltaTime;
            if (tmp_Appear_Time <= 0)
            {
                // Clamped to zero so the hide-and-return runs only once per F_Appear.
                tmp_Appear_Time = 0;
                this.gameObject.GetComponent<UISprite>().enabled = false;
                //--------嫩重置
                Script_Break_Glass.F_ReSet_Ready(Index);
            }
        }

    }

    public void F_Appear()
    {
        // Starts only the timer; the sprite is not enabled here.
        tmp_Appear_Time = Appear_Time;
    }
}
