/*
 * Holds the portrait sprite and name label that CaptainSkillButton fills on the release effect.
 */
using UnityEngine;

public class CaptainSkillManager : MonoBehaviour 
{
	public UISprite role;
	public UILabel nameLabel;
}
