/*
 * Builds the shop's recommendation page inside the lobby. Awake indexes every transform under this
 * object by name, finds the recommendation list's hidden row template and its two arrows, loads
 * the two avatar group icons, and subscribes to the lobby event bus. A "shop_recommend" event with
 * tab index 1 makes showHomeList clone the template once for each recommended ShopInfo held by the
 * shop proxy. Each clone gets a frame, name icon, flag and price, and its clicks open either the
 * hero-weapon page or the item detail page through the proxy. DrawBanner clones advert pages and a
 * matching row of dots, and a ScrollPage callback keeps the dots in step with the visible page.
 */
using UnityEngine;
using System.Collections;
using SSJJ.Manager;
using UnityEngine.UI;
using SSJJ.Model;
using System.Collections.Generic;
using Loader;
using SSJJ.UI;
using System.Text;
namespace SSJJ.Lobby
{
	public class ShopRecommendUI: MonoBehaviour
	{
		/// <summary>
		/// Set from the "shop_recommend" event argument; refreshall builds the home list only when
		/// this is 1.
		/// </summary>
		public int TabIndex = 0;
		private ShopProxy shopProxy;
		/// <summary>
		/// Maps a banner page index, starting at 0 in creation order, to that page's highlight
		/// object; OnScrollPageChanged looks pages up by this key.
		/// </summary>
		private Dictionary<int,GameObject> adPointsDic = new Dictionary<int, GameObject>();
		private GameObject pointItem;
		private ScrollRect shopitemList;

		private Transform panelgrid;
		private ScrollRect goodsScrollRect;
		/// <summary>
		/// Filled by getAllGameObject. The first transform found with a given name wins, so a later
		/// transform with the same name cannot be reached through getObject.
		/// </summary>
		private  Dictionary<string, Transform> Objects;
		string getStr(int id)
		{
			return Loader.LanguageManager.GetString(id);
		}
		/// <summary>
		/// Indexed by avatar groupID minus one: group 1 uses the red icon and group 2 the blue one.
		/// </summary>
		private Sprite[] AvatarTypeIcon;

		private Transform home_element;
		private GameObject leftArrow;
		private GameObject rightArrow;
		/// <summary>
		/// Null until the first build and used as a build-once guard.
		/// </summary>
		private List<Transform> HomeList;
		/// <summary>
		/// Objects must be filled before any getObject call, which throws KeyNotFoundException for
		/// an unknown name. Under "RecommendWeaponList", child 0 is the scroll view, child 1 the
		/// left arrow and child 2 the right arrow.
		/// </summary>
		public void Awake()
		{
			shopProxy = LobbyManager.Instance.shopProxy;
			Objects = new Dictionary<string, Transform>();
			getAllGameObject(transform);
			panelgrid=getObject("RecommendWeaponList").transform.GetChild(0).GetChild(0).GetChild(0);
			goodsScrollRect=getObject("RecommendWeaponList").transform.GetChild(0).GetComponent<ScrollRect>();
			leftArrow=getObject("RecommendWeaponList").transform.GetChild(1).gameObject;
			leftArrow.SetActive(false);
			rightArrow=getObject("RecommendWeaponList").transform.GetChild(2).gameObject;
			rightArrow.SetActive(false);
			AvatarTypeIcon = new Sprite[2];
			AvatarTypeIcon[1] = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "AvBlueBtn", null);
			AvatarTypeIcon[0] = AssetManager.GetSprite("Scenes/scene_lobby_lobby", "AvRedBtn", null);
			// The grid's first child stays in the grid, hidden, as the template cloned for each
			// recommendation row.
			home_element = panelgrid.GetChild(0);
			home_element.gameObject.SetActive(false);

