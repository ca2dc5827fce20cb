/*
 * Each time this component is enabled, it asks the InitTipsManager on the object named TipPanel to
 * create a tip from the assigned prefab.
 */
using UnityEngine;
public class CreateTipsDemo : MonoBehaviour
{
    public GameObject n_TipsPrefab;
    void OnEnable()
    {
        InitTipsManager mInitTipsManager = GameObject.Find("TipPanel").GetComponent<InitTipsManager>();
        mInitTipsManager.F_InitTips(n_TipsPrefab,"sss",-70);
        
    }
}
