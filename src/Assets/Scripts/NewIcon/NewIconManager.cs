/*
 * Holds references to a new-icon button, its tips label and its background sprite.
 */
using UnityEngine;

public class NewIconManager : MonoBehaviour {

	
	public GameObject n_NewIconButton;
	public GameObject n_NewIconTipsLable;
	public UISprite n_Background;
}
