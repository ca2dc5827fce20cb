using UnityEngine;

public class JoystickCtrl : MonoBehaviour {

    public GameObject testTest;
    private int UsingEnd = 0;
    private float ShakeAmplitude = 1.8f; //用于判断的加速度
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        if (JoystickSuccess()) { }
    }

    //开启JoystickSuccess
    private bool JoystickSuccess() { 
        if (Mathf.Abs(Input.acceleration.z) > ShakeAmplitude || Mathf.Abs(Input.acceleration.x) > ShakeAmplitude || Mathf.Abs(Input.acceleration.y) > ShakeAmplitude) { 
            return true;
        }
		return false;
    }
}
