/*
 * Stores a snapshot for each language of a Text object's transform, RectTransform, text styling
 * and optional ContentSizeFitter settings, and reapplies the matching snapshot. On enable, the
 * snapshot for LanguageManager.currentLanguage is applied. The save methods read the live
 * components into a snapshot. Entries are looked up in a serialized list where Chinese, English
 * and default share the Chinese entry. A missing entry is created on request with the
 * ComponentValues defaults.
 */
using Loader;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Language
{
	[RequireComponent(typeof(Text))]
	public class LanguageTextFitter : MonoBehaviour
	{
		/// <summary>
		/// One entry per resolved language; getComponentValues appends to it, so the list grows
		/// only when a language with no entry is asked for.
		/// </summary>
		[SerializeField]
		private List<ComponentValues> valuesList = new List<ComponentValues>();
		/// <summary>
		/// Chooses the entry used by SaveLanguageConfig and the parameterless DrowLanguageConfig;
		/// OnEnable ignores it.
		/// </summary>
		public LanguageManager.Language language = LanguageManager.Language.chs;
		void OnEnable()
		{
			// If no entry was ever saved for this language, this writes the ComponentValues
			// defaults onto the Text, such as font size 25 and white colour.
			DrowLanguageConfig(LanguageManager.currentLanguage);
		}

		/// <summary>
		/// 以中文配置保存当前文字设置
		/// </summary>
		public void Init()
		{
			// eng and defaule resolve to this same entry, so this snapshot serves those languages
			// too.
			ComponentValues cV = getComponentValues(LanguageManager.Language.chs);
			cV.GetValue(gameObject);
		}
		/// <summary>
		/// 保存该语言表字段
		/// </summary>
		public void SaveLanguageConfig()
		{
			ComponentValues cV = getComponentValues(language);
			cV.GetValue(gameObject);
		}
		/// <summary>
		/// 绘制表字段
		/// </summary>
		public void DrowLanguageConfig()
		{
			ComponentValues cV = getComponentValues(language);
			cV.SetValue(gameObject);
		}
		/// <summary>
		/// 指定语言绘制表字段
		/// </summary>

		public void DrowLanguageConfig(LanguageManager.Language language)
		{
			ComponentValues cV = getComponentValues(language);
			cV.SetValue(gameObject);
		}

		/// <summary>
		/// Always returns a list entry and never null, because an absent language gets a new entry
		/// that is appended first.
		/// </summary>
		private ComponentValues getComponentValues(LanguageManager.Language language)
		{
			LanguageManager.Language postfix;
			// Chinese, English and the default (world) language map to the Chinese entry; every other language keeps its
			// own entry.
			if (language == LanguageManager.Language.chs ||
				language == LanguageManager.Language.eng ||
				language == LanguageManager.Language.defaule)
			{
				postfix = LanguageManager.Language.chs;
			}
			else
			{
				postfix = language;
			}
			// -1 means not found; if the list has duplicate languages, the first match wins.
			int index = -1;
			for (int i = 0; i < valuesList.Count; i++)
			{
				if (valuesList[i].language == postfix)
				{
					index = i;
					break;
				}
			}

			if (index == -1)
			{
				// Even a read-only call such as DrowLanguageConfig adds this default entry to the
				// serialized list.
				ComponentValues cV = new ComponentValues();
				cV.language = postfix;
				valuesList.Add(cV);
				return cV;
			}
			else
			{
				return valuesList[index];
			}

		}
	}

	/// <summary>
	/// A serializable snapshot that GetValue fills from the live components and SetValue writes
	/// back field by field.
	/// </summary>
	[Serializable]
	public class ComponentValues
	{
		public LanguageManager.Language language = LanguageManager.Language.chs;
		public Vector3 postion = Vector3.zero;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 scale = Vector3.one;

		public Vector2 anchorPosition = Vector2.zero;
		public Vector3 anchorPosition3D = Vector3.zero;
		public Vector2 anchorMin = Vector2.zero;
		public Vector2 anchorMax = Vector2.zero;
		public Vector2 size = Vector2.zero;
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public int fontSize = 25;
		public float lineSpacing = 1;
		public bool rich = true;
		public TextAnchor alignment = TextAnchor.MiddleCenter;
		public HorizontalWrapMode horizontalWrapMode = HorizontalWrapMode.Wrap;
		public VerticalWrapMode verticalWrapMode = VerticalWrapMode.Truncate;
		public bool bistFit = false;
		public int resizeTextMinSize = 1;
		public int resizeTextMaxSize = 25;
		public Color color = Color.white;
		public bool raycastTarget = false;

		public bool sizeFitterEnable = false;
		public ContentSizeFitter.FitMode horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
		public ContentSizeFitter.FitMode verticalFit = ContentSizeFitter.FitMode.Unconstrained;

		/// <summary>
		/// go must have a RectTransform and a Text, or the lines below dereference null; the
		/// ContentSizeFitter is optional.
		/// </summary>
		public void GetValue(GameObject go)
		{
			RectTransform rectComp = go.GetComponent<RectTransform>();
			Text textComp = go.GetComponent<Text>();
			ContentSizeFitter sizeFitter = go.GetComponent<ContentSizeFitter>();

			postion = go.transform.localPosition;
			rotation = go.transform.localRotation;
			scale = go.transform.localScale;

			anchorPosition = rectComp.anchoredPosition;
			anchorPosition3D = rectComp.anchoredPosition3D;
			anchorMin = rectComp.anchorMin;
			anchorMax = rectComp.anchorMax;
			size = rectComp.sizeDelta;
			pivot = rectComp.pivot;

			fontSize = textComp.fontSize;
			lineSpacing = textComp.lineSpacing;
			rich = textComp.supportRichText;
			alignment = textComp.alignment;
			horizontalWrapMode = textComp.horizontalOverflow;
			verticalWrapMode = textComp.verticalOverflow;
			// The min and max sizes are captured only while best fit is on, so with it off the
			// values stored earlier are kept.
			bistFit = textComp.resizeTextForBestFit;
			if (bistFit)
			{
				resizeTextMinSize = textComp.resizeTextMinSize;
				resizeTextMaxSize = textComp.resizeTextMaxSize;
			}
			color = textComp.color;
			raycastTarget = textComp.raycastTarget;

			// With no fitter present, the stored fitter fields keep their earlier values.
			if (sizeFitter != null)
			{
				sizeFitterEnable = sizeFitter.enabled;
				horizontalFit = sizeFitter.horizontalFit;
				verticalFit = sizeFitter.verticalFit;
			}
		}

		/// <summary>
		/// Writes values in the same order GetValue reads them; anchoredPosition3D is set after
		/// anchoredPosition, so its stored x and y are the ones that last.
		/// </summary>
		public void SetValue(GameObject go)
		{
			RectTransform rectComp = go.GetComponent<RectTransform>();
			Text textComp = go.GetComponent<Text>();
			ContentSizeFitter sizeFitter = go.GetComponent<ContentSizeFitter>();

			go.transform.localPosition = postion;
			go.transform.localRotation = rotation;
			go.transform.localScale = scale;
			rectComp.anchoredPosition = anchorPosition;
			rectComp.anchoredPosition3D = anchorPosition3D;
			rectComp.anchorMin = anchorMin;
			rectComp.anchorMax = anchorMax;
			rectComp.sizeDelta = size;
			rectComp.pivot = pivot;
			textComp.fontSize = fontSize;
			textComp.lineSpacing = lineSpacing;
			textComp.supportRichText = rich;
			textComp.alignment = alignment;
			textComp.horizontalOverflow = horizontalWrapMode;
			textComp.verticalOverflow = verticalWrapMode;
			textComp.resizeTextForBestFit = bistFit;
			// The min and max sizes are applied only when best fit is on, which matches GetValue.
			if (bistFit)
			{
				textComp.resizeTextMinSize = resizeTextMinSize;
				textComp.resizeTextMaxSize = resizeTextMaxSize;
			}
			textComp.color = color;
			textComp.raycastTarget = raycastTarget;

			if (sizeFitter != null)
			{
				sizeFitter.enabled = sizeFitterEnable;
				sizeFitter.horizontalFit = horizontalFit;
				sizeFitter.verticalFit = verticalFit;
			}
		}
	}
}
