/*
 * Drives the color, transparency and dissolve effects of one renderer's materials in response to
 * global events. Awake takes the Renderer on the same object and removes the component if there is
 * none; otherwise it registers one handler per event name, and OnDestroy removes them. Each
 * handler acts only when the event targets this model: either the hierarchy root is named
 * "MyHand", or the grandparent's name equals the player id passed in the event. Blinks run as
 * DOTween sequences tagged with this gameObject, so StopBlink can kill them by that id; the
 * blinking flag keeps two sequences from overlapping.
 */
using UnityEngine;
using DG.Tweening;
using SSJJ.Event;
using SSJJ.Battle;
using SSJJ.Manager;

/// <summary>
/// 控制模型颜色闪烁
/// </summary>
namespace SSJJ.Render
{
    public class ColorBlink : MonoBehaviour
    {
        Renderer skinRender;
        /// <summary>
        /// Target tint of a blink. Most handlers overwrite it before calling StartBlink, so it
        /// holds whichever color was set last.
        /// </summary>
        public Color blinkColor = new Color(246/255f,126/255f,126/255f,255/255f);
        /// <summary>
        /// Color restored on every material when a blink finishes or is stopped.
        /// </summary>
        public Color ori = new Color(255/255f,255/255f,255/255f,255/255f);
        public float blinkTime = 3.5f;
        /// <summary>
        /// True from Blink until ResetColor or StopBlink; StartBlink ignores calls while it is set.
        /// </summary>
        private bool blinking =false;
        public static Shader MobileTransparentShader;
        void Awake()
        {
            this.skinRender = gameObject.GetComponent<Renderer>();
            if (this.skinRender == null)
                Destroy(this);
            else
                GenEvent ();
        }
        void GenEvent()
        {
			EventDispatcher.AddEventListener<object> ("LIGHTPROBE", LIGHTPROBE, null);
			EventDispatcher.AddEventListener<object>("VIEWDISARM",VIEWDISARM, null);
			EventDispatcher.AddEventListener<object> ("ViewStealthAlpha", ViewStealthAlpha, null);
			EventDispatcher.AddEventListener<object> ("ViewStealthAlphaEnd", ViewStealthAlphaEnd, null);
			EventDispatcher.AddEventListener<object> ("ViewStealthAlphaStart",ViewStealthAlphaStart, null);
			EventDispatcher.AddEventListener<object>("PVESLOWDOWNEFFECT",PVESLOWDOWNEFFECT, null);
			EventDispatcher.AddEventListener<object> ("INVINCIBLEBLINK",INVINCIBLEBLINK, null);
			EventDispatcher.AddEventListener<object>("DISARM",DISARM, null);
			EventDispatcher.AddEventListener<object>("DOUNDIE",DOUNDIE, null);
			EventDispatcher.AddEventListener<object>("StopBlink",StopBlink, null);
			EventDispatcher.AddEventListener<object>("StealthAlphaStart",StealthAlphaStart, null);
			EventDispatcher.AddEventListener<object>("StealthAlphaEnd",StealthAlphaEnd, null);
			EventDispatcher.AddEventListener<object>("StealthAlpha",StealthAlpha, null);
			EventDispatcher.AddEventListener<object>("DARKWEAPONDISSOLVEEFFECT",Dissolve, null);
        }


		/// <summary>
		/// Must mirror GenEvent with the same names and delegates, or the dispatcher keeps calling
		/// handlers on a destroyed component.
		/// </summary>
		void ClearEvent()
		{
			EventDispatcher.RemoveEventListener<object>("LIGHTPROBE",LIGHTPROBE, null);
			EventDispatcher.RemoveEventListener<object>("VIEWDISARM",VIEWDISARM, null);
			EventDispatcher.RemoveEventListener<object>("ViewStealthAlpha",ViewStealthAlpha, null);
			EventDispatcher.RemoveEventListener<object>("ViewStealthAlphaEnd", ViewStealthAlphaEnd, null);
			EventDispatcher.RemoveEventListener<object>("ViewStealthAlphaStart",ViewStealthAlphaStart, null);
			EventDispatcher.RemoveEventListener<object>("PVESLOWDOWNEFFECT",PVESLOWDOWNEFFECT, null);
			EventDispatcher.RemoveEventListener<object>("INVINCIBLEBLINK",INVINCIBLEBLINK, null);
			EventDispatcher.RemoveEventListener<object>("DISARM",DISARM, null);
			EventDispatcher.RemoveEventListener<object>("DOUNDIE",DOUNDIE, null);
			EventDispatcher.RemoveEventListener<object>("StopBlink",StopBlink, null);
			EventDispatcher.RemoveEventListener<object>("StealthAlphaStart",StealthAlphaStart, null);
			EventDispatcher.RemoveEventListener<object>("StealthAlphaEnd",StealthAlphaEnd, null);
			EventDispatcher.RemoveEventListener<object>("StealthAlpha",StealthAlpha, null);
			EventDispatcher.RemoveEventListener<object>("DARKWEAPONDISSOLVEEFFECT",Dissolve, null);
		}

