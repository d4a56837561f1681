/*
 * Builds and recycles the markers drawn over players (images, health sliders, text) and routes
 * their per-frame work to one mode-specific BaseTopUI. TopUIFactory picks that BaseTopUI from the
 * battle's race type, and the instance methods forward Update, generation and cleanup to it. Each
 * Add* call first tries UIPool by uiName and builds a new object only when none is pooled. Either
 * way the component is registered under the static entity's ID in BaseTopUI's global or world
 * dictionary, so entity must be set before any Add* or GetFromPool call. ReturnToPool deactivates
 * a component and keeps it for the next request with that name.
 */
using DG.Tweening;
using SSJJ.Battle;
using SSJJ.Model;
using SSJJ.Model.Entity;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace SSJJ.Manager
{
    public class PlayerTopUIManager
    {
        private static PlayerTopUIManager instance = new PlayerTopUIManager();

        //顶层UI canvas
        private static Transform _globleUICanvas;
        private static Transform _worldUICanvas;

        private static Transform _topUIPool;

        /// <summary>
        /// Free components keyed by uiName and shared by all players. Each list holds deactivated
        /// components waiting for reuse, and GetFromPool takes them from the front.
        /// </summary>
        public static Dictionary<string, List<Component>> UIPool = new Dictionary<string, List<Component>>();

        /// <summary>
        /// Cached lazily. Unity's overloaded null check makes a destroyed canvas count as null, so
        /// the next read searches the scene again. GameObject.Find returns null when no active
        /// "PlayerFlagCanvas" exists, and reading transform on that throws.
        /// </summary>
        public static Transform GlobleUICanvas{
            get{
                if (_globleUICanvas == null){
                    _globleUICanvas = GameObject.Find("PlayerFlagCanvas").transform;
                }
                return _globleUICanvas;
            }
        }

        /// <summary>
        /// Same lazy lookup as GlobleUICanvas, against the "PlayerHeadInfo" object; AddUISlider
        /// parents new sliders here.
        /// </summary>
        public static Transform WorldUICanvas{
            get{
                if (_worldUICanvas == null){
                    _worldUICanvas = GameObject.Find("PlayerHeadInfo").transform;
                }
                return _worldUICanvas;
            }
        }

        public static Transform TopUIPool{
            get{
                if (_topUIPool == null){
                    _topUIPool = new GameObject("TopUIPool").transform;
                }
                return _topUIPool;
            }
        }

        //top UI创建前需要完成基础信息设置
        public static BaseTopUI topUI;
        /// <summary>
        /// Owner whose ID keys every SaveToComponentDic registration; it must be assigned before
        /// creating UI or taking it from the pool.
        /// </summary>
        public static PlayerCommonEntity entity;

        private PlayerTopUIManager()
        {
        }

        /// <summary>
        /// Branch order decides overlapping modes: big head wins over everything, then mech, then
        /// explode-without-death, then rob chicken. A race type that is both death and explode, and
        /// matches none of the earlier branches, skips the explode-only and death-only branches and
        /// gets BladeExplodeTopUI. Anything unmatched falls to GroupTopUI.
        /// </summary>
        public static void TopUIFactory()
        {
            if (Rule.isBigHeadMode(BattleGameManager.Instance.RaceType)){
                topUI = new BigHeadTopUI();
            }
            else if (Rule.isMechRule(BattleGameManager.Instance.RaceType)){
                topUI = new MechTopUI();
            }
            else if (Rule.isExploade(BattleGameManager.Instance.RaceType) && !Rule.isDeathRule(BattleGameManager.Instance.RaceType)){
                topUI = new ExplodeTopUI();
            }
            else if (Rule.isRobChickenRule(BattleGameManager.Instance.RaceType)){
                topUI = new RobChickenTopUI();
            }
            else if (Rule.isDeathRule(BattleGameManager.Instance.RaceType) && !Rule.isExploade(BattleGameManager.Instance.RaceType)){
                topUI = new BladeTopUI();
            }
            else if (Rule.isDeathRule(BattleGameManager.Instance.RaceType) && Rule.isExploade(BattleGameManager.Instance.RaceType)){
                topUI = new BladeExplodeTopUI();
            }
            else if (Rule.isBioMode(BattleGameManager.Instance.RaceType)){
                topUI = new BioTopUI();
            }
            else{
                topUI = new GroupTopUI();
            }
        }

        public static PlayerTopUIManager Instance{
            get { return instance; }
        }

        /// <summary>
        /// A pooled component is returned as it was, with only the blink re-applied; sprite, pivot
        /// and attribute text are applied only when a new object is built. A new image is always
        /// parented to GlobleUICanvas whatever isGloble says; isGloble only picks which dictionary
        /// records it.
        /// </summary>
        public  static  Image AddUIImage(string bundleName, string imageName, string uiName, bool isGloble, TextAttribute attribute=null, TextAnchor anchor = TextAnchor.LowerCenter, int blinkTimes=0){
            Component component = GetFromPool(uiName, isGloble);
            if (component != null){
                Image uiImage = component as Image;
                // DOFade tweens alpha to 0.1 over 0.5 s, and Yoyo plays it back. With blinkTimes 4
                // the sequence is fade-out, fade-in, fade-out, fade-in, about 2 s in all; an odd
                // count leaves the image at 0.1 alpha.
                if (blinkTimes>0){
                    uiImage.DOFade(0.1f, 0.5f).SetLoops(blinkTimes,LoopType.Yoyo);
                }
                return uiImage;
            }

            Sprite sprite = BattleUtility.LoadAsset<Sprite>(bundleName, imageName);
            GameObject element = new GameObject(imageName);
            Image image = element.AddComponent<Image>();
            // The pivot sets which point of the image sits on its position: LowerCenter puts the
            // bottom-edge center there, so the image extends upward. Anchors other than these
            // three keep the default pivot.
            if (anchor == TextAnchor.LowerCenter){
                image.rectTransform.pivot = new Vector2(0.5f, 0f);
            }
            else if (anchor == TextAnchor.MiddleLeft){
                image.rectTransform.pivot = new Vector2(0f, 0.5f);
            }
            else if (anchor == TextAnchor.MiddleCenter){
                image.rectTransform.pivot = new Vector2(0.5f, 0.5f);
            }
            image.sprite = sprite;
           image.SetNativeSize();
            // The object is first named imageName, then renamed to uiName, the same key the pool
            // uses.
            element.name = uiName;
            if (attribute != null){
                Text txt = element.AddText(attribute);
                txt.rectTransform.anchoredPosition3D = attribute.Position;
            }
            if (blinkTimes>0){
                image.DOFade(0.1f, 0.5f).SetLoops(blinkTimes, LoopType.Yoyo);
            }
            element.transform.SetParent(GlobleUICanvas);
            SaveToComponentDic(uiName, image, isGloble);
            return image;
        }

        /// <summary>
        /// Reused sliders are reset to full (value 1). A new slider is built from a gray Background
        /// image and a green fill image, and is parented to WorldUICanvas regardless of isGloble.
        /// </summary>
        public static Slider AddUISlider(string uiName, bool isGloble){
            Component component = GetFromPool(uiName, isGloble);
            if (component != null){
                Slider lifeBar = component as Slider;
                lifeBar.value = 1f;
                return lifeBar;
            }

            GameObject slider = new GameObject(uiName);
            Slider mslider = slider.AddComponent<Slider>();
            Image scrollbar = new GameObject("Background").AddComponent<Image>();
            scrollbar.rectTransform.anchorMin = new Vector2(0f, 0.25f);
            scrollbar.rectTransform.anchorMax = new Vector2(1f, 0.75f);
            scrollbar.color = Color.gray;
            Image imageFill = new GameObject("fill").AddComponent<Image>();
            imageFill.rectTransform.anchorMin = new Vector2(0f, 0);
            imageFill.rectTransform.anchorMax = new Vector2(1f, 1f);
            imageFill.color = Color.green;

            scrollbar.transform.SetParent(mslider.transform);
            imageFill.transform.SetParent(mslider.transform);
            // The fill is the last child, so it renders over the background.
            imageFill.transform.SetAsLastSibling();
            mslider.fillRect = imageFill.rectTransform;
            mslider.direction = Slider.Direction.LeftToRight;
            mslider.value = 1f;
            mslider.targetGraphic = imageFill;

            slider.transform.SetParent(WorldUICanvas);
            mslider.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 10f);
            // The background's anchors span the middle half of the height. On the 10-unit slider
            // that span is 5 units, and this sizeDelta adds 5 more for a 10-unit height; width 0
            // keeps it exactly the anchor span.
            scrollbar.rectTransform.sizeDelta = new Vector2(0f, 5f);

            SaveToComponentDic(uiName, mslider, isGloble);

            return mslider;
        }

        /// <summary>
        /// Pooled text is returned unchanged, so attribute is applied only on first creation. The
        /// text auto-sizes to fit its rect, using the font loaded from the common scene bundle.
        /// </summary>
        public static Text AddUIText(TextAttribute attribute, string uiName, bool isGloble){
            Component component = GetFromPool(uiName, isGloble);
            if (component != null){
                return component as Text;
            }

            GameObject textObj = new GameObject(attribute.Text);
            textObj.AddText(attribute);
            textObj.name = uiName;
            Text txt = textObj.GetComponent<Text>();
            txt.alignment = TextAnchor.MiddleCenter;
            txt.resizeTextForBestFit = true;
            txt.font = BattleUtility.LoadAsset<Font>("Scenes/scene_common_asset", "DroidSansFallback");
            textObj.transform.SetParent(GlobleUICanvas);
            SaveToComponentDic(uiName, txt, isGloble);
            return txt;
        }

        /// <summary>
        /// Same pooling as the attribute overload, but builds a plain Text with a fixed 100×30
        /// rect.
        /// </summary>
        public static Text AddUIText(string textInfo, string uiName, bool isGloble){
            Component component = GetFromPool(uiName, isGloble);
            if (component != null){
                return component as Text;
            }

            GameObject textObj = new GameObject(textInfo);
            Text text = textObj.AddComponent<Text>();
            text.text = textInfo;
            textObj.name = uiName;
            text.alignment = TextAnchor.MiddleCenter;
            text.resizeTextForBestFit = true;
            text.font = BattleUtility.LoadAsset<Font>("Scenes/scene_common_asset", "DroidSansFallback");
            text.rectTransform.sizeDelta = new Vector2(100f,30f);
            // Only the element named "PlayerName" is moved to the layer of the same name; all
            // others keep their default layer.
            if (uiName == "PlayerName")   text.gameObject.layer = LayerMask.NameToLayer("PlayerName");
            textObj.transform.SetParent(GlobleUICanvas);
            SaveToComponentDic(uiName, text, isGloble);
            return text;
        }

        /// <summary>
        /// These instance methods forward to topUI, so TopUIFactory must have run first; otherwise
        /// topUI is null and the call throws.
        /// </summary>
        public void Update()
        {
            topUI.Update();
        }

        public void GeneratePlayerLifeBar()
        {
           topUI.GeneratePlayerLifeBar();
        }

        private void CleanPlayerWorldUI()
        {
            topUI.CleanPlayerWorldUI();
        }
        
        public void GeneratePlayerName()
        {
            topUI.GeneratePlayerName();

        }

        private void CleanPlayerGlobleUI()
        {
            topUI.CleanPlayerGlobleUI();
        }

        /// <summary>
        /// Creates the name's list on the first return. The component is appended and deactivated
        /// with setActiveByMove(false), and its per-entity dictionary entries are left as they are.
        /// </summary>
        public static void ReturnToPool(string uiName, Component component)
        {
            List<Component> components;
            if (UIPool.TryGetValue(uiName, out components) == false)
            {
                components = new List<Component>();
                UIPool.Add(uiName, components);
            }

            component.gameObject.setActiveByMove(false);
            components.Add(component);
        }

        /// <summary>
        /// Takes the oldest pooled component for uiName, re-activates it, registers it for the
        /// current entity, then removes it from the list. Returns null when the name has no list or
        /// the list is empty.
        /// </summary>
        public static Component GetFromPool(string uiName, bool isGloble)
        {
            Component component = null;
            List<Component> components;
            if (UIPool.TryGetValue(uiName, out components))
            {
                if (components.Count > 0)
                {
                    component = components[0];
                    component.gameObject.setActiveByMove(true);
                    SaveToComponentDic(uiName, component, isGloble);
                    components.RemoveAt(0);
                }
            }

            return component;
        }

        /// <summary>
        /// Two-level registration: first by entity.ID, then by uiName. Dictionary.Add throws if the
        /// entity already has a component under uiName, so each name can be registered once per
        /// entity until that entry is removed.
        /// </summary>
        public static void SaveToComponentDic(string uiName, Component component, bool isGloble)
        {
            var uiComponentDic = isGloble ? BaseTopUI.globleUIComponentDic : BaseTopUI.worldUIComponentDic;
            Dictionary<string, Component> dic;
            if (uiComponentDic.TryGetValue(entity.ID, out dic))
            {
                dic.Add(uiName, component);
            }
            else
            {
                dic = new Dictionary<string, Component>();
                uiComponentDic.Add(entity.ID, dic);
                dic.Add(uiName, component);
            }
        }

        /// <summary>
        /// Clears the global-canvas UI before the world-canvas UI, both through topUI.
        /// </summary>
        public void CleanPlayer()
        {
            CleanPlayerGlobleUI();
            CleanPlayerWorldUI();
        }
    }
}
