// The start of the game, as Unity would do it: it starts the game server's stand-in, points
// the game at it (GAME_SERVER_URL), builds the objects of each scene that the game loads, with
// their tags, components and inspector fields, and runs the player loop. The tests boot the
// game through this class too.
using System;
using System.IO;
using System.Reflection;
using GameServerStandIn;
using UnityEngine;

namespace GameHost
{
	public sealed partial class Game : IDisposable
	{
		/// <summary>
		/// Stopped by Dispose, after the player loop is reset.
		/// </summary>
		public readonly GameServer Server;
		public readonly string Folder;

		/// <summary>Boots the game: the server stand-in, then the first scene ("login").</summary>
		public Game()
		{
			// The server starts first because its BaseUrl must be in GAME_SERVER_URL before any
			// scene script reads it.
			Server = GameServer.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.BaseUrl);
			// Each game gets its own folder, "cardgame-" plus the first 8 of the Guid's 32 hex
			// digits, so games booted one after another don't share files.
			Folder = Path.Combine(Path.GetTempPath(), "cardgame-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			// The player loop and PlayerPrefs are static, so they are cleared here, and the loop
			// again in Dispose, so nothing left by an earlier Game in the same process carries
			// over.
			PlayerLoop.Reset();
			PlayerPrefs.DeleteAll();
			// The player folder lies inside Folder, so Dispose deletes it with the rest.
			Application.RootFolder = Path.Combine(Folder, "player");
			Application.platform = RuntimePlatform.LinuxPlayer;
			// The loader and the prefabs must be in place before StartScene. Building "login"
			// loads "Login/UpdatePanel_prefab" from Resources, which RegisterResources registers.
			Application.SceneLoader = LoadScene;
			RegisterResources();
			Application.StartScene("login");
		}

		/// <summary>
		/// Null until BuildManagers has run.
		/// </summary>
		public DBManager DB { get { return Tagged<DBManager>("DBManager"); } }

		/// <summary>
		/// Null when no object has the tag, or when the tagged object lacks a T.
		/// </summary>
		public static T Tagged<T>(string tag) where T : Component
		{
			GameObject go = GameObject.FindGameObjectWithTag(tag);
			return go != null ? go.GetComponent<T>() : null;
		}

		/// <summary>Seconds that a wait gives the game before it gives up: enough for a busy machine.</summary>
		public const float WaitLimit = 60f;

		/// <summary>Runs frames until the condition holds; false if it did not within the seconds given (wall clock).</summary>
		public bool RunUntil(Func<bool> done, float seconds = WaitLimit)
		{
			return PlayerLoop.RunUntil(done, seconds);
		}

		public void Frames(int count) { PlayerLoop.RunFrames(count); }

		/// <summary>Runs frames at a pace (a frame, then a pause of the milliseconds given) until the condition holds, for what the game
		/// counts in real seconds (its System.Timers, DelayDo); false if it did not within the seconds given.</summary>
		public bool RunPaced(Func<bool> done, double seconds, int pauseMs = 5)
		{
			// The pause runs inside the condition, so each frame is followed by one pause. With 5
			// ms and 2 seconds that is at most about 400 frames.
			return RunUntil(() =>
			{
				if (done()) return true;
				System.Threading.Thread.Sleep(pauseMs);
				return false;
			}, (float)seconds);
		}

		/// <summary>Runs frames until no request to the server has been open for a second of game time: the last reply is handled.</summary>
		public bool Settle()
		{
			int quiet = 0;
			// The captured quiet counts checks in a row with no open request. One check with a
			// request open sets it back to 0, and 30 quiet checks in a row end the wait.
			return RunUntil(() => (quiet = WWW.Pending == 0 ? quiet + 1 : 0) >= 30);
		}

