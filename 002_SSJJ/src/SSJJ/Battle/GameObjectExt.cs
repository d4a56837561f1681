/*
 * Extension helpers for Unity objects used by the battle UI: hiding by moving far away, get-or-add
 * components, building and styling localized text labels, transform shortcuts, coroutine sprite
 * loading, HTML color parsing and one-shot sound. Text styling is described by TextAttribute,
 * whose optional effects list holds outline, shadow and gradient settings that SetText turns into
 * matching components. AddText reuses a child named LanguageText or clones a template loaded once
 * from an asset bundle, then styles and places it.
 */
using Loader;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace SSJJ.Battle
{
    public static class GameObjectExt
    {
        /// <summary>
        /// Instance id to local position saved before hiding. Entries are removed when shown again.
        /// </summary>
        public static Dictionary<int, Vector3> GameObjPosDic = new Dictionary<int, Vector3>();

        /// <summary>
        /// Local position (1e8, 1e8, 0) used to push hidden objects out of view; z is 0 because the
        /// value comes from a Vector2.
        /// </summary>
        static Vector3 limitPosition = Vector2.one * 100000000;
        /// <summary>
        /// Same as setActiveByMove on the component's GameObject; it moves the object and never
        /// changes its active state.
        /// </summary>
        public static void setActive(this Component component, bool active)
        {
            setActiveByMove(component.gameObject, active);

        }
        /// <summary>
        /// Hides an object by saving its local position under its instance id and moving it to
        /// limitPosition; shows it by restoring that position and dropping the entry.
        /// </summary>
        public static void setActiveByMove(this GameObject text ,bool active)
        {
            if (active)
            {
                Vector3 pos;
                // Showing an object that was never hidden here leaves it where it is.
                if (GameObjPosDic.TryGetValue(text.GetInstanceID(), out pos))
                {
                    text.transform.localPosition = pos;
                    GameObjPosDic.Remove(text.GetInstanceID());
                }
            }
            else
            {
                Vector3 pos;
                // Saves the position only on the first hide, so hiding twice still restores the
                // real position instead of the far-off one.
                if (!GameObjPosDic.TryGetValue(text.GetInstanceID(), out pos))
                {
                    GameObjPosDic.Add(text.GetInstanceID(), text.transform.localPosition);
                }
                text.transform.localPosition = limitPosition;
            }
        }
        /// <summary>
        /// 尝试获取组件，如果没有，自动创建
        /// </summary>
        /// <typeparam name="T">MonoBehavior</typeparam>
        /// <param name="go">this gameobject</param>
        /// <returns></returns>
        public static T TryGetComponent<T>(this GameObject go) where T : MonoBehaviour
        {
            T t = go.GetComponent<T>();
            // Uses Unity's object truth test, so a destroyed component counts as missing.
            if (!t)
            {
                try
                {
                    t = go.AddComponent<T>();
                }
                catch (Exception)
                {
                    // On failure the error is logged and the GetComponent result is returned,
                    // which tests false.
                    Debug.LogError("Add Component Error : " + typeof(T));
                }
            }
            return t;
        }

        public static void ChangeText(this Text text, TextAttribute attribute)
        {
            // A null attribute leaves the Text unchanged; SetText itself does not check for null.
            if (attribute == null)
            {
                return;
            }
            SetText(text, attribute);
        }

        public static Text AddText(this GameObject go, TextAttribute attribute)
        {
            if (attribute == null)
            {
                return null;
            }
            // Reuses an existing LanguageText child, so repeated calls restyle one label instead
            // of stacking new ones.
            GameObject text = go.GetText();
            text.tag = go.tag;
            // Copies the tag and layer from the parent so the label matches it in tag and layer
            // checks.
            text.layer = go.layer;
            text.name = "LanguageText";
            SetText(text.GetComponent<Text>(), attribute);
            // Local position, rotation and scale are set after parenting, so the label ends at
            // attribute.Position with no rotation and unit scale in the parent's space.
            text.transform.SetParent(go.transform);
            text.transform.localPosition = attribute.Position;
            text.transform.localRotation = Quaternion.identity;
            text.transform.localScale = Vector3.one;
            return text.GetComponent<Text>();
        }

        /// <summary>
        /// Template cached across calls once loaded; every new label is cloned from it.
        /// </summary>
        static GameObject text;
        private static GameObject GetText(this GameObject go)
        {
            if (text == null)
            {
                // Looks in the battle bundle first, then in the lobby bundle.
                text = AssetManager.GetGameObject("Scenes/scene_battle_asset", "LanguageText");
                if (text == null)
                {
                    text = AssetManager.GetGameObject("Scenes/scene_lobby_asset", "LanguageText");
                }
                if (text == null)
                {
                    Debug.LogError("Cann't Load LanguageText");
                }
            }

            // Finds only a direct child with this exact name.
            Transform textTrans = go.transform.Find("LanguageText");
            GameObject textGo = null;
            if (textTrans != null)
            {
                textGo = textTrans.gameObject;
            }
            if (textGo == null)
            {
                textGo = GameObject.Instantiate(text);
            }
            return textGo;
        }
        public static void SetText(this Text text, TextAttribute attribute)
        {
            // Empty text makes the whole call do nothing: size, color, effects and style all keep
            // their previous values.
            if (string.IsNullOrEmpty(attribute.Text))
            {
                return;
            }

            text.fontSize = attribute.Size;
            text.text = attribute.Text;
            text.color = attribute.Color;
            text.alignment = attribute.Alignment;
            text.horizontalOverflow = attribute.HorizontalOverflow;
            text.verticalOverflow = attribute.VerticalOverflow;
            // Null Attributes means no effects are applied.
            for (int attrIndex = 0; attribute.Attributes != null && attrIndex < attribute.Attributes.Length; attrIndex++)
            {

                if (attribute.Attributes[attrIndex] is GradientAttr)
                {
                    GradientAttr attr = (GradientAttr)attribute.Attributes[attrIndex];
                    // Adding a Gradient for the first time removes any Outline and Shadow, but an
                    // existing Gradient keeps them. Object.Destroy takes effect at the end of the
                    // frame.
                    Gradient component = text.gameObject.GetComponent<Gradient>();
                    if (component == null)
                    {
                        component = text.gameObject.AddComponent<Gradient>();
                        Outline outline = text.gameObject.GetComponent<Outline>();
                        if (outline != null)
                        {
                            UnityEngine.Object.Destroy(outline);
                        }
                        Shadow shadow = text.gameObject.GetComponent<Shadow>();
                        if (shadow != null)
                        {
                            UnityEngine.Object.Destroy(shadow);
                        }
                    }
                    component.gradientMode = GradientMode.Local;
                    component.vertex1 = attr.From;
                    component.vertex2 = attr.To;
                }
                // Each effect type reuses its component, so a later entry of the same type
                // overrides an earlier one.
                if (attribute.Attributes[attrIndex] is OutLineAttr)
                {
                    OutLineAttr attr2 = (OutLineAttr)attribute.Attributes[attrIndex];
                    Outline outline = (text.gameObject.GetComponent<Outline>() ?? text.gameObject.AddComponent<Outline>());
                    outline.effectColor = attr2.Color;
                    outline.effectDistance = new Vector2(attr2.EffectDisX, attr2.EffectDisY);
                }
                if (attribute.Attributes[attrIndex] is ShadowAttr)
                {
                    ShadowAttr attr3 = (ShadowAttr)attribute.Attributes[attrIndex];
                    Shadow shadow = text.gameObject.GetComponent<Shadow>() ?? text.gameObject.AddComponent<Shadow>();
                    shadow.effectColor = attr3.Color;
                    shadow.effectDistance = new Vector2(attr3.EffectDisX, attr3.EffectDisY);
                }
            }
            switch (attribute.Style)
            {
                // Normal and Bold map straight to fontStyle; italics come from a TextItalic
                // component instead.
                case FontStyle.Normal:
                case FontStyle.Bold:
                    text.fontStyle = attribute.Style;
                    return;

                // Italic leaves fontStyle as it was and only adds TextItalic; no branch removes a
                // TextItalic added earlier.
                case FontStyle.Italic:
                    {
                        if (text.gameObject.GetComponent<SSJJ.UI.TextItalic>() == null)
                        {
                            text.gameObject.AddComponent<SSJJ.UI.TextItalic>();
                        }
                        return;
                    }

                case FontStyle.BoldAndItalic:
                    {
                        // BoldAndItalic becomes a Bold fontStyle plus TextItalic, never
                        // FontStyle.BoldAndItalic itself.
                        text.fontStyle = FontStyle.Bold;
                        if (text.gameObject.GetComponent<SSJJ.UI.TextItalic>() == null)
                        {
                            text.gameObject.AddComponent<SSJJ.UI.TextItalic>();
                        }
                        return;
                    }
            }
        }
        public static void SetLocalTrans(this Transform trans, Vector3 localPos, Quaternion localRot, float Scale = 1)
        {
            trans.localPosition = localPos;
            trans.localRotation = localRot;
            // Scale is multiplied, not set: two calls with Scale 2 give four times the starting
            // scale.
            trans.localScale *= Scale;
        }
        public static void ResetLocalTrans(this Transform trans)
        {
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            trans.localScale = Vector3.one;
        }
        public static void SetWorldTrans(this Transform trans, Vector3 pos, Quaternion rot, float Scale = 1)
        {
            trans.position = pos;
            trans.rotation = rot;
            // Multiplies the current local scale, as SetLocalTrans does.
            trans.localScale *= Scale;
        }


        public static IEnumerator LoadSprite(this UnityEngine.UI.Image img, string bundle, string name)
        {
            // Polls once per frame while the load returns null, keeping the image disabled; if the
            // first load succeeds, the sprite is set without yielding.
            var sprite = BattleUtility.LoadAsset<Sprite>(bundle, name);
            while (sprite == null)
            {
                img.enabled = false;
                sprite = BattleUtility.LoadAsset<Sprite>(bundle, name);
                yield return null;
            }
            img.sprite = sprite;
            img.enabled = true;

        }

        public static Color ConvetFromHtml(this Color color, string html)
        {
            Color c = new Color();
            // Parses forms such as "#FF0000" or "red". On failure it returns the receiver color
            // unchanged, so the receiver acts as the fallback.
            if (ColorUtility.TryParseHtmlString(html, out c))
            {
                return c;
            }
            else
            {
                return color;
            }
        }



        public static void PlaySound(this AudioSource audio, AudioClip clip, float volume = 1)
        {
            // The played volume is volume times BattleConfig.MusicOn.
            audio.PlayOneShot(clip, BattleConfig.MusicOn * volume);
        }
    }

    /// <summary>
    /// Describes a text label: its content, size, color, style, alignment, wrap modes, local
    /// position and optional effects. Constructors that take a textID look up the string through
    /// LanguageManager. Fields that a constructor does not set keep the defaults below.
    /// </summary>
    public class TextAttribute
    {
     
        /// <summary>
        /// With the params constructors this is an empty array when no effects are passed; the last
        /// constructor defaults it to null, which SetText also treats as no effects.
        /// </summary>
        public BaseAttribute[] Attributes;
        public int Size = 12;
        public FontStyle Style = FontStyle.Normal;
        public string Text = "";
        public Color Color = Color.white;
        public TextAnchor Alignment = TextAnchor.MiddleCenter;
        public HorizontalWrapMode HorizontalOverflow = HorizontalWrapMode.Wrap;
        public VerticalWrapMode VerticalOverflow = VerticalWrapMode.Overflow;
        public Vector3 Position = new Vector3(0, 0, 0);
        public TextAttribute(int size, Color color, int textID, params BaseAttribute[] attributes)
        {
            Size = size;
            Text = LanguageManager.GetString(textID);
            Color = color;
            Attributes = attributes;
        }
        public TextAttribute(int size, int textID, params BaseAttribute[] attributes)
        {
            Size = size;
            Text = LanguageManager.GetString(textID);
            Attributes = attributes;
        }
        public TextAttribute(int size, Color color, string text, params BaseAttribute[] attributes)
        {
            Size = size;
            Text = text;
            Color = color;
            Attributes = attributes;
        }
        public TextAttribute(int size, Color color, string text, Vector3 pos, params BaseAttribute[] attributes)
        {
            Size = size;
            Text = text;
            Color = color;
            Position = pos;
            Attributes = attributes;
        }
        public TextAttribute(int size, int textID, FontStyle style, params BaseAttribute[] attributes)
        {
            Size = size;
            Text = LanguageManager.GetString(textID);
            Style = style;
            Attributes = attributes;
        }

        public TextAttribute(int size, int textID, FontStyle style, Vector3 pos, params BaseAttribute[] attributes)
        {
            Size = size;
            Text = LanguageManager.GetString(textID);
            Style = style;
            Position = pos;
            Attributes = attributes;
        }

        public TextAttribute(int size, Color color, int textID, FontStyle style, params BaseAttribute[] attributes)
        {
            Size = size;
            Color = color;
            Text = LanguageManager.GetString(textID);
            Style = style;
            Attributes = attributes;
        }
        public TextAttribute(int size, Color color, int textID, FontStyle style, Vector3 pos, params BaseAttribute[] attributes)
        {
            Size = size;
            Color = color;
            Text = LanguageManager.GetString(textID);
            Style = style;
            Position = pos;
            Attributes = attributes;
        }

        /// <summary>
        /// The only constructor that sets alignment and wrap modes; here effects are passed as a
        /// plain array.
        /// </summary>
        public TextAttribute(int size, Color color, int textID, FontStyle style = FontStyle.Normal, TextAnchor anchor = TextAnchor.MiddleCenter, HorizontalWrapMode hMode = HorizontalWrapMode.Wrap, VerticalWrapMode vMode = VerticalWrapMode.Overflow, BaseAttribute[] attributes = null)
        {
            Size = size;
            Text = LanguageManager.GetString(textID);
            Color = color;
            Style = style;
            Alignment = anchor;
            HorizontalOverflow = hMode;
            VerticalOverflow = vMode;
            Attributes = attributes;
        }
    }
    /// <summary>
    /// Common base of the effect settings; outline and shadow use Color, while GradientAttr uses
    /// From and To.
    /// </summary>
    public class BaseAttribute
    {
        public Color Color;
    }
    public class OutLineAttr : BaseAttribute
    {
        public float EffectDisX;
        public float EffectDisY;
        public OutLineAttr(Color color, float scale = 1)
        {
            Color = color;
            // The offset is (scale, -scale): scale 2 gives (2, -2), a shift right and down in UI
            // space.
            EffectDisX = 1 * scale;
            EffectDisY = -1 * scale;
        }
    }
    public class ShadowAttr : BaseAttribute
    {
        public float EffectDisX;
        public float EffectDisY;
        public ShadowAttr(Color color, float scale = 1)
        {
            Color = color;
            // Same offset rule as OutLineAttr: (scale, -scale).
            EffectDisX = 1 * scale;
            EffectDisY = -1 * scale;
        }
    }
    public class GradientAttr : BaseAttribute
    {
        public Color From;
        public Color To;
        public GradientAttr(Color from, Color to)
        {
            From = from;
            To = to;
        }
    }
}
