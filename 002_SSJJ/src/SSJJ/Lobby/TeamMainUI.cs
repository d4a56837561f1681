/*
 * Runs the lobby's team screen and swaps sub-panels inside its first child. Awake wires the exit
 * button, loads the team asset bundle and subscribes to EventManager. Start then asks the team
 * proxy whether the user has a team, and the "team_isUserExistTeam" reply opens "TeamUI" or
 * "NoTeamUI". A panel is built from the bundle the first time it is requested, gets a component
 * whose type is looked up by the panel's name, and is cached for reuse, with only the current
 * panel active. OnDestroy unsubscribes and unloads the bundle.
 */
using common.net;
using Loader;
using SSJJ.Manager;
using SSJJ.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Lobby
{
	public class TeamMainUI : MonoBehaviour
	{
		public LobbyScene Scene;

		private UnityEngine.UI.Button exitButton;

		private AssetBundle assetBundle;

		private Transform maintTransform;

		private TeamProxy teamProxy;

		private GameObject currentUIGameObject;

		private string bundleName = "Scenes/scene_lobby_team";

		/// <summary>
		/// Created panels, keyed by asset name; a name is added only after OpenUIasync has built
		/// that panel.
		/// </summary>
		private Dictionary<string, GameObject> uiGameObjectDic = new Dictionary<string, GameObject>();

		private string getString(int id)
		{
			return Loader.LanguageManager.GetString(id);
		}

		private string richText_color(string text, string color)
		{
			// The color is hex digits without "#", so ("5", "FF0000") gives
			// "<color=#FF0000>5</color>".
			text = "<color=#" + color + ">" + text + "</color>";
			return text;
		}

		private Color html2Color(string html)
		{
			Color result;
			// The success flag is ignored, so whatever TryParseHtmlString wrote into result is
			// returned.
			ColorUtility.TryParseHtmlString(html, out result);
			return result;
		}

		private void onExitButtonClick()
		{
			// Members and ranking are treated as sub-pages of the team panel, so exit steps back
			// to "TeamUI" through the switch event; from any other panel it leaves for the idle
			// lobby.
			if (teamProxy.CurrentUI == "TeamMembersUI" || teamProxy.CurrentUI == "TeamRankingUI")
			{
				teamProxy.CurrentUI = "TeamUI";
				EventManager.Instance.RaiseEvent("team_switchUI", null, null, true);
			}
			else
			{
				Scene.playBtnSound(Sound.BtnSounds.Back);
				Scene.AutoPopLvUp = true;
				Scene.GotoUISync(LobbyState.Idle, 0f, false);
			}
		}

		private void Awake()
		{
			teamProxy = LobbyManager.Instance.teamProxy;
			exitButton = ObjectUtility.FindComponent<UnityEngine.UI.Button>("exitBtn");
			// Clearing listeners first drops any handler already on exitBtn, so a click reaches
			// only onExitButtonClick.
			exitButton.onClick.RemoveAllListeners();
			exitButton.onClick.AddListener(onExitButtonClick);
			// Loaded panels are parented under this first child.
			maintTransform = base.transform.GetChild(0);
			assetBundle = AssetManager.GetBundle(bundleName);
			EventManager.Instance.Event += eventHandler;
			LobbyManager.Instance.Scene.setTopTitle(getString(573), "");
		}

		private void Start()
		{
			LobbyManager.Instance.teamProxy.getUserExistTeamInfo();
		}

		private void eventHandler(string name, object args)
		{
			if (name == "team_switchUI")
			{
				OpenUI(teamProxy.CurrentUI, args);
			}
			else if (name == "team_isUserExistTeam")
			{
				bool flag = (bool)args;
				if (flag)
				{
					OpenUI("TeamUI", args);
				}
				else
				{
					OpenUI("NoTeamUI", args);
				}
			}
			else if (name == "team_changeTeamleader")
			{
				CommonManager.Instance.closeLoading();
				APC aPC = args as APC;
				// The first RPC parameter is an error code, which the proxy turns into the
				// notification text.
				int errcode = (int)aPC.parameters[0];
				CommonManager.Instance.openNotify(teamProxy.GetChangeTeamleaderRetStrByCode(errcode));
			}
		}

		private void OpenUI(string uiName, object args)
		{
			// A panel not seen before is built in a coroutine; a cached one is shown at once.
			if (!uiGameObjectDic.ContainsKey(uiName))
			{
				StartCoroutine(OpenUIasync(uiName, args));
				return;
			}
			GameObject gameObject = uiGameObjectDic[uiName];
			if (currentUIGameObject != null)
			{
				currentUIGameObject.SetActive(false);
			}
			gameObject.SetActive(true);
			gameObject.transform.SetAsLastSibling();
			currentUIGameObject = gameObject;
			// The three branches raise the same "team_getInfo2UI" event; other panels, such as
			// "TeamMembersUI", get no event.
			if (uiName == "NoTeamUI")
			{
				EventManager.Instance.RaiseEvent("team_getInfo2UI", args, null, true);
			}
			else if (uiName == "TeamUI")
			{
				EventManager.Instance.RaiseEvent("team_getInfo2UI", args, null, true);
			}
			else if (uiName == "TeamRankingUI")
			{
				EventManager.Instance.RaiseEvent("team_getInfo2UI", args, null, true);
			}
		}

		private IEnumerator OpenUIasync(string uiName, object args)
		{
			CommonManager.Instance.openLoading(1f);
			// Yielding one frame lets the loading overlay show before the synchronous load and
			// instantiate.
			yield return null;
			GameObject nextUIGameObject = LoadUI(uiName);
			// The type is found by name, so "TeamUI" gets SSJJ.Lobby.TeamUI.
			Type assemblyType = AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Lobby." + uiName);
			nextUIGameObject.AddComponent(assemblyType);
			if (currentUIGameObject != null)
			{
				currentUIGameObject.SetActive(false);
			}
			nextUIGameObject.SetActive(true);
			nextUIGameObject.transform.SetAsLastSibling();
			currentUIGameObject = nextUIGameObject;
			uiGameObjectDic.Add(uiName, nextUIGameObject);
			if (uiName == "NoTeamUI")
			{
				EventManager.Instance.RaiseEvent("team_getInfo2UI", args, null, true);
			}
			else if (uiName == "TeamUI")
			{
				EventManager.Instance.RaiseEvent("team_getInfo2UI", args, null, true);
			}
			else if (uiName == "TeamRankingUI")
			{
				EventManager.Instance.RaiseEvent("team_getInfo2UI", args, null, true);
			}
			CommonManager.Instance.closeLoading();
		}

		private GameObject LoadUI(string name)
		{
			try
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(assetBundle.LoadAsset<GameObject>(name));
				gameObject.name = name;
				gameObject.transform.parent = maintTransform;
				// Position, scale and size offset are reset after reparenting so the panel takes
				// the parent's layout.
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.SetAsLastSibling();
				gameObject.SetActive(true);
				RectTransform component = gameObject.transform.GetComponent<RectTransform>();
				if (component != null)
				{
					component.sizeDelta = Vector2.zero;
				}
				return gameObject;
			}
			catch (Exception)
			{
				// Any failure while loading or instantiating returns null.
				return null;
			}
		}

		private void OnDestroy()
		{
			LobbyManager.Instance.Scene.AutoPopLvUp = true;
			EventManager.Instance.Event -= eventHandler;
			CommonManager.Instance.closeLoading();
			// Passing true also destroys objects that were loaded from the bundle.
			AssetManager.UnloadBundle(bundleName, true);
		}
	}
}
