/*
 * Blocks NGUI input while a view switches by pointing the UI camera's event mask at a single lock
 * layer, and restores it once the target view is active or maxWait seconds pass.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ScreenLocker : DataStorageMonoBehaviour {
	
	public Camera camera;

	private static ScreenLocker instance = null;

	private GameObject targetView = null;
	public float maxWait = 3f;

	int lockLayer = 9;
	int originalLayer = -1;
	
	public static ScreenLocker getInstance () {
		
		return instance;
	}
	
	
	void Awake () {
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		lockLayer = LayerMask.NameToLayer("Lock");
		originalLayer = LayerMask.NameToLayer("Default");
	}
	
	// Update is called once per frame
	void Update () {
		// The camera is looked up again every frame for layer 0, so locking uses whichever camera
		// is current.
		camera = NGUITools.FindCameraForLayer (0);
	}


	public void LockUIScreenWhenViewSwitch(GameObject targetView){
		this.targetView = targetView;
		if (camera != null) {
			UICamera uiCamera = camera.GetComponent<UICamera>();
			// Only colliders on the Lock layer receive events; if that layer is 9 the mask is 1 <<
			// 9 = 512.
			uiCamera.eventReceiverMask.value = 1 << lockLayer;
			MonoBehaviour.print("lockLayer = " + lockLayer);
			InvokeRepeating("CheckTargetActiveSelf", 0.05f, 0.05f);
			DelayAction.create(maxWait, gameObject, RecoveryUIScreen, true);
		}
	}

	private void CheckTargetActiveSelf(){
		if(targetView.activeSelf){
			RecoveryUIScreen(null);
			CancelInvoke();
		}
	}

	private void RecoveryUIScreen(DelayAction d){
		UICamera uiCamera = camera.GetComponent<UICamera>();
		uiCamera.eventReceiverMask.value = 1 << originalLayer;
		MonoBehaviour.print("originalLayer = " + originalLayer);
	}
}
