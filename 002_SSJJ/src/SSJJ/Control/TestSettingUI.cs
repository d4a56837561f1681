/*
 * Builds a hidden tuning panel of sliders that write straight into static fields, which other code
 * reads live, such as the turn multipliers in MobileTouch. Awake fills five SliderData entries
 * through InitData, clones the SliderItem template once per entry under Sliders, binds each clone
 * with a SliderUI, then hides the panel. The statics get their defaults in InitData, so they hold
 * 0 until Awake has run.
 */
using System;
using System.Collections.Generic;
using Loader;
using SSJJ.Utility;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SSJJ.Control
{
	/// <summary>
	/// Range, starting value and the callback run on every slider change; Action is set after
	/// construction and must exist before the slider first changes.
	/// </summary>
	[Serializable]
	public class SliderData
	{
		public string Title;
		public float MinValue;
		public float MaxValue;
		public float DefValue;
		public Action<float> Action;

		public SliderData(string title, float minV, float maxV, float defV)
		{
			Title = title;
			MinValue = minV;
			MaxValue = maxV;
			DefValue = defV;
		}
	}

	/// <summary>
	/// Slider UI.
	/// </summary>
	public class SliderUI
	{
		public Text TitleText;
		public Slider Slider;
		public Text HandleText;

		private SliderData Data;

		public SliderUI(SliderData data, Transform root)
		{
			Data = data;
			// Expects root to hold SliderBG/TitleText, Slider and the handle text path below; a
			// missing path leaves FindChild with nothing and the GetComponent call then throws.
			TitleText = root.FindChild("SliderBG/TitleText").GetComponent<Text>();
			TitleText.text = data.Title;
			Slider = root.FindChild("Slider").GetComponent<Slider>();
			Slider.value = data.DefValue;
			Slider.minValue = data.MinValue;
			Slider.maxValue = data.MaxValue;
			// A new SliderEvent replaces any listeners already on the slider. The value was set
			// before this listener existed, so that assignment does not reach Data.Action.
			var ev = new Slider.SliderEvent();
			ev.AddListener((float a) =>
			{
				Data.Action(a);
				// HandleText is assigned later in this constructor, and the lambda reads the field
				// only when it runs.
				HandleText.text = a.ToString();
			});
			Slider.onValueChanged = ev;

			HandleText = root.FindChild("Slider/Handle Slide Area/Handle/HandleText").GetComponent<Text>();
			HandleText.text = data.DefValue.ToString();
		}
	}

	/// <summary>
	/// Hack Setting UI
	/// </summary>
	public class TestSettingUI : MonoBehaviour
	{
		public static float ThresholdValue;
		public static float ThresholdSpeed;
		public static float Acceleration;
		public static float TurnAroundValue3;
		public static float TurnAroundValue4;

		public static TestSettingUI Ins;

		public Button SaveButton;
		public GameObject SliderItem;
		public Transform SliderRoot;

		List<SliderData> DataList = new List<SliderData>();

		public void InitData()
		{
			data1 = new SliderData("微操临界值", 0, 1, 0.2f);
			ThresholdValue = data1.DefValue;
			data1.Action = (float f) => ThresholdValue = f;

			data2 = new SliderData("临界速度", 0, 1, 0.3f);
			ThresholdSpeed = data2.DefValue;
			data2.Action = (float f) => ThresholdSpeed = f;

			data3 = new SliderData("加速度", 0, 1, 0.3f);
			Acceleration = data3.DefValue;
			data3.Action = (float f) => Acceleration = f;

			data4 = new SliderData("转身分段3", 0, 10, 1.4f);
			TurnAroundValue3 = data4.DefValue;
			data4.Action = (float f) => TurnAroundValue3 = f;

			data5 = new SliderData("转身分段4", 0, 10, 2.2f);
			TurnAroundValue4 = data5.DefValue;
			data5.Action = (float f) => TurnAroundValue4 = f;


			DataList.Add(data1);
			DataList.Add(data2);
			DataList.Add(data3);
			DataList.Add(data4);
			DataList.Add(data5);
		}

		public void Awake()
		{
			// Each instance that wakes overwrites Ins.
			Ins = this;
			SaveButton = UIUtility.FindButton("TestSettingSaveBtn", Hide);

			SliderItem = transform.FindChild("SliderItem").gameObject;
			SliderRoot = transform.FindChild("Sliders");

			InitData();

			int index = 0;
			foreach (var data in DataList)
			{
				//初始化
				var go = (GameObject)GameObject.Instantiate(SliderItem);
				go.transform.SetParent(SliderRoot);
				// Each clone sits 80 units below the previous one: 0, -80, -160 and so on.
				go.transform.localPosition = new Vector2(0, index * -80);
				go.transform.localScale = Vector3.one;
				new SliderUI(data, go.transform);

				index++;
			}

			// The template is hidden only after cloning, so the clones, copied while it was
			// active, stay visible.
			SliderItem.SetActive(false);

			// The panel starts hidden; the save button only calls Hide as well.
			Hide();
		}

		public SliderData data1;
		public SliderData data2;
		public SliderData data3;
		public SliderData data4;
		public SliderData data5;

		public void Show()
		{
			if (SSJJ.Channel.ChannelManager.IsTestVersion)
			{
			}
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}

}
