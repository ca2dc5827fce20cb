/*
 * Jitters the object sideways while F_BossAppearsAnimSwich has the switch on, and leaves it still
 * otherwise.
 */
using UnityEngine;

public class BossAppears : MonoBehaviour{

    private float f_dis = 5f;
    float f_x;
    float f_y;
    float f_z;

	bool b_IsHandheld;
	private DBManager Script_DBManager;
    bool IsAnimSwitch = false;
    int nAnimTime = 0;

    // Use this for initialization
    void Start()
    {
       FindDB();
       f_x = gameObject.transform.localPosition.x;
       f_y = gameObject.transform.localPosition.y;
       f_z = gameObject.transform.localPosition.z;

      
    }

    // Update is called once per frame
    void Update()
    {
        // The sign flips every frame even while the switch is off, so with it on x moves five
        // units one way and back the next frame, while y and z stay at the values stored in Start.
        f_dis = f_dis * -1;
        if (IsAnimSwitch)
        {
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + f_dis, f_y, f_z);
        }
    }

	void FindDB ()
	{
		if (Script_DBManager == null) {
			Script_DBManager = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ();
		}
	}

    public void F_BossAppearsAnimSwich(bool b_switch)
    {
        IsAnimSwitch = b_switch;
    }
}
