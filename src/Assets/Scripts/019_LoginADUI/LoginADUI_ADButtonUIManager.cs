/*
 * Holds the ad button's background sprite, assigned in the inspector.
 */
using UnityEngine;

public class LoginADUI_ADButtonUIManager : MonoBehaviour {

    public UISprite n_ADButtonBG;//按钮背景基础图
}
