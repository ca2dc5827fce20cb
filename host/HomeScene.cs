// The start of the game: the home scene "XianFu_XT", the hub of the game's screens. The
// bottom bar (UnderBarNew_BtnMgr) shows one of its six common panels, or instantiates one of
// the other panels from Resources ("allPanel/..."). Each panel is built by a method
// HomePanel_<showBtn_type name>(parent) where one is written; the others are bare panels.
// The scene's other objects are added by each method HomePart_<name>(anchor).
// Around them: the info bar and feature menu (HomeTop) and the bar's extras (HomeBar).
using System.Reflection;
using UnityEngine;
using BtnType = UnderBarNew_BtnMgr.showBtn_type;

namespace GameHost
{
	public sealed partial class Game
	{
		/// <summary>The home scene's bottom bar, as the scripts find it.</summary>
		public UnderBarNew_BtnMgr UnderBar;

		void Build_XianFu_XT()
		{
			GameObject root = UIRoot();
			GameObject anchor = root.transform.Find("Camera/Anchor").gameObject;
			GameObject panels = Child(anchor, "Panels");
			GameObject bar = Child(anchor, "UnderBar");
			UnderBar = bar.AddComponent<UnderBarNew_BtnMgr>();
			UnderBar.bg = new GameObject[5];
			UnderBar.GreedLight = new GameObject[5];
			string[] clicks = { "F_Click_XianFuBtn", "F_Click_Qianghuan", "F_Click_Taofa", "F_Click_Zhengrong", "F_Click_ShangCheng" };
			for (int i = 0; i < 5; i++)
			{
				GameObject button = MessageButton(bar, clicks[i], bar, clicks[i]);
				UnderBar.bg[i] = Child(button, "bg");
				UnderBar.bg[i].AddComponent<UISprite>();
				UnderBar.GreedLight[i] = Child(button, "light");
				UnderBar.GreedLight[i].AddComponent<UISprite>();
			}
			HomeTop(anchor);
			UnderBar.m_CommonPanel = new MonoBehaviour[6];
			for (int i = 0; i < 6; i++)
			{
				string name = ((BtnType)i).ToString();
				MethodInfo build = typeof(Game).GetMethod("HomePanel_" + name, BindingFlags.Instance | BindingFlags.NonPublic);
				UnderBar.m_CommonPanel[i] = build != null
					? (MonoBehaviour)build.Invoke(this, new object[] { panels })
					: Panel(panels, name + "Panel").GetComponent<UIPanel>();
				UnderBar.m_CommonPanel[i].gameObject.SetActive(false);
			}
			foreach (MethodInfo part in typeof(Game).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
				if (part.Name.StartsWith("HomePart_")) part.Invoke(this, new object[] { anchor });
			HomeBar(bar);
		}
	}
}
