/*
 * Shows a weapon comparison screen: a fixed base weapon's stats in an upper panel, and a second
 * weapon picked from a scrollable, tab-filtered grid in a lower panel, with marks showing which
 * value is higher for each stat. Awake indexes the child hierarchy by name and wires the tab
 * strip, the scroll view and the exit button. The caller's Init then stores the base weapon id and
 * builds the candidate lists in the shared warehouse proxy, and Start reads both to pick the
 * starting tab and draw the panels. ShowRight draws only about four grid rows into a small pool of
 * reused children, and a click on a cell calls ClickWeapon, which redraws the comparison through
 * ShowParaInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Loader;
using SSJJ.Manager;
using SSJJ.UI;
using SSJJ.Model;
namespace SSJJ.Lobby
{
	public class WeaponCompareUI : MonoBehaviour
	{
		private ShopProxy shopProxy;

		/// <summary>
		/// Name-to-transform index filled by getAllGameObject in Awake; every GetObjectComponent
		/// and getObject lookup depends on it.
		/// </summary>
		private Dictionary< string, Transform > Objects;
		
		private Transform    WeaponInfoList0;		
		private Transform    WeaponInfoList1;
		
		private Transform    weaponList;
		private int			 fromid = 0;
		private GameObject   Unseleted;
		/// <summary>
		/// Cell background sprites indexed by weapon color minus one, so colors 1 to 5 map to
		/// entries 0 to 4.
		/// </summary>
		private Sprite[]     weaponBGsprites;
		
		/// <summary>
		/// Tab strip above the grid; its selected index becomes TypeIndex, which filters the grid.
		/// </summary>
		private SnapScrollText RightScroll;
		private string getStr(int id)
		{
			return LanguageManager.GetString(id);
		}
		
		
		public void Awake()
		{
			
			shopProxy = LobbyManager.Instance.shopProxy;
			
			// Wraps LanguageManager.GetString so localized text lookups stay short.
			LobbyManager.Instance.Scene.setTopTitle(getStr(1555),"");
			LobbyManager.Instance.Scene.openBG(false);
			Button exitBtn = ObjectUtility.FindComponent < Button > ( "exitBtn" );
			exitBtn.onClick.AddListener(ExitCompare);
			
			Objects = new Dictionary< string, Transform >();
			// Must run before the lookups below, because they read only from this index and throw
			// if a name is missing.
			getAllGameObject(this.transform);
			
			WeaponInfoList0 = GetObjectComponent< Transform > ( "WeaponUp" );
			WeaponInfoList1 = GetObjectComponent< Transform > ( "WeaponDown" );		
			
			weaponList      = GetObjectComponent< Transform > ( "Content" );
			
			Unseleted       = getObject("Unseleted");
			
			Transform rightbtns = GetObjectComponent< Transform > ( "rightBtns" );
			RightScroll = rightbtns.GetComponent<SnapScrollText>();
			
			// Nine tab labels, so tab positions run from 0 to 8; ShowRight reads 0 as all weapons,
			// 1 to 6 as a subType, 7 as type 3 and 8 as type 4.
			int[] list = new int[9]{703, 98, 34, 101, 102, 103,1543, 106, 107};
			string[] txtlist = new string[9];
			for (int i = 0; i<list.Length;i++)
			{
				txtlist[i] = getStr(list[i]);
			}
			
			RightScroll.Init(txtlist);
			RightScroll.OnStateChangeEvent.AddListener(RightScrollChange);
			
			// The sprites are read from the first four template cells here, before ShowRight
			// reassigns cell backgrounds, so the original per-color sprites are kept; color 5
			// reuses the color 4 sprite.
			weaponBGsprites = new Sprite[5];
			weaponBGsprites[0] = weaponList.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite;
			weaponBGsprites[1] = weaponList.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite;
			weaponBGsprites[2] = weaponList.GetChild(2).GetComponent<UnityEngine.UI.Image>().sprite;
			weaponBGsprites[3] = weaponList.GetChild(3).GetComponent<UnityEngine.UI.Image>().sprite;
			weaponBGsprites[4] = weaponBGsprites[3];
			
			// Every scroll event forces a full redraw, because ShowRight(true) skips the same-row
			// early return.
			GetObjectComponent<ScrollRect>("WeaponTableView").onValueChanged.AddListener(onWeaponScroll);
			
			// OnDestroy removes a delegate built from the same method on the same instance;
			// delegate equality makes that remove this subscription.
			EventManager.Instance.Event += new EventDelegate(eventHandler);
		}
		
		private void RightScrollChange(int subid)
		{
			// Stores the new filter and forces a redraw, because the row index alone would not
			// change when only the filter does.
			TypeIndex = subid;
			ShowRight(true);
		}
		
		private void ExitCompare()
		{
			// Returns to whichever state is on top of the scene's state stack.
			LobbyManager.Instance.Scene.GotoUISync(LobbyManager.Instance.Scene.popState());
		}		
		
		/// <summary>
		/// Opens the shop detail page for a weapon: clears the shop's navigation record and pushes
		/// one holding the shop id, the value 1 (weapon, per the inline note) and the template id.
		/// </summary>
		private void onShowDetailClick(int tid,int shopid)
		{
			shopProxy.clearRecord();
			
			LobbyManager.Instance.shopProxy.shopType = FirstButton.common;
			LobbyManager.Instance.shopProxy.LastFirstButton = FirstButton.other;
			
			System.Collections.ArrayList param_list = new System.Collections.ArrayList();
			param_list.Add(shopid);
			param_list.Add(1);	//1表示武器
			param_list.Add(tid);
			shopProxy.PushRecord(FirstButton.none, SecondButton.none, ThirdButton.detial, param_list);
			
			// The Compare state is pushed before switching to the shop page, so a later pop of the
			// stack can lead back to this screen.
			LobbyManager.Instance.Scene.pushState(LobbyState.Compare);
			LobbyManager.Instance.Scene.GotoUISync(LobbyState.WeaponShop2);
		}
		
		/// <summary>
		/// The base weapon id is kept in the warehouse proxy, not in this component, so other code
		/// reading BaseWeaponCompareTid sees the same value.
		/// </summary>
		private int weapontid
		{
			get
			{
				return LobbyManager.Instance.warehouseProxy.BaseWeaponCompareTid;
			}
			set
			{
				LobbyManager.Instance.warehouseProxy.BaseWeaponCompareTid = value;
			}
		}
		
		/// <summary>
		/// Must be called before Start runs, because Start reads weapontid and ShowRight reads the
		/// lists built here.
		/// </summary>
		public void Init(int weapontid,int fromWhere)
		{
			this.weapontid = weapontid;
			initWeaponList(fromWhere);
		}

		
		private void Start()
		{
			
			ShowParaInfo(WeaponInfoList0, WeaponInfoList1,weapontid,0);
			
			// Picks the starting tab from the base weapon: type 3 opens tab 7, type 4 opens tab 8,
			// and any other type opens the tab equal to its subType.
			TplShopWeaponItem weaponitem = TplManager.Instance.getShopWeapon()[weapontid];
			if (weaponitem.type == 3)
				TypeIndex = 7;
			else if (weaponitem.type == 4)
				TypeIndex = 8;
			else
				TypeIndex =  weaponitem.subType;
			RightScroll.JumpToPos(TypeIndex);
			ShowRight(true);
		}

		/// <summary>
		/// The three proxy-backed collections run in parallel: weaponListTid[i] and
		/// weaponListTime[i] describe the same entry, and BagID is keyed by that same index i.
		/// </summary>
		private List<int> weaponListTid
		{
			get
			{
				return LobbyManager.Instance.warehouseProxy.weaponListTid;
			}
			set
			{
				LobbyManager.Instance.warehouseProxy.weaponListTid = value;
			}
		}
		private List<string> weaponListTime
		{
			get
			{
				return LobbyManager.Instance.warehouseProxy.weaponListTime;
			}
			set
			{
				LobbyManager.Instance.warehouseProxy.weaponListTime = value;
			}
		}
		//trick:指示身上所有的装备
		private Dictionary<int,int> BagID
		{
			get
			{
				return LobbyManager.Instance.warehouseProxy.BagID;
			}
			set
			{
				LobbyManager.Instance.warehouseProxy.BagID = value;
			}
		}

		/// <summary>
		/// Rebuilds the candidate lists. A fromid of 1 lists the player's owned weapons with their
		/// time strings; any other value lists the gold weapon list and then the shop weapon list,
		/// with empty time strings.
		/// </summary>
		private void initWeaponList(int fromid)
		{
			this.fromid = fromid;
			weaponListTid = new List<int>();
			weaponListTime = new List<string>();
			BagID = new Dictionary<int,int>();
			if (fromid == 1)
			{
				foreach (KeyValuePair<long, StorageBean> pair in LobbyManager.Instance.userInfo.weapons)
				{
						if (pair.Value.equipedBag >= 0)
						{
							// The key is the index the weapon is about to get in weaponListTid,
							// taken before the Add. The stored bag number is equipedBag + 1, so
							// equipedBag 0 shows as 1, and a negative value means not equipped and
							// adds no entry.
							BagID[weaponListTid.Count] = pair.Value.equipedBag + 1;
						}
						weaponListTid.Add(pair.Value.tid);
						weaponListTime.Add(pair.Value.getTimeStr());
	
				}
			}
			else
			{
				foreach(TplShopWeaponItem shopTpl in LobbyManager.Instance.shopProxy.GetGoldWeaponList())
				{
					weaponListTid.Add(shopTpl.id);
					weaponListTime.Add(string.Empty);
				}
				foreach(ShopInfo shopInfo in LobbyManager.Instance.shopProxy.weaponList)
				{
						weaponListTid.Add(shopInfo.itemId);
						weaponListTime.Add(string.Empty);
				}
			}
		}
		
		private void onWeaponScroll(Vector2 value)
		{
			ShowRight(true);
			
		}
		/// <summary>
		/// Row that was at the top at the last draw; -1 makes the first unforced call draw.
		/// </summary>
		int weaponListShowLastRowIndex = -1;
		
		/// <summary>
		/// Grid layout: icon box size, top margin, column spacing and row spacing in pixels.
		/// </summary>
		Vector2 imgSize = new Vector2(270,90);
		float BaseY = 6;
		float offsetX = 319;
		float offsetY = 206;
		int TypeIndex = 0;
		/// <summary>
		/// Draws the visible part of the two-column grid. It walks every candidate, counts those
		/// that pass the tab filter, and only for rows NowRow to NowRow+3 positions and fills a
		/// pooled child.
		/// </summary>
		private void ShowRight(bool force = false)
		{
			Transform Item = weaponList.GetChild(0);
			int GoodsCount = 0;
			
			//判断当前是否在显示范围内
			float yy = weaponList.GetComponent<RectTransform>().anchoredPosition3D.y;
			// Content y grows as the list is scrolled down. For example, y = 450 gives NowRow 2
			// (450 / 206 = 2.18), so rows 2 to 5 are drawn.
			int NowRow = (int)(yy/offsetY);
			if (NowRow != weaponListShowLastRowIndex || force)
				weaponListShowLastRowIndex = NowRow;
			else
				return;
			
			for (int index=0;index<weaponListTid.Count;index++)
			{
				TplShopWeaponItem weaponitem = TplManager.Instance.getShopWeapon()[weaponListTid[index]];
				
					if (TypeIndex != 0)
					{
						if (TypeIndex == 7)
						{
							if (weaponitem.type != 3)
								continue;
						}
						else if (TypeIndex == 8)
						{
							if (weaponitem.type != 4)
								continue;	
						}
						else if (TypeIndex <= 6)
						{
							if(TypeIndex != weaponitem.subType)
								continue;	
						}
					}
				
					GoodsCount++;
					
					// Row and pool slot of the current item. With eight pooled children (four rows
					// of two), the 11th match gets row 5 and slot 10 % 8 = 2.
					int GoodsCount1 = (GoodsCount - 1)/2;
					int GoodsCount2 = (GoodsCount - 1)%8;
					
					if (GoodsCount1 < NowRow || GoodsCount1>NowRow+3)
					{
						continue;
					}
					
					GameObject obj = null;
					Transform trans = null;
					// Reuses a pooled child when one exists for this slot; otherwise it clones the
					// first template cell into the content.
					if (weaponList.childCount > GoodsCount2)
					{
						trans = weaponList.GetChild(GoodsCount2);
						obj = trans.gameObject;
						obj.SetActive(true);
					}
					else
					{
						obj = UnityEngine.Object.Instantiate(Item.gameObject);
						trans = obj.transform;
						trans.SetParent(weaponList);	
						trans.localScale = Vector3.one;
					}
					//因为是从0开始的，所以offset要作相应变动
					trans.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((GoodsCount-1)%2 * (offsetX), (GoodsCount-1)/2 * -offsetY - BaseY,0);
					
					Image iconImg = trans.Find( "WeaponIcon" ).GetComponent<Image>();
					iconImg.sprite = weaponitem.getSprite();
					iconImg.SetNativeSize();
					SpriteProvider.setImageSize(iconImg, imgSize, true);
					
					Text bagText = trans.Find("Bag").GetComponent< Text >();
					// BagID is keyed by position in the full list (index), not by the filtered
					// count, so the bag label stays with the right weapon under any tab.
					if(BagID.ContainsKey(index))
					{
						bagText.enabled = true;
						bagText.text = string.Format("("+getStr(372)+"{0})", BagID[index]);
					}
					else
					{
						bagText.enabled = false;
					}
					
					Image timeImg = trans.Find("Constant").GetComponent< Image >();
					Text timeText = trans.Find("Time").GetComponent< Text >();
					// A time string equal to the permanent text (string 453) shows the constant
					// image instead of the text.
					if(weaponListTime[index] == getStr(453))//永久
					{	
						timeText.enabled = false;
						timeImg.enabled = true;
					}
					else
					{	
						timeImg.enabled = false;
						timeText.enabled = true;
						timeText.text = (weaponListTime[index]);
					}
					
					RectTransform nameBgTrans = trans.Find("Name") as RectTransform;
					Image nameBg = nameBgTrans.GetComponent< Image >();
					nameBgTrans.GetChild(0).GetComponent< Text >().text = (weaponitem.name);
					{
						// Colors 3 and up get a name background sprite numbered color - 2 (color 3
						// uses WeaponIcon1, color 5 uses WeaponIcon3); lower colors hide it and
						// shrink it to zero size.
						if( weaponitem.color >= 3 )
						{
							nameBg.enabled = true;
							nameBg.sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset","WeaponIcon" + (weaponitem.color - 2));
							nameBg.SetNativeSize();
						}
						else
						{
							nameBg.enabled = false;
							nameBgTrans.sizeDelta = Vector2.zero;
						}
					}
					Image bgImg = trans.GetComponent< Image >();
					bgImg.sprite = weaponBGsprites[weaponitem.color-1];
					
					Button buyButton = trans.Find("ClickBtn").GetComponent< Button >();
					// Pooled cells keep their listeners, so they are cleared before new ones are
					// added; without this, clicks would fire once for every earlier draw.
					buyButton.onClick.RemoveAllListeners();
					// Fresh locals per iteration let each delegate capture its own weapon's ids;
					// this local shadows the weapontid property.
					int weapontid = weaponitem.id;
					
					int shopid = LobbyManager.Instance.shopProxy.getShopId(1,weapontid);
					if(weaponitem.color == 5)//金色没有商店id
						shopid = 0;
					
					{	
						buyButton.gameObject.SetActive(true);
						buyButton.transform.GetChild(0).GetComponent< Text >().text = getStr(454);
						buyButton.onClick.AddListener(delegate(){ onShowDetailClick(weapontid , shopid); });								    
					}
					
					#region 切换身上武器
					Button btnCom = obj.GetComponent<Button>();
			    	if (btnCom == null) btnCom = obj.AddComponent<Button>();
			    	else btnCom.onClick.RemoveAllListeners();
					int itemid = weaponitem.id;
			    	btnCom.onClick.AddListener(delegate()
					{
			    		ClickWeapon(itemid);
			    	});	
					#endregion
			}
			for(int i = GoodsCount;i<weaponList.childCount;i++)
			{
				Transform trans = weaponList.GetChild(i);
				trans.gameObject.SetActive(false);
			}
			
			// The height fits all matches, not just the drawn rows: (count + 1) / 2 rows in
			// integer math. For 11 matches that is 6 * 206 + 6 = 1242; for none it is 6.
			weaponList.GetComponent<RectTransform>().sizeDelta = (new Vector3(0,(GoodsCount -1 + 2)/2 * offsetY + BaseY));
		}
		
		
		
		/// <summary>
		/// Fills both panels. A tid2 of 0 means no selection: weapon2 becomes weapon1, the lower
		/// panel's name is left as it was, and the lower stats are hidden behind the Unseleted
		/// label.
		/// </summary>
		private void ShowParaInfo(Transform infoRoot, Transform infoRoot2, int tid, int tid2)
		{
			TplShopWeaponItem weapon1 = TplManager.Instance.getShopWeapon()[tid];
			bool isSelect = true;
			TplShopWeaponItem weapon2 = null;
			if (tid2 != 0)			
				weapon2 = TplManager.Instance.getShopWeapon()[tid2];
			else
			{
				weapon2 = weapon1;
				isSelect = false;
			}

			Text weaponName1 = infoRoot.Find("weaponName").GetComponent<Text>();
			Image weaponImage1 = infoRoot.Find("Weapon").Find("Icon").GetComponent< Image >();
			weaponName1.text = weapon1.name;
			WeaponNameColor.SetColorName(weaponName1.gameObject,weapon1.color);
			setOutstandingWeaponIcon(weaponName1.transform,weapon1.color);
			weaponImage1.preserveAspect = true;
			weaponImage1.sprite = weapon1.getSprite();
			SpriteProvider.setImageSize(weaponImage1, 
				weaponImage1.rectTransform.parent.GetComponent<RectTransform>().sizeDelta* .8f,true);
			
			Text weaponName2 = infoRoot2.Find("weaponName").GetComponent<Text>();
			Image weaponImage2 = infoRoot2.Find("Weapon").Find("Icon").GetComponent< Image >();
			if(isSelect)
			{
				weaponName2.text = weapon2.name;
				WeaponNameColor.SetColorName(weaponName2.gameObject,weapon2.color);
				setOutstandingWeaponIcon(weaponName2.transform,weapon2.color);
			}
			weaponImage2.preserveAspect = true;
			weaponImage2.sprite = weapon2.getSprite();
			// The lower icon is sized from the upper icon's parent, at 0.9 of it rather than 0.8.
			SpriteProvider.setImageSize(weaponImage2,weaponImage1.rectTransform.parent.GetComponent<RectTransform>().sizeDelta* .9f,true);

			float[] numbers = new float[7];
			float[] numbers2 = new float[7];
			numbers[0] = weapon1.power;
			numbers[1] = weapon1.limitCycle;
			numbers[2] = weapon1.accurate;
			numbers[3] = weapon1.weight;
			numbers[4] = weapon1.stability;
			numbers[5] = weapon1.penetrate;
			numbers[6] = weapon1.scope;
			numbers2[0] = weapon2.power;
			numbers2[1] = weapon2.limitCycle;
			numbers2[2] = weapon2.accurate;
			numbers2[3] = weapon2.weight;
			numbers2[4] = weapon2.stability;
			numbers2[5] = weapon2.penetrate;
			numbers2[6] = weapon2.scope;
			
			int[] types = null;
			float[] numz1 = null;
			float[] numz2 = null;

			Transform WeaponInfoList = infoRoot.Find("WeaponInfoList");
			Transform WeaponInfoList2 = infoRoot2.Find("WeaponInfoList");
			
			// && binds tighter than ||. The lower panel is hidden when the types differ and their
			// sum exceeds 3, or when nothing is selected: types 1 and 2 (sum 3) are compared, but
			// 1 and 3 (sum 4) show message 2920.
			if (weapon1.type != weapon2.type && weapon1.type+weapon2.type > 3 || tid2 == 0)
			{
				if (tid2 != 0)
					Unseleted.GetComponent<Text>().text = getStr(2920);
				Unseleted.gameObject.SetActive(true);
				weaponImage2.transform.parent.gameObject.SetActive(false);	
				WeaponInfoList2.gameObject.SetActive(false);
			}
			else
			{
				Unseleted.gameObject.SetActive(false);
				weaponImage2.transform.parent.gameObject.SetActive(true);	
				WeaponInfoList2.gameObject.SetActive(true);
			}
			
			Transform bulletShow = infoRoot.Find("WeaponInfoList").GetChild(0);
			Transform bulletShow2 = infoRoot2.Find("WeaponInfoList").GetChild(0);
			{
				// Each branch maps the raw stats into rows 1 to 6. Index 0 is left unused, and a
				// label id of 0 hides that row. Types 1 and 2 also show a bullet/bulletMax header
				// row.
				if (weapon1.type == 1 || weapon1.type ==2)
				{
					types = new int[7] {146, 666,667,668,669,670,671};
					
					numz1 = new float[7];
					numz1[1] = numbers[0];
					numz1[2] = numbers[5];
					numz1[3] = numbers[1];
					numz1[4] = numbers[2];
					numz1[5] = numbers[3];
					numz1[6] = numbers[4];
					
					numz2 = new float[7];
					numz2[1] = numbers2[0];
					numz2[2] = numbers2[5];
					numz2[3] = numbers2[1];
					numz2[4] = numbers2[2];
					numz2[5] = numbers2[3];
					numz2[6] = numbers2[4];
					
					//专有标题
					bulletShow.GetChild(0).GetComponent< Text >().text = getStr(146);
					bulletShow.gameObject.SetActive(true);
					//子弹
					Text ValueText = bulletShow.Find("bullet").GetComponent<Text>();
					ValueText.text = weapon1.bullet+"/"+weapon1.bulletMax;
					
					
					//副标题
					bulletShow2.GetChild(0).GetComponent< Text >().text = getStr(146);
					bulletShow2.gameObject.SetActive(true);	
					//子弹
					ValueText = bulletShow2.Find("bullet").GetComponent<Text>();
					ValueText.text = weapon2.bullet+"/"+weapon2.bulletMax;
					
					Transform compareUp = bulletShow.Find("compare");
					Transform compareDo = bulletShow2.Find("compare");
					//比较
					if (weapon1.type + weapon2.type > 3 || weapon1.id == weapon2.id)
					{
						showcompare(compareUp,weapon1.bullet,weapon2.bullet,false);
						showcompare(compareDo,weapon2.bullet,weapon1.bullet,false);
					}
					else
					{
						showcompare(compareUp,weapon1.bullet,weapon2.bullet);
						showcompare(compareDo,weapon2.bullet,weapon1.bullet);
					}
				}
				else if (weapon1.type == 3)
				{
					// Type 3 shows power, penetrate, limitCycle, scope and weight, and hides row
					// 6.
					types = new int[7] {0, 666,667,668,672,670,0};
					
					numz1 = new float[7];
					numz1[1] = numbers[0];
					numz1[2] = numbers[5];
					numz1[3] = numbers[1];
					numz1[4] = numbers[6];
					numz1[5] = numbers[3];
					
					numz2 = new float[7];
					numz2[1] = numbers2[0];
					numz2[2] = numbers2[5];
					numz2[3] = numbers2[1];
					numz2[4] = numbers2[6];
					numz2[5] = numbers2[3];
					
					bulletShow.gameObject.SetActive(false);
					bulletShow2.gameObject.SetActive(false);
					
				}
				else if (weapon1.type == 4)
				{
					// Type 4 shows only power and scope.
					types = new int[7] {0, 666, 672,0,0,0,0};
					
					numz1 = new float[7];
					numz1[1] = numbers[0];
					numz1[2] = numbers[6];
					
					numz2 = new float[7];
					numz2[1] = numbers2[0];
					numz2[2] = numbers2[6];
					
					bulletShow.gameObject.SetActive(false);
					bulletShow2.gameObject.SetActive(false);
				}

				for(int i = 1;i<=6;i++)
				{
					Transform TempTran  = WeaponInfoList.GetChild(i);
					Transform TempTran2 = WeaponInfoList2.GetChild(i);
					if (types[i]==0)
					{
						TempTran.gameObject.SetActive(false);
						TempTran2.gameObject.SetActive(false);
					}
					else
					{
						TempTran.Find("Text").GetComponent< Text >().text = getStr(types[i]);
						// Bars expect stats on a 0 to 100 scale; a value of 75 fills 0.75 of the
						// bar.
						TempTran.Find("Bar").GetComponent< Image >().fillAmount = numz1[i] / 100;
						
						TempTran2.Find("Text").GetComponent< Text >().text = getStr(types[i]);
						TempTran2.Find("Bar").GetComponent< Image >().fillAmount = numz2[i] / 100;					
						
						Transform compareUp = TempTran.Find("compare");
						Transform compareDo = TempTran2.Find("compare");
						//比较
						if (weapon1.type != weapon2.type && weapon1.type+weapon2.type > 3 || tid2 == 0)
						{
							showcompare(compareUp,numz1[i],numz2[i],false);
							showcompare(compareDo,numz2[i],numz1[i],false);
						}
						else
						{
							showcompare(compareUp,numz1[i],numz2[i]);
							showcompare(compareDo,numz2[i],numz1[i]);
						}
					}
				}
			}
		}	
		
		/// <summary>
		/// Shows at most one of three marker children next to a name: color 3 uses child 0, color 5
		/// child 1, and color 4 child 2; other colors show none.
		/// </summary>
		private void setOutstandingWeaponIcon(Transform tran,int color)
		{          
			if(color == 3)
			{
				tran.GetChild(0).gameObject.SetActive(true);
				tran.GetChild(1).gameObject.SetActive(false);
				tran.GetChild(2).gameObject.SetActive(false);
			}
			else if(color == 4)
			{
				tran.GetChild(0).gameObject.SetActive(false);
				tran.GetChild(1).gameObject.SetActive(false);
				tran.GetChild(2).gameObject.SetActive(true);
			}
			else if(color == 5)
			{
				tran.GetChild(0).gameObject.SetActive(false);
				tran.GetChild(1).gameObject.SetActive(true);
				tran.GetChild(2).gameObject.SetActive(false);
			}
			else
			{
				tran.GetChild(0).gameObject.SetActive(false);
				tran.GetChild(1).gameObject.SetActive(false);
				tran.GetChild(2).gameObject.SetActive(false);
			}	
		}

		/// <summary>
		/// Child 0 shows when v1 &gt; v2, child 1 when they are equal, and child 2 when v1 &lt; v2;
		/// passing close = false hides all three.
		/// </summary>
		private void showcompare(Transform t,float v1,float v2,bool close = true)
		{			
			if (v1 > v2 && close) 
					t.GetChild(0).gameObject.SetActive(true);
			else
					t.GetChild(0).gameObject.SetActive(false);
			if (v1 == v2 && close) 
					t.GetChild(1).gameObject.SetActive(true);
			else
					t.GetChild(1).gameObject.SetActive(false);
			if (v1 < v2 && close) 
					t.GetChild(2).gameObject.SetActive(true);	
			else
					t.GetChild(2).gameObject.SetActive(false);	
		}
		/// <summary>
		/// Always compares against the stored base weapon. Clicking the base weapon itself shows
		/// both sides as equal, and its bullet marks stay hidden because of the id check.
		/// </summary>
		private void ClickWeapon(int tid)
		{ 
			ShowParaInfo(WeaponInfoList0, WeaponInfoList1, weapontid, tid);
		}
		
		public void OnDestroy()
		{
			EventManager.Instance.Event -= new EventDelegate(eventHandler);
		}
		
		private void eventHandler( string name , object args )
		{
		}
		
		/// <summary>
		/// Depth-first, parent before children. When names repeat, the first one met keeps the
		/// entry, so duplicate names deeper or later in the tree cannot be looked up.
		/// </summary>
		private void getAllGameObject(Transform t)
		{
			if (!Objects.ContainsKey(t.name))
				Objects[t.name] = t;
			
			for(int i=0;i<t.childCount;i++)
			{
				getAllGameObject(t.GetChild(i));
			}
		}
		
		/// <summary>
		/// Throws KeyNotFoundException when no transform with that name was indexed in Awake.
		/// </summary>
		private T GetObjectComponent< T > ( string name )
		{
			return Objects[name].GetComponent< T > ( );
		}
		
		private GameObject getObject( string name )
		{
            CanvasRenderer canvasRenderer = new CanvasRenderer();
			return Objects[name].gameObject;
		}

	}
}