		[ContextMenu("SetAlpha")]
		void Test1()
		{
			SetColor(.2f);
		}

        //设置alpha颜色，0~1
        public void SetColor(float a = 1f)
        {
            // Only the first material's alpha is compared. If it already equals a, all materials
            // are skipped, even when the others differ.
            if (skinRender.material.color.a.Equals(a))
            {

                return;
            }
            foreach (Material material in this.skinRender.materials)
            {
                Color c = material.color;
                material.color = new Color(c.r, c.g, c.b, a);
            }
        }

		public void OnEnable()
		{
		}
		public void OnDisable()
		{
			// Kills any running blink and restores ori, so a disabled model is not left tinted and
			// the next StartBlink is not blocked by a stale flag.
			StopBlink();
		}
		public void OnDestroy()
		{
			ClearEvent ();
		}

		[GenEventable("LIGHTPROBE")]
		public void LIGHTPROBE(object args)
		{
			//本玩家
			if (transform.root.name == "MyHand"){
				// Replaces the whole color of the first material only, alpha included, with the
				// Color passed as args.
				Color trsperent=skinRender.material.color;
				var cl = (Color)args;
				skinRender.material.color = cl;
			}
		}
		//被其他玩家消除武器
		[GenEventable("VIEWDISARM")]
		public void VIEWDISARM(object args)
		{
			if (transform.root.name == "MyHand") {
				blinkColor = new Color (0f, 1f, 0f, 1f);
				StartBlink ();
			}
		}

		[GenEventable("ViewStealthAlpha")]
		public void ViewStealthAlpha(object args)
		{
			if (transform.root.name == "MyHand") {
				BattleUtility.SetShader(gameObject, "MobileTransparent");
				// RGB comes from the first material and is written to every material, with args as
				// the alpha; other materials lose their own RGB.
				Color c = skinRender.material.color;
				foreach (Material material in this.skinRender.materials)
				{
					material.color = new Color(c.r, c.g, c.b, (float)args);
				}
			}
		}
		[GenEventable("ViewStealthAlphaEnd")]
		public void ViewStealthAlphaEnd(object args)
		{
			if (transform.root.name == "MyHand") {
				BattleUtility.SetShader(gameObject, "MobileDiffuse");
			}
		}
		[GenEventable("ViewStealthAlphaStart")]
		public void ViewStealthAlphaStart(object args)
		{
			if (transform.root.name == "MyHand") {
				BattleUtility.SetShader(gameObject, "MobileTransparent");
			}
		}

		[GenEventable("PVESLOWDOWNEFFECT")]
		public void PVESLOWDOWNEFFECT(object args)
		{
				// Targets a third-person model. Its grandparent is named after the player id, so
				// args must be a string equal to that name.
				if (transform.parent.parent != null && args is string && transform.parent.parent.name.Equals(args))
				{
				blinkColor = new Color (63f / 255f,119f / 255f,146f / 255f, 1f);
					StartBlink();
				}
		}
			

		[GenEventable("INVINCIBLEBLINK")]
		public void INVINCIBLEBLINK(object args)
		{
			if (transform.parent.parent != null && args is string && transform.parent.parent.name.Equals(args))
			{
				blinkColor = new Color (246f / 255f,126f / 255f,126f / 255f, 1f);
				StartBlink();
			}
		}

		[GenEventable("DISARM")]
		public void DISARM(object args)
		{
			if (transform.parent.parent != null && args is string && transform.parent.parent.name.Equals(args))
			{
				blinkColor = new Color (0f / 255f,255f / 255f,0f / 255f, 1f);
				// Starts a blink on every ColorBlink under the same player. Each one uses its own
				// stored blinkColor, not the green set here. This instance is normally among them,
				// so the StartBlink after the loop is usually a no-op because blinking is already
				// true.
				foreach (ColorBlink cb in transform.parent.parent.GetComponentsInChildren<ColorBlink>())
				{
					if (cb) {
						cb.StartBlink ();
					}
				}
				StartBlink();
			}
		}


		[GenEventable("DOUNDIE")]
		public void DOUNDIE(object args)
		{
			// The first branch covers the local first-person hands, matched by the local entity
			// ID. The second covers a third-person model whose grandparent name equals the id.
			if (MyPlayerManager.Instance.MyEntity.ID.ToString().Equals((string)args) && transform.root.name == "MyHand"){
				blinkColor = new Color (255f / 255f,0f / 255f,0f / 255f, 1f);
				StartBlink ();
			}
			else
			if (transform.parent.parent != null && args is string && transform.parent.parent.name.Equals(args))
				{
				blinkColor = new Color (255f / 255f, 0f/ 255f, 0f / 255f, 1f);
					StartBlink ();
				}
		}

		[GenEventable("StopBlink")]
		public void StopBlink(object args)
		{
			this.StopBlink ();
		}