		/// <summary>A player's tap on a button: the OnClick message that NGUI sends.</summary>
		public static void Click(GameObject button)
		{
			// DontRequireReceiver: a button with no OnClick handler is no error.
			button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>A player's typing into an input field.</summary>
		public static void Type(GameObject input, string text)
		{
			// The object must carry a UIInput, or GetComponent's null throws here.
			input.GetComponent<UIInput>().text = text;
		}

		/// <summary>Builds a scene: the method Build_&lt;scene name&gt; of this class where one is written.</summary>
		void LoadScene(string name)
		{
			// "login" has its own builder, BuildLogin, not a Build_login method.
			if (name == "login") { BuildLogin(); return; }
			// Only non-public instance methods named exactly "Build_" plus the scene name are
			// found. A public or static one is never called.
			MethodInfo build = typeof(Game).GetMethod("Build_" + name, BindingFlags.Instance | BindingFlags.NonPublic);
			if (build != null) build.Invoke(this, null);
			else BuildEmptyScene(name);
		}

		/// <summary>The prefabs that scripts load from Resources: every method Resource_&lt;name&gt; registers its own.</summary>
		void RegisterResources()
		{
			// Reflection gives no fixed order, so no Resource_ method may rely on another having
			// run. Each must be a parameterless, non-public instance method, since Invoke passes
			// no arguments.
			foreach (MethodInfo m in typeof(Game).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
				if (m.Name.StartsWith("Resource_")) m.Invoke(this, null);
		}

		/// <summary>A scene that the host does not build: its UI root only.</summary>
		void BuildEmptyScene(string name)
		{
			// The name is not used: every such scene gets the same bare root.
			UIRoot();
		}

		/// <summary>The NGUI root every scene has ("UI Root (2D)" with its camera and anchor).</summary>
		public static GameObject UIRoot()
		{
			// Kept as "UI Root (2D)/Camera/Anchor": BuildLogin finds the anchor by that path.
			GameObject root = new GameObject("UI Root (2D)");
			root.AddComponent<UIRoot>();
			GameObject camera = Child(root, "Camera");
			camera.AddComponent<Camera>();
			camera.AddComponent<UICamera>();
			GameObject anchor = Child(camera, "Anchor");
			anchor.AddComponent<UIAnchor>();
			return root;
		}

		public static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			// Zero position and unit scale put the child on its parent whatever the parent's
			// transform is.
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			return go;
		}

		public static GameObject Label(GameObject parent, string name, string text = "")
		{
			GameObject go = Child(parent, name);
			go.AddComponent<UILabel>().text = text;
			return go;
		}

		/// <summary>A label widget under the parent.</summary>
		public static UILabel Text(GameObject parent, string name, string text = "")
		{
			return Label(parent, name, text).GetComponent<UILabel>();
		}

		/// <summary>A child that holds one widget or component.</summary>
		public static T Widget<T>(GameObject parent, string name) where T : Component
		{
			return Child(parent, name).AddComponent<T>();
		}

		/// <summary>A button: a collider and the script that handles its OnClick.</summary>
		public static T Button<T>(GameObject parent, string name) where T : Component
		{
			GameObject b = Child(parent, name);
			// NGUI's UICamera sends touches only to objects with a collider.
			b.AddComponent<BoxCollider>();
			return b.AddComponent<T>();
		}

		/// <summary>The root of a prefab being built: inactive, so that its scripts wake only in the copies that the game makes.</summary>
		public static GameObject PrefabRoot(string name)
		{
			GameObject go = new GameObject(name);
			// Inactive before anything is added, so the Awake of the scripts added later does not
			// run in this tree.
			go.SetActive(false);
			return go;
		}

		/// <summary>A prefab being built: an asset from the start, so that nothing in it wakes before it is instantiated.</summary>
		public static GameObject Asset(string name)
		{
			// Marked an asset while still empty, so no script later added to it wakes.
			return Resources.AsPrefab(new GameObject(name));
		}

		/// <summary>Makes the tree built under PrefabRoot a prefab, active as the editor saves it.</summary>
		public static GameObject Prefab(GameObject root)
		{
			// AsPrefab comes before SetActive(true). Activated first, the tree's scripts would
			// wake in the scene.
			Resources.AsPrefab(root);
			root.SetActive(true);
			return root;
		}

		/// <summary>The managers that live through every scene, tagged as the scripts look for them.</summary>
		void BuildManagers()
		{
			GameObject control = new GameObject("ControlManager");
			control.tag = "ControlManager";
			ControlManager cm = control.AddComponent<ControlManager>();

			GameObject db = new GameObject("DBManager");
			db.tag = "DBManager";
			DBManager dbm = db.AddComponent<DBManager>();
			AtlasManager atlas = db.AddComponent<AtlasManager>();

			GameObject net = new GameObject("NetManager");
			net.tag = "NetManager";
			NetManager nm = net.AddComponent<NetManager>();
			GameSoundManager sound = net.AddComponent<GameSoundManager>();
			net.AddComponent<DelegateMgr>();
			ThreadSafeHandle safe = net.AddComponent<ThreadSafeHandle>();
			net.AddComponent<LoginADDB>();
			net.AddComponent<RunAtAllScenes>();

			GameObject ev = new GameObject("EventManager");
			ev.tag = "EventManager";
			EventManager em = ev.AddComponent<EventManager>();
			AlertMgr alert = ev.AddComponent<AlertMgr>();
			InitTipsManager tips = ev.AddComponent<InitTipsManager>();
			ev.AddComponent<RunAtAllScenes>();

			// One tips prefab serves every manager. The four Tips_OftenUse slots all hold it.
			GameObject tipsPrefab = TipsPrefab();
			tips.n_TipsPrefab = tipsPrefab;
			dbm.n_InitTipsManager = tips;
			dbm.n_TipsPrefab = tipsPrefab;
			safe.n_TipsPrefab = tipsPrefab;
			safe.n_NoManaTipsPrefab = tipsPrefab;
			alert.Alert_PopPanel = AlertPanelPrefab();
			alert.Tips_OftenUse = new GameObject[] { tipsPrefab, tipsPrefab, tipsPrefab, tipsPrefab };
			// Public instance fields of GameSoundManager, looked up by name. A misspelled name
			// gives a null FieldInfo and SetValue throws. Each gets 40 clips, "CeleEff0" to
			// "CeleEff39" for CeleEff.
			foreach (string field in new[] { "BackGroundMusic", "BtnPressEff", "CeleEff", "SlideEff", "FightEff", "DeadEff", "AllSpell", "comAction", "BossEff", "AnimEff", "EnviEff", "EnviAdderEff", "DaZhaoEff", "MonstAtkEff" })
				typeof(GameSoundManager).GetField(field).SetValue(sound, Clips(field, 40));

			// ControlManager's references to the managers on the other tagged objects.
			cm.m_DBMgr = dbm;
			cm.m_NetMgr = nm;
			cm.m_AtlasMgr = atlas;
			cm.m_AlertMgr = alert;
			cm.m_EventMgr = em;
			cm.m_SoundMgr = sound;
		}

		/// <summary>Sounds are not shipped: each is a blank clip with a name.</summary>
		static AudioClip[] Clips(string name, int count)
		{
			AudioClip[] clips = new AudioClip[count];
			for (int i = 0; i < count; i++) clips[i] = new AudioClip { name = name + i };
			return clips;
		}

		/// <summary>The tip that slides in with a text (LoginUI_TipsManager).</summary>
		static GameObject TipsPrefab()
		{
			GameObject tip = new GameObject("TipsPrefab");
			LoginUI_TipsManager m = tip.AddComponent<LoginUI_TipsManager>();
			m.n_LabelTips = Text(tip, "Label");
			m.n_SlicedSpriteTipsBG = Child(tip, "BG").AddComponent<UISlicedSprite>();
			m.npc = Child(tip, "Npc").AddComponent<UISprite>();
			return Resources.AsPrefab(tip);
		}

		/// <summary>The alert layer that AlertMgr puts its windows on.</summary>
		static GameObject AlertPanelPrefab()
		{
			GameObject panel = new GameObject("AlertPanel");
			panel.AddComponent<UIPanel>();
			Child(panel, "Back").AddComponent<UIFilledSprite>();
			return Resources.AsPrefab(panel);
		}

		public void Dispose()
		{
			// The loop is reset before the server goes away, so no later frame sends to a stopped
			// server.
			PlayerLoop.Reset();
			Server.Dispose();
			// Any failure to delete, such as a folder never created, is ignored so Dispose itself
			// never throws.
			try { Directory.Delete(Folder, true); } catch (Exception) { }
		}
	}
}
