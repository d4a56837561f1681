/*
 * Runs a shared lobby overlay made of a dimming mask, a loading indicator, queued notify dialogs
 * with countdowns, fading pop-up words, a scrolling banner, queued pop-up windows, a two-button
 * dialog and a password prompt. Awake finds each child panel by name, hides it and registers this
 * instance with CommonManager, so it has to run before any other method here. Each queue shows its
 * head item and removes it, and on close it shows the next item or hides its panel. All panels
 * share the single mask, and the state field tells the mask's click handler whether a notify or a
 * pop window is on top.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Loader;
using SSJJ.ImageEffects;
using SSJJ.Lobby;
using SSJJ.Manager;
using SSJJ.UI;
using SSJJ.Event;
using System.Collections;
using SSJJ.Battle;
using UnityEngine.Events;
using LitJson;
using SSJJ.Data;

namespace SSJJ.Common
{ 	

public class CommonUI : MonoBehaviour
{
	//主场景Script
	public LobbyScene scene;
	//截屏main的blur
	public Blur mainBlur;
	
	/// <summary>
	/// Filled by the callback overload of openNotify and fired once, then cleared, when the last
	/// queued notify closes, so callbacks from several queued notifies all run together at that
	/// point.
	/// </summary>
	UnityEvent closeNotifyEvent = new UnityEvent();
	/// <summary>
	/// ShowPopWindow reads this and then resets it to true, so setting it false skips the blur for
	/// the next window shown only.
	/// </summary>
	public bool needBlur = true;
	/// <summary>
	/// Holds only the listener given by the latest popWindowCloseAction call, and it fires only
	/// when the mask is clicked while a pop window is on top.
	/// </summary>
	UnityEvent closePopWindowEvent = new UnityEvent();
	
	/// <summary>
	/// 0 means idle, 2 a notify is showing, 3 a pop window is showing, and 4 the mask was opened by
	/// OpenMask; CloseCommon acts only on 2 and 3.
	/// </summary>
	int state = 0;
	
    public bool HasDestoryed = false;
	
	//主camera
	Camera MainCamera;
	//横向滚动文本
	GameObject rollingWords;
	Text rollText;
	RectTransform rollTextRectT;
	List<string> rollStrings;
	List<float> rollTimes;
	bool isShowScroll;
	float rollingWordsLength;
	
	//CommonUI的面板
	GameObject loading;
	Image loadingBG;
	Color grey;
	Color greyClear;
	
	GameObject Notify;
    Text notifyText;
    Text countdown;
    Text pay_titleText;
	int countdownTime;
	Button closeOK;
	/// <summary>
	/// notifyStrings and notifyTimes are parallel queues: the same index is the same notify, and
	/// they are always added to and removed from together.
	/// </summary>
	List<string> notifyStrings;
	List<int> notifyTimes;
	bool isShowNotify;
	
	//提示文字mask
	GameObject mask;
	Color black = new Color (0, 0, 0, 0.75f);
	private string getStr(int id)
	{
		return LanguageManager.GetString(id);
	}
	
	float moveDistence = 0;
	bool startMove = false;
	float moveTime =0;
	float moveTimeFromStart = 0;
	float speed = 0;

	//提示感叹号
	GameObject popWords;
	/// <summary>
	/// Queue of colour-wrapped text paired with the seconds it stays on screen.
	/// </summary>
	List<KeyValuePair<string ,float> >popStrings;
	bool isShowPopWords;
	CanvasGroup popWordsCanvasGroup;


	//提示弹窗
	GameObject twoButtonPanel;


	UnityEngine.Events.UnityAction leftaction;
	UnityEngine.Events.UnityAction rightaction;

	//提示窗口（例如：创建角色和改名）
	Transform popRoot;
	/// <summary>
	/// popWindows and popParents are parallel; each window goes back under its matching parent when
	/// closed.
	/// </summary>
	List<Transform> popWindows;
	List<Transform> popParents;
	bool isShowPopWindows;

	/// <summary>
	/// Set by setPopWordY and used up by the next popWord, so a custom height applies to one call
	/// only before the default -50 comes back.
	/// </summary>
	bool hasSetY = false;
	
	/// <summary>
	/// -1 means no loading is showing; otherwise it holds the timeout passed to the last
	/// openLoading.
	/// </summary>
	float LastloadingTimeON = -1;


	//提示输入密码
	GameObject passwordPanel;			//密码输入界面面板
	Button passwordOkBtn;				//密码框确认按钮
	Button passwordCancelBtn;			//密码框取消按钮
	InputField passwordTxtLabel;		//密码输入框


	/// <summary>
	/// Each Find uses an exact child name, and a missing child throws at the .gameObject or
	/// GetComponent that follows it.
	/// </summary>
	public void Awake()
	{


		//获得mask节点对象
		mask = transform.Find("Mask").gameObject;
		//隐藏mask节点
		mask.SetActive(false);
		Button btn = mask.GetComponent<Button>();
		// Clicks on the dimming mask are routed to CloseCommon, which closes whatever the state
		// field says is on top.
		btn.onClick.AddListener(CloseCommon);
		//获得滚动文字对象
		rollingWords = transform.Find("rollingWords").gameObject;
		rollingWordsLength = rollingWords.GetComponent<RectTransform>().sizeDelta.x;
		rollText = rollingWords.transform.GetChild(0).GetComponent<Text>();
		rollTextRectT = rollText.rectTransform;
		rollStrings = new List<string>();
		rollTimes = new List<float>();
		//隐藏滚动文字节点
		rollingWords.SetActive(false);
		isShowScroll = false;
		//获得loading对象
		loading = transform.Find("loading").gameObject;
		//隐藏loading对象
		loading.SetActive(false);


		Notify = transform.Find("notifyPanel").gameObject;

		closeOK = Notify.transform.Find ("closeNotify").GetComponent<Button>();
		notifyText = Notify.transform.Find("notifyText").GetComponent<Text>();
		countdown = Notify.transform.Find("countdown").GetComponent<Text>();

		closeOK.onClick.AddListener(closeNotify);
		//隐藏Notify对象
		Notify.SetActive(false);

		//生成存储Notify提示信息的List
		notifyStrings = new List<string>();
		notifyTimes = new List<int>();
		isShowNotify = false;
		//生成存储PopWords提示信息的List
		popStrings = new List<KeyValuePair<string ,float> >();
		//获得popWords节点
		popWords = transform.Find("popWords").gameObject;
		isShowPopWords = false;
		//隐藏popWords对象
		popWords.gameObject.SetActive(false);

		CommonManager.Instance._commonUI = this;



		popRoot = transform.Find("popRoot");
		popWindows = new List<Transform>();
		popParents = new List<Transform>();
		isShowPopWindows = false;

		twoButtonPanel = transform.Find ("notifyPanelTwoButton").gameObject;

		//禁用PopWords中的Animator
		popWords.GetComponent<Animator>().enabled = false;
		popWordsCanvasGroup = popWords.GetComponent<CanvasGroup>();

		notifyText.resizeTextForBestFit = false;


		//密码面板
		passwordPanel = transform.FindChild ("PasswordPanel").gameObject;
		passwordOkBtn = passwordPanel.transform.FindChild ("inputOK").gameObject.GetComponent<Button>();
		passwordCancelBtn = passwordPanel.transform.FindChild ("inputCancel").gameObject.GetComponent<Button>();
		passwordTxtLabel = passwordPanel.transform.FindChild ("passwordInputField").gameObject.GetComponent<InputField>();


		//loading面板背景
		loadingBG = loading.GetComponent<Image>();
		
		grey = new Color (0, 0, 0, 0.8f);
		greyClear = new Color (0, 0, 0, 0);
		//执行“UI加载完成”的相关方法（监听“退出”事件等）
		EventBehavior.GenEvent(this);
	}

	//执行按左右按钮时的函数
	public void open2ButtonPanel(string info,string button1, string button2, UnityEngine.Events.UnityAction action1, UnityEngine.Events.UnityAction action2)
	{
		// Listeners are removed before new ones are added, so actions from earlier calls never
		// fire. The buttons only run the given actions; closing is left to close2ButtonPanel, and
		// state is not changed.
		mask.SetActive (true);
		mask.GetComponent<Image> ().color = black;
		twoButtonPanel.SetActive(true);

		Transform left = twoButtonPanel.transform.Find ("left");
		left.GetChild(0).GetComponent<Text>().text = button1;
		Button btn1 = left.GetComponent<Button> ();
		btn1.onClick.RemoveAllListeners ();
		btn1.onClick.AddListener (action1);


		Transform right = twoButtonPanel.transform.Find ("right");
		right.GetChild(0).GetComponent<Text>().text = button2;
		Button btn2 = right.GetComponent<Button> ();
		btn2.onClick.RemoveAllListeners ();
		btn2.onClick.AddListener (action2);

		twoButtonPanel.transform.Find ("notifyText").GetComponent<Text> ().text = info;

	}

	//执行close时的函数
	public void close2ButtonPanel()
	{
		mask.GetComponent<Image> ().color = Color.clear;
		mask.SetActive(false);
		twoButtonPanel.SetActive (false);

	}
	
	public void ShowError(string error)
	{
		CommonManager.Instance.setPopWordYW(-100f, 600f);
		CommonManager.Instance.popWord(error, "red", 2);
	}

	
	public void OnDestroy()
	{
		//摧毁所有的EventListener
		EventBehavior.ClearEvent(this);

		HasDestoryed = true;

		
	}
	//截屏
	public void setUICamera(Camera c)
	{
		//获得blur对象
		mainBlur = c.GetComponent<Blur> ();
		// When the camera has no Blur, one is added by a type looked up through AssemblyManager,
		// and it takes its shader from a material in the common scene bundle.
		if (mainBlur == null) 
		{
			AssetBundle background = AssetManager.GetBundle("Scenes/scene_common_asset");
			Material _blurMaterial = BattleUtility.LoadAsset("Scenes/scene_common_asset","BlurEffectConeTaps") as Material;

			Type assemblyType=AssemblyManager.GetAssemblyType("SSJJ","SSJJ.ImageEffects.Blur");
			mainBlur = c.gameObject.AddComponent (assemblyType) as Blur;
			mainBlur.blurShader = _blurMaterial.shader;
		}
		this.MainCamera = c;
	}


	/// <summary>
	/// For example ("Saved", 2, "red") queues "&lt;color=red&gt;Saved&lt;/color&gt;" for 2 seconds.
	/// </summary>
	public void popWord(string s,float time,string c)
	{
		if(!hasSetY) setPopWordY(-50);
		hasSetY = false;
		s = "<color="+c+">"+ s +"</color>";
		// Only the first still-waiting entry is compared, because showPopWords has already removed
		// the text now on screen from the queue.
		if(popStrings.Count>0 && s==popStrings[0].Key) return;
		popStrings.Add (new KeyValuePair<string, float>(s, time));
		if(!isShowPopWords)
		{
			isShowPopWords = true;
			popWords.gameObject.SetActive(true);
			popWordsCanvasGroup.alpha = 1;
			
			showPopWords();
		}
	}

	public void setPopWordY(float y)
	{
		hasSetY = true;
		popWords.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,y,0);
	}
	
	/// <summary>
	/// Shows the head item, schedules itself to run again after that item's seconds, then removes
	/// the item. When it finds the queue empty it starts the fade-out, which ends the chain.
	/// </summary>
	void showPopWords()
	{
		if(popStrings.Count==0)
		{
			StartCoroutine(closePopWordsI());
		}
		else
		{
			popWords.transform.GetChild(0).GetComponent<Text>().text = popStrings[0].Key;
			float t = popStrings[0].Value;
			Invoke("showPopWords", t);
			popStrings.RemoveAt(0);
		}
	}
	/// <summary>
	/// Over 10 frames the words move up 4 units per frame (40 in all) while alpha steps 1.0, 0.9 …
	/// 0.1. isShowPopWords stays true during the fade, so words queued meanwhile are picked up here
	/// instead of starting a second chain.
	/// </summary>
	private IEnumerator closePopWordsI()
	{
		if(popWordsCanvasGroup==null) popWordsCanvasGroup = popWords.GetComponent<CanvasGroup>();
		for(int i=0;i<10;i++)
		{
			popWords.transform.localPosition += new Vector3(0,4,0);
			popWordsCanvasGroup.alpha = 1f*(10-i)/10f;
			yield return null;
		}
		
		if(popStrings.Count>0)
		{
			popWordsCanvasGroup.alpha = 1;
			showPopWords();
		}
		else
		{
			isShowPopWords = false;
			popWords.gameObject.SetActive(false);
		}
	}


	
	//Show横向滚动的文字
	public void popScrollText(string s,float time)
	{
		// The time is stored but the scroll speed is fixed, so how long a string stays on screen
		// depends on its width.
		rollStrings.Add(s);
		rollTimes.Add(time);
	}
	
	public void Update()
	{
		// StartCoroutine runs ShowScroll up to its first yield, which sets isShowScroll right
		// away, so only one banner coroutine starts per string.
		if(!isShowScroll )
		{
			AnnounceManager.Instance.playAnnounce();
			if(rollStrings.Count>0)
				StartCoroutine(ShowScroll());
		}

	}
	/// <summary>
	/// Text starts at x = 1280 and moves left 250 units per second until x falls below minus its
	/// width. For example, a 500-unit string travels 1780 units, about 7.1 seconds.
	/// </summary>
	private IEnumerator ShowScroll()
	{
		if((rollStrings.Count>0)&&(!isShowScroll))
		{
			isShowScroll = true;
			rollingWords.SetActive(true);
			rollText.text = rollStrings[0];
			rollStrings.RemoveAt(0);
			float rollTextLength= rollText.preferredWidth;
			startMove = true;
			if (rollingWords.activeSelf != isShowScroll)
			{
				rollingWords.SetActive(isShowScroll);
			}

			var rectTransform = rollTextRectT;
			
			
			rectTransform.anchoredPosition3D = new Vector3(1280,0,0);

			// The width is set to the text's preferred width so the whole string fits on one line,
			// and the loop exit uses that same width.
			rectTransform.sizeDelta = new Vector2(rollTextLength, 88);

			Vector3 moveDirection  = new Vector3(-250, 0, 0);

			while( rectTransform.anchoredPosition3D.x > - rollTextLength)
			{
				if(!isShowScroll)
					yield break;
				rectTransform.anchoredPosition3D =  rectTransform.anchoredPosition3D + moveDirection * Time.deltaTime;

				yield return null;	
			}

			rollingWords.SetActive(false);
			isShowScroll = false;

		}
	}
	
	public void closePopScrollText()
	{
		// The running ShowScroll sees isShowScroll cleared on its next frame and exits, and the
		// emptied queue keeps Update from starting another.
		rollStrings.Clear();
		closeScroll();
	}
	private void closeScroll()
	{
		isShowScroll = false;
		rollingWords.SetActive(isShowScroll);
	}
	//滚动文字高度
	public void setScrollHeight(float h)
	{
    	rollingWords.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,h,0);
	}

	//打开loading
	public void openLoading(float t)
	{
		// If loading is already open, the lock makes the next closeLoading only clear the lock. It
		// is a flag, not a count, so any number of nested opens needs two closes. A t of zero or
		// less means no automatic close.
		if(LastloadingTimeON != -1)
		{	
			bLoadingLock = true;
		}
		LastloadingTimeON = t;
		loading.SetActive(true);
		
		if(t>0)
			Invoke("closeLoading",t);
		mask.SetActive(true);
		loadingBG.color = greyClear;
	}
	//关闭loading
	private bool bLoadingLock = false;
	/// <summary>
	/// Hides the mask only when no notify, pop window or two-button panel still needs it.
	/// </summary>
	public void closeLoading()
	{
		if(bLoadingLock)
		{
			bLoadingLock = false;
		}
		else
		{
			if (HasDestoryed)
				return;
			
			loading.SetActive(false);
			if(!Notify.activeSelf && !isShowPopWindows && !twoButtonPanel.activeSelf)
				mask.SetActive(false);
			LastloadingTimeON = -1;
		}
	}
	
	
	//Notify
	public void openNotify(string s,int time)
	{
		// The dialog shows at once if none is showing, and otherwise waits its turn. A time of 0
		// shows no countdown.
		setBlackMask();
		
		notifyStrings.Add(s);
		notifyTimes.Add(time);
		
		if(!isShowNotify)
			showNotify();
	}
	
	public void openNotify(string s,int time,UnityEngine.Events.UnityAction ua)
	{
		setBlackMask();
		
		// The callback fires when the whole notify queue is empty, not when this particular notify
		// closes.
		if(ua!=null)
			closeNotifyEvent.AddListener(ua);
		
		notifyStrings.Add(s);
		notifyTimes.Add(time);
		
		if(!isShowNotify)
			showNotify();		
		
	}


	
	/// <summary>
	/// Requires a non-empty queue. With t = 3 it shows "(3S)", then "(2S)", "(1S)" and "(0S)" one
	/// second apart, and the next tick closes it about 4 seconds after it opened.
	/// </summary>
	private void showNotify()
	{
		state = 2;
		isShowNotify = true;
		mask.SetActive (true);
		Notify.SetActive (true);
		notifyText.text = notifyStrings [0];
		int t = notifyTimes [0];
		notifyStrings.RemoveAt (0);
		notifyTimes.RemoveAt (0);
		
		if(t==0)
			countdown.text = "";
		else
		{
			countdownTime = t;
			countdown.text = "(" + t + "S"+")";
			Invoke("ShowCountDown", 1);
		}
	}
	
	void ShowCountDown()
	{
		if(countdownTime==0)
			closeNotify();
		else
		{
			countdownTime = countdownTime-1;
			countdown.text = "(" + countdownTime + "S"+")";
			Invoke("ShowCountDown", 1);
		}
	}
	public void closeNotify()
	{
		// Stops the old countdown so it does not keep running into the next queued notify.
		CancelInvoke("ShowCountDown");
		if(notifyStrings.Count>0)
		{
			showNotify();
		}
		else
		{
			Notify.SetActive (false);
			isShowNotify = false;
			// Closed pop windows are moved back to their own parents, so any child of popRoot
			// means a window still needs the mask.
			if(popRoot.childCount==0)
			{
				mask.SetActive (false);
				setClearMask();
			}
		
			if(mainBlur!=null)
				mainBlur.enabled = false;
			closeNotifyEvent.Invoke();
			closeNotifyEvent.RemoveAllListeners();
			state = 0;
		}
	}
	void setBlackMask()
	{
		mask.GetComponent<Image>().color = new Color( 0, 0, 0,0.8f);
	}
	
	void setClearMask()
	{
		mask.GetComponent<Image>().color = new Color( 0, 0, 0,0f/255);
	}
	
	
	/// <summary>
	/// The window is hidden on entry and only made visible when it reaches the head of the queue.
	/// </summary>
	public void popWindow(Transform Transforms,Transform parent)
	{
		setBlackMask();
		popWindows.Add(Transforms);
		Transforms.gameObject.SetActive(false);
		popParents.Add(parent);
		if(!isShowPopWindows)
			ShowPopWindow();
	}

	//提示窗口关闭时执行的方法（例如：改名界面里的确认按钮）
	public void popWindowCloseAction(UnityEngine.Events.UnityAction ua)
	{
		// Replaces any earlier listener instead of adding to it.
		closePopWindowEvent.RemoveAllListeners();
		if (ua != null)
			closePopWindowEvent.AddListener(ua);
	}
		
	
	private void ShowPopWindow()
	{
		if(popWindows.Count>0)
		{
			state = 3;
			if (mainBlur != null && needBlur)
				mainBlur.enabled = true;
			needBlur = true;
		
			// The window is moved under popRoot, centred and set to scale 1 before it is made
			// visible.
			popWindows[0].SetParent(popRoot);
			popWindows[0].gameObject.SetActive(true);
			popWindows[0].GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
			popWindows[0].localScale = Vector3.one;
			mask.SetActive (true);
			
			isShowPopWindows = true;
			CommonManager.Instance.isShowPopWindow = true;
		}
	}
	
	public void closePopWindow()
	{
		// Closing with nothing queued only resets the flags.
		if(popWindows.Count==0)
		{
			isShowPopWindows = false;
			CommonManager.Instance.isShowPopWindow = false;
		}
		else
		{
			popWindows[0].SetParent(popParents[0]);
			popWindows[0].gameObject.SetActive(false);
			popWindows.RemoveAt(0);
			popParents.RemoveAt(0);
			if(popWindows.Count>0)
			{
				ShowPopWindow();
			}
			else
			{
				if(mainBlur!=null)
					mainBlur.enabled = false;
				setClearMask();
				mask.SetActive (false);
				isShowPopWindows = false;
				CommonManager.Instance.isShowPopWindow = false;
				state = 0;
			}
		}
	}
	
	/// <summary>
	/// Both checks run in turn. closeNotify either keeps state at 2 or sets it to 0, so one click
	/// closes at most one kind of panel, and states 0 and 4 ignore the click.
	/// </summary>
	private void CloseCommon()
	{
		if(state == 2)
		{
			closeNotify();
		}
		if(state == 3)
		{
			closePopWindow();
			// The listener runs after the window has already been returned to its parent, and it
			// applies to one mask close only.
			closePopWindowEvent.Invoke();
			closePopWindowEvent.RemoveAllListeners();
		}
	}

	/// <summary>
    /// 弹出密码框
    /// </summary>
	/// <param name="okBtnAct">确认按钮回调</param>
	/// <param name="cancelBtnAct">取消按钮回调</param>
	public void PopPasswordPanel (Action<string> okBtnAct,Action<string> cancelBtnAct = null ) {
		// Clears the input, then replaces the button handlers. Both callbacks receive the typed
		// text, and neither one closes the panel, so callers use ClosePasswordPanel. The mask and
		// state are not touched.
		this.passwordPanel.SetActive (true);
		this.passwordTxtLabel.text = "";

		SSJJ.Utility.UGUIEventListener.Get (this.passwordOkBtn.gameObject).onClick = delegate (GameObject go) {
            if (okBtnAct != null) {
				okBtnAct (passwordTxtLabel.text);
			}
		};

		SSJJ.Utility.UGUIEventListener.Get (this.passwordCancelBtn.gameObject).onClick = delegate (GameObject go) {
            if (cancelBtnAct != null) {
				cancelBtnAct (passwordTxtLabel.text);
			}
		};
	}

	/// <summary>
	/// 关闭密码框
	/// </summary>
	public void ClosePasswordPanel () {
		this.passwordPanel.SetActive (false);
	}

	/// <summary>
	/// 密码框是否显示
	/// </summary>
	/// <returns>显示：true，否则：false</returns>
	public bool PasswordIsShow () {
		return  this.passwordPanel.activeSelf;
	}


	/// <summary>
	/// 打开Mask
	/// </summary>
	public void OpenMask()
	{
		// State 4 makes CloseCommon ignore mask clicks, so only CloseMask or another panel can
		// change it.
		state = 4;
		mask.SetActive (true);
	}
	/// <summary>
	/// 关闭Mask
	/// </summary>
	public void CloseMask()
    {
        // State is left at its current value until a notify or pop window changes it.
        mask.SetActive(false);
    }
}
}