			// OnDestroy removes this handler so the event bus stops calling a destroyed component.
			EventManager.Instance.Event +=eventHandler;
		}
		private void DrawBanner()
		{
			// The count sets how many pages and dots are made. Page sprites are named by position
			// ("ad_" + (i+1)), and the switch below maps those names back to these same ids.
			List<int> showids=new List<int>(){228,302,211,100,209,244};
			shopitemList=GetObjectComponent<ScrollRect>("ADScrollView");
			GameObject item = shopitemList.transform.GetChild (0).GetChild (0).GetChild (0).gameObject;
			item.SetActive(false);
			for(int i = 0; i < showids.Count; i ++)
			{
				GameObject itemObj = Instantiate(item) as GameObject;
				// Assigning parent directly keeps world position, so local position and scale are
				// reset on the next lines.
				itemObj.transform.parent = item.transform.parent;
				itemObj.transform.localPosition = Vector3.zero;
				itemObj.transform.localScale = Vector3.one;
				itemObj.transform.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_shop_ad","ad_"+(i+1));
				itemObj.SetActive(true);
			}
			
			// Reuses an existing ScrollPage if one is there, or else adds one.
			ScrollPage scrollPage = shopitemList.gameObject.GetComponent<ScrollPage>();
			if (scrollPage == null)
			{
				scrollPage = shopitemList.gameObject.AddComponent<ScrollPage>();
			}
			
			pointItem = getObject("ADPointList").transform.FindChild("PointItem").gameObject;
			pointItem.SetActive(false);
			for(int i = 0; i <showids.Count; i ++)
			{
				//将point个数加入到List中
				GameObject itemObj = Instantiate(pointItem) as GameObject;
				itemObj.transform.parent = pointItem.transform.parent;
				itemObj.transform.localPosition = Vector3.zero;
				itemObj.transform.localScale = Vector3.one;
				itemObj.SetActive(true);
				itemObj.transform.FindChild("PointHighlight").GetComponent<Image>().enabled = true;
				// The dot for page i is stored under key i, matching the page index ScrollPage
				// reports.
				adPointsDic.Add(i,itemObj.transform.FindChild("PointHighlight").gameObject);
			}
			scrollPage.OnPageChanged = OnScrollPageChanged;
			// Highlights the first page's dot. The pageCount argument is not read by the handler.
			OnScrollPageChanged(shopitemList.content.childCount, 0);
			// GetComponentsInChildren without includeInactive skips the hidden template, so only
			// the cloned pages get listeners.
			Button[] viewButtons=getObject("ADScrollView").transform.FindChild("Viewport/Content").GetComponentsInChildren<Button>();
			for(int i=0;i<viewButtons.Length;i++)
			{
				// Declared inside the loop so each closure captures its own copy. It stays 0 when
				// the sprite name is not ad_1 to ad_6, and those buttons get an empty listener.
				int theShopId=0;
				switch(viewButtons[i].GetComponent<Image>().sprite.name)
				{
				case "ad_1":
					theShopId=228;
								break;
				case "ad_2":
					theShopId=302;
								break;
				case "ad_3":
					theShopId=211;
								break;
				case "ad_4":
					theShopId=100;
								break;
				case "ad_5":
					theShopId=209;
								break;
				case "ad_6":
					theShopId=244;
								break;
				}
				if(shopProxy.IsHeroWeapon(theShopId))
				{
					viewButtons[i].onClick.AddListener(delegate {
						showHeroWeaponDetial(theShopId);
					});
				}
				else if(theShopId!=0)
				{
					// This id also switches the proxy's shop type to welfare before opening the
					// detail view.
					if(theShopId==100)
					{
						viewButtons[i].onClick.AddListener(delegate {
							LobbyManager.Instance.shopProxy.shopType=FirstButton.welfare;
							showWeaponDetial(theShopId); 
						});

					}
					else
					{
						viewButtons[i].onClick.AddListener(delegate {
							showWeaponDetial(theShopId); 
						});
					}
				}
				else if(theShopId==0)
				{
					viewButtons[i].onClick.AddListener(delegate {
					});
				}
			}
		}
		
		private void Update()
		{
			
		}
		
