/*
 * Holds the top bar's ATK, DEF and monster count labels for other managers to fill.
 */
using UnityEngine;

public class TopBarManager : MonoBehaviour {

	
	public UILabel n_LableATK;
	public UILabel n_LableDEF;
	public UILabel n_LableMonsterCount;
	
}