		[GenEventable("StealthAlphaStart")]
		public void StealthAlphaStart(object args){
			// args must be an object array. Element 0 is the player id, which int.Parse must be
			// able to read; element 1 is used by StealthAlpha as the float alpha.
			if (!(args is object[])) return;
			var list = (object[])args;
			if (transform.parent.parent.name.Equals(list[0])) {
				// The shader is switched on the parent object rather than on this renderer's own
				// object, and then on both weapons of the matching third-person player, so the
				// weapons fade with the body.
				BattleUtility.SetShader(transform.parent.gameObject, "MobileTransparent");

				//为武器系统添加保险,隐匿时使用队友也会看到武器为半透明
				ThirdPerson thirdPlayer=ThirdPlayerManager.Instance.getThirdPlayer(int.Parse(list[0].ToString()));
				if (thirdPlayer.leftWeapon!=null)
					BattleUtility.SetShader(thirdPlayer.leftWeapon, "MobileTransparent");
				if (thirdPlayer.rightWeapon!=null)
					BattleUtility.SetShader(thirdPlayer.rightWeapon, "MobileTransparent");
			}

		}
		[GenEventable("StealthAlphaEnd")]
		public void StealthAlphaEnd(object args){
			if (!(args is object[])) return;
			var list = (object[])args;
			if (transform.parent.parent.name.Equals(list[0])) {
				BattleUtility.SetShader(transform.parent.gameObject, "MobileDiffuse");
				
				//为武器系统添加保险,隐匿时使用队友也会看到武器为半透明
				ThirdPerson thirdPlayer=ThirdPlayerManager.Instance.getThirdPlayer(int.Parse(list[0].ToString()));
				if (thirdPlayer.leftWeapon!=null)
					BattleUtility.SetShader(thirdPlayer.leftWeapon, "MobileDiffuse");
				if (thirdPlayer.rightWeapon!=null)
					BattleUtility.SetShader(thirdPlayer.rightWeapon, "MobileDiffuse");
			}

		}
		[GenEventable("StealthAlpha")]
		public void StealthAlpha(object args){
			if (!(args is object[])) return;
			var list = (object[])args;
			if (transform.parent.parent.name.Equals(list[0])) {
				BattleUtility.SetShader(transform.parent.gameObject, "MobileTransparent");
				
				//为武器系统添加保险,隐匿时使用队友也会看到武器为半透明
				ThirdPerson thirdPlayer=ThirdPlayerManager.Instance.getThirdPlayer(int.Parse(list[0].ToString()));
				if (thirdPlayer.leftWeapon!=null)
					BattleUtility.SetShader(thirdPlayer.leftWeapon, "MobileTransparent");
				if (thirdPlayer.rightWeapon!=null)
					BattleUtility.SetShader(thirdPlayer.rightWeapon, "MobileTransparent");
				
				// The RGB of this renderer's first material is applied to every material of every
				// renderer under the player, except renderers named "Shadow"; only the alpha comes
				// from the event.
				Color c = skinRender.material.color;
				foreach (Renderer render in transform.parent.parent.GetComponentsInChildren<Renderer>())
				{
					foreach (Material material in render.materials)
					{
						if (render.gameObject.name != "Shadow") {
							material.color = new Color(c.r, c.g, c.b, (float)list[1]);
						}
						
					}
				}
			}

		}




        public void StartBlink()
        {
            // A call during a running blink is dropped, and the running sequence keeps the color
            // it was built with. For example, a green disarm request during a red blink still
            // shows red.
            if (!blinking)
                Blink();
        }

        void Blink()
        {
            blinking = true;
            Sequence colorSequence = DOTween.Sequence();
            // One pass takes 0.5 s to reach blinkColor and 0.5 s to return to ori. With three Yoyo
            // loops, the sequence runs about 3 s, then calls ResetColor once.
            colorSequence.Append(skinRender.material.DOColor(blinkColor, 0.5f));
            colorSequence.Append(skinRender.material.DOColor(ori, 0.5f));
            colorSequence.OnComplete(ResetColor);
            colorSequence.SetLoops(3,LoopType.Yoyo);
            colorSequence.SetEase(Ease.Linear);
            colorSequence.SetId(gameObject);


        }


        public void StopBlink()
        {
            // Kills the tweens tagged with this gameObject without running their completion, so
            // ResetColor does not run. The reset is repeated here instead.
            DOTween.Kill(gameObject, false);
            if (skinRender != null)
            {
                foreach (var mat in skinRender.materials)
                {
                    mat.color = ori;
                }
            }
            blinking = false;
        }

        void ResetColor()
        {
            if (skinRender != null)
            {
                foreach (var mat in skinRender.materials)
                {
                    mat.color = ori;
                }
            }
            blinking = false;
        }
			[GenEventable("DARKWEAPONDISSOLVEEFFECT")]
		public void Dissolve(object args)
		{
			if(transform.parent.parent != null && args is string && transform.parent.parent.name.Equals(args))
			{
				foreach (var mat in skinRender.materials)
				{
					// Tweens each material's "_DissolveTime" property to 1 over 2 seconds. This
					// tween is not tagged with the gameObject id.
					mat.DOFloat(1f, "_DissolveTime", 2);
				}
			}
		}
    }
}
