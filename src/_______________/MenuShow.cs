/*
 * Slides a menu's clip window and its button collider vertically by an offset from positions
 * recorded at Start, and moves the menu object itself. Two flags record whether the menu is shown
 * or hidden, and marking it shown also enables the collider.
 */
using UnityEngine;

public class MenuShow : MonoBehaviour {

    public GameObject n_CellMenu;
    public UIPanel n_MenuPanel;
    public BoxCollider n_ButtonCollider;
    public float n_MenuMoveDistanceCount;
	
    //表示菜单
    private bool n_beMenuShow;

    //隐藏菜单
    private bool n_beMenuHide;

    private float n_RecordPositionY;
    private float n_ColliderY;

	// Use this for initialization
	void Start () 
    {
        // Start must run before any move, because every move offset is added to these baselines.
        n_RecordPositionY = n_MenuPanel.clipRange.y;
        n_ColliderY = n_ButtonCollider.center.y;

        n_ButtonCollider.enabled = false;
	}

    public void F_MoveMenuFunction(float nMoveDistance)
    {
        // The offset is absolute rather than cumulative, so passing 0 restores the start position;
        // x resets to 0 and the size stays 640 by 200.
        n_MenuPanel.clipRange = new Vector4(0f, n_RecordPositionY + nMoveDistance, 640f, 200f);
        n_ButtonCollider.center = new Vector3(5f, n_ColliderY + nMoveDistance, -5f);
    }

    public void F_ShowMenuFunction(float nMoveDistance)
    {
        // This adds to the current position, so calls accumulate: two calls with 10 raise y by 20.
        n_CellMenu.transform.localPosition = new Vector3(n_CellMenu.transform.localPosition.x, n_CellMenu.transform.localPosition.y + nMoveDistance
            , n_CellMenu.transform.localPosition.z); 
    }

    public void F_SetMenuShowStatus(bool nStatus)
    {
        // The button collider responds only while the menu is marked shown.
        n_ButtonCollider.enabled = nStatus;
        n_beMenuShow = nStatus;
    }

    public void F_SetMenuHideStatus(bool nStatus)
    {
        n_beMenuHide = nStatus;
    }
    
    public bool F_GetMenuShowStatus()
    {
        return n_beMenuShow;
    }

    public bool F_GetMenuHideStatus()
    {
        return n_beMenuHide;
    }
}
