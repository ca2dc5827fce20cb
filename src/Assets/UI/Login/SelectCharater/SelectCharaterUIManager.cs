/*
 * Holds the chosen character and its ID string, and refreshes the description, name label and
 * attack sprite each time F_SelectCharater is called. Start selects TypeFour as the default. The
 * swipe and button handlers call F_SelectCharater for whichever card reaches slot 4.
 * F_GetCharaterID returns the ID of the last selection.
 */
using UnityEngine;

public class SelectCharaterUIManager : MonoBehaviour
{
	public enum SelectCharaterType
	{
		TypeOne = 1,
		TypeTwo = 2,
		TypeThree = 3,
		TypeFour = 4
	}

	private SelectCharaterType n_SelCharater;
	/// <summary>
	/// Stays "0" until a selection is made; Start replaces it with TypeFour's ID.
	/// </summary>
	string CharaterID = "0";
	public GameObject DescriptionLable;
	public GameObject CharaterNameLable;
	public GameObject n_SelectCharaterAnimaPanel;
	public GameObject n_SelectCharaterButtonPanel;
	public GameObject n_AttackDesObj;

	void Start ()
	{
		F_SelectCharater (SelectCharaterType.TypeFour);
	}

	/// <summary>
	/// Each case sets the ID, a description from DBManager by string id 3 to 6, a fixed name and a
	/// sprite. A value outside the four types changes only n_SelCharater.
	/// </summary>
	public void F_SelectCharater (SelectCharaterType n_SelectCharaterType)
	{
		n_SelCharater = n_SelectCharaterType;
		switch (n_SelCharater) {
		case SelectCharaterType.TypeOne:
			CharaterID = "60217";
			DescriptionLable.GetComponent<UILabel> ().text = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ().F_GetStrById (3);
			CharaterNameLable.GetComponent<UILabel> ().text = "哪吒三太子";
			n_AttackDesObj.GetComponent<UISprite> ().spriteName = "UI_DengLu_XT_GSPH_BG";
			break;
		case SelectCharaterType.TypeTwo:
			CharaterID = "60061";
			DescriptionLable.GetComponent<UILabel> ().text = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ().F_GetStrById (4);
			CharaterNameLable.GetComponent<UILabel> ().text = "杨戬";
			n_AttackDesObj.GetComponent<UISprite> ().spriteName = "UI_DengLu_XT_GSPH_BG";
			break;
		case SelectCharaterType.TypeThree:
			CharaterID = "60006";
			DescriptionLable.GetComponent<UILabel> ().text = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ().F_GetStrById (5);
			CharaterNameLable.GetComponent<UILabel> ().text = "观音菩萨";
			n_AttackDesObj.GetComponent<UISprite> ().spriteName = "UI_DengLu_XT_GQSL_BG";
			break;
		case SelectCharaterType.TypeFour:
			CharaterID = "60127";
			DescriptionLable.GetComponent<UILabel> ().text = GameObject.FindGameObjectWithTag ("DBManager").GetComponent<DBManager> ().F_GetStrById (6);
			CharaterNameLable.GetComponent<UILabel> ().text = "孙悟空";
			n_AttackDesObj.GetComponent<UISprite> ().spriteName = "UI_DengLu_XT_GSPH_BG";
			break;
		}
	}

	public string F_GetCharaterID ()
	{
		return CharaterID;
	}

	/// <summary>
	/// On iPhone, drops the last five characters of dataPath, cuts everything from the last '/'
	/// onward and appends "/Documents". For example, "/a/b/App.app/Data" becomes "/a/b/App.app",
	/// then "/a/b", then "/a/b/Documents". On other platforms it returns dataPath unchanged.
	/// </summary>
	string AppPath {
		get {
			string _AppPath = null;
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				_AppPath = Application.dataPath.Substring (0, Application.dataPath.Length - 5);
				_AppPath = _AppPath.Substring (0, _AppPath.LastIndexOf ('/')) + "/Documents";
			} else {
				_AppPath = Application.dataPath;
			}
			return _AppPath;
		}			
	}

}