		/// <summary>
		/// Turns every dot off and then turns the current one on. For example, index 2 hides all
		/// six and shows dot 2. An index missing from adPointsDic throws KeyNotFoundException.
		/// </summary>
		public void OnScrollPageChanged(int pageCount, int currentPageIndex)
		{
			foreach(KeyValuePair<int,GameObject> dic in adPointsDic)
			{
				dic.Value.SetActive(false);
			}
			adPointsDic[currentPageIndex].SetActive(true);
		}
		private void refreshall()
		{
			if(TabIndex==1) { showHomeList();}		 
		}
		public void OnDestroy()
		{
			EventManager.Instance.Event-=eventHandler;
		}
		private TplShopWeaponItem getShopWeapon(int id)
		{
			return  TplManager.Instance.getShopWeapon()[id];
		}
		//首页推荐页
		private void showHomeList()
		{
			// Rows are built only once, so later changes to recommendList do not show until a new
			// instance of this component is created.
			if(HomeList!=null) return;
			HomeList=new List<Transform>();
			for (int i = 0; i < shopProxy.recommendList.Count; i++) 
			{
				ShopInfo info=shopProxy.recommendList[i];
				// Only entries carrying the recommend mark get a row; the others are skipped.
				if(!info.hasMarkInRecommendList(RecommendMark.recommend))
				{
					continue;
				}
				GameObject ele=null;
				ele = Instantiate(home_element.gameObject) as GameObject;
				ele.transform.SetParent(panelgrid.transform);
				ele.transform.localScale = Vector3.one;
				
				RectTransform rt = ele.GetComponent<RectTransform>();
				HomeList.Add(rt);
				rt.localScale = Vector3.one;
				rt.anchoredPosition3D = new Vector3(rt.anchoredPosition3D.x,rt.anchoredPosition3D.y,0);
				// Rows are named by shop id.
				ele.name = info.id.ToString();
				
				// This template is cast below to the weapon or avatar subtype according to
				// info.kind.
				TplShopBase tmp = TplManager.Instance.getBaseInfoByTypeAndTid(info.kind,info.itemId);
				Image bgImage =rt.transform.FindChild ("bg").GetComponent<Image> ();
				// Sets the default frame. Only weapons (kind 1) replace it, and the name icon
				// stays hidden at zero size unless a kind enables it.
				bgImage.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "color0_frame",null);
				Image nameIcon = rt.Find("NameIcon").GetComponent<Image>();
				nameIcon.enabled=false;
				nameIcon.rectTransform.sizeDelta = Vector3.zero;
				if(info.kind==1)
				{
					string imageName="";
					string iconName="";
					TplShopWeaponItem wtmp=null;
					wtmp = tmp as TplShopWeaponItem;
					// Weapon colour picks the frame and badge. For example, colour 4 gives
					// color5_frame with WeaponIcon2, and colour 2 gives a frame with no badge.
					// imageName is never empty after the switch.
					switch(wtmp.color)
					{
					case 2:
						imageName="color2_frame";
						break;
					case 3:
						imageName="color3_frame";
						iconName="WeaponIcon1";
						break;
					case 4:
						imageName="color5_frame";
						iconName="WeaponIcon2";
						break;
					case 5:
						imageName="color5_frame";
						iconName="WeaponIcon3";
						break;
					default:
						imageName="color0_frame";
						break;
					}
					if(imageName!="")
					{
						bgImage.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset",imageName);
					}
					if(iconName!="")
					{
						nameIcon.enabled=true;
						nameIcon.sprite=AssetManager.GetSprite("Scenes/scene_lobby_asset",iconName);
						nameIcon.SetNativeSize();
					}
				}
				else if(info.kind==2)
				{
					TplShopAvatar stmp=tmp as TplShopAvatar;
					if (stmp.type == 1)
					{
						// Enabled only for groupID 1 or 2. For example, groupID 2 uses
						// AvatarTypeIcon[1] sized 38.6×32.5.
						nameIcon.enabled=stmp.groupID>=1&&stmp.groupID<=AvatarTypeIcon.Length;
						if (nameIcon.enabled) nameIcon.sprite=AvatarTypeIcon[stmp.groupID-1];
						if (stmp.groupID ==1)
						{
							nameIcon.rectTransform.sizeDelta = new Vector2(41.7f,36.4f);
						}
						else if (stmp.groupID ==2)
						{
							nameIcon.rectTransform.sizeDelta = new Vector2(38.6f,32.5f);
						}
					}
				}
				else if(info.kind==3)
				{
					if(info.id==132||info.id==136||info.id==137)
					{
					}
				}
				// The name Text is a child of NameIcon, and disabling only the Image component
				// leaves this text visible.
				rt.Find("NameIcon/Name").GetComponent<Text>().text=tmp.name;
				rt.Find("NameIcon/Name").GetComponent<Text>().color=Color.white;
				Image weaponIcon = rt.Find("WeaponIcon").GetComponent<Image>();
				// When no sprite is found, the template's icon is left unchanged.
				Sprite weaponSprite = SpriteProvider.getSprite(info.kind,info.itemId,0);
				if(weaponSprite != null)
				{
					weaponIcon.color = Color.white;
					weaponIcon.sprite=weaponSprite;
					weaponIcon.SetNativeSize();
							weaponIcon.transform.localScale=Vector3.one*0.58f;
				}
				
				Image flag = rt.Find("Flag").GetComponent<Image>();
				flag.gameObject.SetActive(false);
				// Tabs 1 to 3 use the hot/new flag with different language strings, and tab 4 uses
				// the discount flag. Any other tab leaves the flag hidden.
				if(info.tab==1)
				{
					flag.gameObject.SetActive(true);
					flag.sprite=AssetManager.GetSprite("Scenes/scene_lobby_asset","flag_hot_new");
					flag.transform.GetChild(0).GetComponent<Text>().text=getStr(452);
				}
				else if(info.tab==2)
				{
					flag.gameObject.SetActive(true);
					flag.sprite=AssetManager.GetSprite("Scenes/scene_lobby_asset","flag_hot_new");
					flag.transform.GetChild(0).GetComponent<Text>().text=getStr(451);
				}
				else if(info.tab==3)
				{
					flag.gameObject.SetActive(true);
					flag.sprite=AssetManager.GetSprite("Scenes/scene_lobby_asset","flag_hot_new");
					flag.transform.GetChild(0).GetComponent<Text>().text=getStr(450);
				}
				else if(info.tab==4)
				{
					flag.gameObject.SetActive(true);
					flag.sprite=AssetManager.GetSprite("Scenes/scene_lobby_asset","flag_discount");
					flag.transform.GetChild(0).GetComponent<Text>().text=getStr(2885);
				}
				Image moneyIcon = rt.Find("Price").GetChild(0).GetComponent<Image>();
				moneyIcon.sprite=AssetManager.GetSprite("Scenes/scene_lobby_asset","Money");
				moneyIcon.rectTransform.sizeDelta = new Vector2(24.9f,26.3f);
				
				Text priceText=rt.Find("Price").GetChild(1).GetComponent<Text>();
				priceText.text = info.getPricebyID(1).ToString();
				//点击直接进入详情
				//点击如果是英雄武器直接打开选择页面
				int theShopid=info.id;
				int theKind=info.kind;
				int theItemid=info.itemId;
				rt.transform.FindChild("BuyButton").GetComponentInChildren<Text>().text=getStr(454);
				// The buy button and the whole row open the same page.
				if(shopProxy.IsHeroWeapon(theShopid))
				{
					rt.transform.FindChild("BuyButton").GetComponent<Button>().onClick.AddListener(delegate {showHeroWeaponDetial(theShopid);});
					rt.GetComponent<Button>().onClick.AddListener(delegate {showHeroWeaponDetial(theShopid);});
				}
				else
				{
					rt.transform.FindChild("BuyButton").GetComponent<Button>().onClick.AddListener(delegate {showWeaponDetial(theShopid);});
					rt.GetComponent<Button>().onClick.AddListener(delegate {showWeaponDetial(theShopid);});
				}
				ele.SetActive(true);
			}
		}
		/// <summary>
		/// Passes the shop id followed by two zeros. PushRecord runs on the proxy before it
		/// switches to the detail view.
		/// </summary>
		private void showWeaponDetial(int shopid)
		{
			ArrayList args = new ArrayList();
			args.Add(shopid);
			args.Add(0);
			args.Add(0);
			shopProxy.PushRecord();
			shopProxy.SwitchShopUI(FirstButton.none, SecondButton.none, ThirdButton.detial,args);
		}
		/// <summary>
		/// Same arguments as showWeaponDetial, but switches the first-level button to heroweapon
		/// and leaves the third level at none.
		/// </summary>
		private void showHeroWeaponDetial(int shopid)
		{
			ArrayList args = new ArrayList();
			args.Add(shopid);
			args.Add(0);
			args.Add(0);
			shopProxy.PushRecord();
			shopProxy.SwitchShopUI(FirstButton.heroweapon, SecondButton.none, ThirdButton.none,args);
		}
		/// <summary>
		/// For "shop_recommend", args must be a boxed int or the cast throws InvalidCastException.
		/// The coroutine runs on this component, so it stops if this object is disabled or
		/// destroyed.
		/// </summary>
		private void eventHandler(string name,object args)
		{
			if(name=="shop_recommend")
			{
				TabIndex=(int)args;
				refreshall();
				StartCoroutine(LobbyManager.Instance.Scene.revertShopToLobby());
			}
			if(name=="buySucceed")
			{
				
			}
		}
		#region fetching all the components
		/// <summary>
		/// Walks the tree depth-first, starting with the root, so a name seen first keeps its
		/// entry.
		/// </summary>
		void getAllGameObject(Transform t)
		{
			if (!Objects.ContainsKey(t.name)) Objects[t.name] = t;
			for (int j = 0; j < t.childCount; j++)
			{
				getAllGameObject(t.GetChild(j));
			}
		}
		
		/// <summary>
		/// Throws KeyNotFoundException for a name not in Objects.
		/// </summary>
		private T GetObjectComponent<T>(string name)
		{
			return Objects[name].GetComponent<T>();
		}
		
		private GameObject getObject(string name)
		{
			
			
			
			CanvasRenderer cs = new CanvasRenderer();
			
			
			
			
			
			return Objects[name].gameObject;
		}
		
		#endregion
	}
}
