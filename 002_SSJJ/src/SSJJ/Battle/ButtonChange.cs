/*
 * Gives a battle-screen button press feedback and three events: press, long press and release.
 * Awake stores the starting colour of every Image on the object and its children. OnPointerDown
 * shrinks and dims the button, and OnPointerUp restores it, so the two handlers share scale,
 * Alphaflag and color. Buttons with known object names take their size and opacity from
 * BattleConfig and tint only their own Image; every other button darkens all of its child Images.
 * A long press is found by a delayed checkTime call, which raises its event only if no release has
 * cleared downflag first.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SSJJ.Battle
{
	/// <summary>
	/// 战斗界面的按钮显示事件挂载
	/// </summary>
	public class ButtonChange : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{

		/// <summary>
		/// Set on each press and applied again on release, so it holds the resting size between the
		/// two handlers. For the named buttons it becomes the BattleConfig value, not the previous
		/// local scale.
		/// </summary>
		public float scale = 1.0f;
		public float alpha = 1.0f;
		/// <summary>
		/// Set on press only for the named buttons and cleared on release. It decides whether
		/// release restores one white Image with the config alpha or every stored child colour.
		/// </summary>
		bool Alphaflag = false;
		/// <summary>
		/// Each event object exists from construction, so the handlers call Invoke without a null
		/// check unless a setter has assigned null.
		/// </summary>
		SSJJ.UI.PressDownEvent m_OnPress = new SSJJ.UI.PressDownEvent();
		SSJJ.UI.PressDownEvent m_OnLongPress = new SSJJ.UI.PressDownEvent();
		SSJJ.UI.PressDownEvent m_OnUp = new SSJJ.UI.PressDownEvent();
		/// <summary>
		/// Holds 1 between a press and either its release or the long-press timeout. Whichever
		/// comes first clears it, so onLongPress fires at most once per press.
		/// </summary>
		int downflag = 0;

		//长按计时时间
		public float delayTime = 0.5f;

        /// <summary>
        /// When false, press and release skip every visual change but still raise the events and
        /// run the long-press timer.
        /// </summary>
        public bool effectFlag = true;
		/// <summary>
		/// Parallel to color: color[i] is the colour that img[i] had when captured, and release
		/// puts it back.
		/// </summary>
		UnityEngine.UI.Image[] img;
		public Color[] color;
		
		public void Awake(){
			img = GetComponentsInChildren<Image> ();
			// An array already set in the inspector is kept when it is long enough, and its
			// entries are overwritten with the current Image colours.
			if(color == null || color.Length < img.Length)
				color = new Color[img.Length];
			for(int i=0;i<img.Length;i++){
				color[i] = new Color(img[i].color.r,img[i].color.g,img[i].color.b,img[i].color.a);
			}
		}
		
		public void OnEnable(){
		}
		
		public void OnDisable(){
		}

		/// <summary>
		/// Assigning a new event object drops the listeners attached to the old one.
		/// </summary>
		public SSJJ.UI.PressDownEvent onPress {
			get { return m_OnPress; }
			set { m_OnPress = value; }
		}
		
		public SSJJ.UI.PressDownEvent onUp {
			get { return m_OnUp; }
			set { m_OnUp = value; }
		}
		
		public SSJJ.UI.PressDownEvent onLongPress {
			get { return m_OnLongPress; }
			set { m_OnLongPress = value; }
		}

		
		/// <summary>
		/// 接触屏幕事件
		/// </summary>
		public void OnPointerDown(PointerEventData pe)
		{
            if (effectFlag)
            {
                if (color == null)
                {
                    color = new Color[img.Length];
                    for (int i = 0; i < img.Length; i++)
                    {
                        color[i] = new Color(img[i].color.r, img[i].color.g, img[i].color.b, img[i].color.a);
                    }
                }

                // The default resting size is the current x scale, and the name chain below
                // overrides it. Release sets all three axes to this one value.
                scale = transform.localScale.x;
                // Matches the exact GameObject name, so a renamed button falls through to the
                // generic darkening path.
                if (this.gameObject.name.Equals("FireButton_1"))
                {
                    scale = BattleConfig.ButtonFireScale;
                    alpha = BattleConfig.ButtonFireAlpha;
                    Alphaflag = true;
                }
                else if (this.gameObject.name.Equals("FireButtonPrecise_Aim"))
                {
                    scale = BattleConfig.ButtonFirePreciseScale;
                    alpha = BattleConfig.ButtonFirePreciseAlpha;
                    Alphaflag = true;
                }
                else if (this.gameObject.name.Equals("FireButtonPrecise_Fire"))
                {
                    scale = BattleConfig.ButtonFirePreciseScale;
                    alpha = BattleConfig.ButtonFirePreciseAlpha;
                    Alphaflag = true;
                }
                else if (this.gameObject.name.Equals("FireButton_Bomb"))
                {
                    scale = BattleConfig.ButtonFireScale;
                    alpha = BattleConfig.ButtonFireAlpha;
                    Alphaflag = true;
                }
                else if (this.gameObject.name.Equals("ButtonBag"))
                {
                    scale = BattleConfig.ButtonSwitchScale;
                    alpha = BattleConfig.ButtonSwitchAlpha;
                    Alphaflag = true;
                }
                else if (this.gameObject.name.Equals("ButtonSwitch"))
                {
                    scale = BattleConfig.ButtonSwitchScale;
                    alpha = BattleConfig.ButtonSwitchAlpha;
                    Alphaflag = true;
                }
                else if (this.gameObject.name.Equals("ButtonReload"))
                {
                    scale = BattleConfig.ButtonReloadScale;
                    alpha = BattleConfig.ButtonReloadAlpha;
                    Alphaflag = true;
                }
                else if (this.gameObject.name.Equals("ButtonJump"))
                {
                    scale = BattleConfig.ButtonJumpScale;
                    alpha = BattleConfig.ButtonJumpAlpha;
                    Alphaflag = true;
                }
                else if (this.gameObject.name.Equals("ButtonSquat"))
                {
                    scale = BattleConfig.ButtonDuckScale;
                    alpha = BattleConfig.ButtonDuckAlpha;
                    Alphaflag = true;
                }
                else if (this.gameObject.name.Equals("ImageSquat")) //下蹲UI
                {
                    scale = BattleConfig.ButtonDuckScale;
                    alpha = BattleConfig.ButtonDuckAlpha;
                    Alphaflag = true;
                }
                else if (this.gameObject.name.Equals("ButtonBomb"))
                {
                    scale = BattleConfig.ButtonBombScale;
                    alpha = BattleConfig.ButtonBombAlpha;
                    Alphaflag = true;
                }

                // The pressed size is 95% of the resting size; for example, scale 1.0 gives 0.95
                // on every axis.
                transform.localScale = Vector3.one * scale * 0.95f;
                if (Alphaflag)
                {
                    // Named buttons turn white at 80% of their configured alpha, so 0.6 becomes
                    // 0.48. Only this object's own Image changes.
                    GetComponent<Image>().color = new Color(1, 1, 1, alpha * 0.8f);
                }
                else
                {
                    int i = 0;
                    for (i = 0; i < img.Length; i++)
                    {
                        // Multiplying a Color also scales its alpha, so the original alpha is put
                        // back and only RGB darkens: (1, 0.5, 0.5, 1) becomes (0.8, 0.4, 0.4, 1).
                        Color c = color[i] * 0.8f;
                        img[i].color = new Color(c.r, c.g, c.b, color[i].a);
                    }
                }
            }
            downflag = 1;
            // Cancelling first stops a timer left from an earlier press from ending this one too
            // soon. Invoke looks up the method by name, so renaming checkTime stops long presses
            // without any error.
            CancelInvoke("checkTime");
            Invoke("checkTime",delayTime);
            // onPress fires on every press, before any long press. onUp still fires on release
            // after a long press.
            onPress.Invoke();
		}
		
		/// <summary>
		/// 离开屏幕事件
		/// </summary>
		public void OnPointerUp(PointerEventData pe)
		{
 
            if (effectFlag)
            {
                transform.localScale = Vector3.one * scale;

                if (Alphaflag)
                {
                    // Reads the same config alpha the press used, so the button returns to its
                    // full configured opacity.
                    if (this.gameObject.name.Equals("FireButton_1"))
                    {
                        alpha = BattleConfig.ButtonFireAlpha;
                    }
                    else if (this.gameObject.name.Equals("FireButtonPrecise_Aim"))
                    {
                        alpha = BattleConfig.ButtonFirePreciseAlpha;
                    }
                    else if (this.gameObject.name.Equals("FireButtonPrecise_Fire"))
                    {
                        alpha = BattleConfig.ButtonFirePreciseAlpha;
                    }
                    else if (this.gameObject.name.Equals("FireButton_Bomb"))
                    {
                        alpha = BattleConfig.ButtonFireAlpha;
                    }
                    else if (this.gameObject.name.Equals("ButtonBag"))
                    {
                        alpha = BattleConfig.ButtonSwitchAlpha;
                    }
                    else if (this.gameObject.name.Equals("ButtonSwitch"))
                    {
                        alpha = BattleConfig.ButtonSwitchAlpha;
                    }
                    else if (this.gameObject.name.Equals("ButtonReload"))
                    {
                        alpha = BattleConfig.ButtonReloadAlpha;
                    }
                    else if (this.gameObject.name.Equals("ButtonJump"))
                    {
                        alpha = BattleConfig.ButtonJumpAlpha;
                    }
                    else if (this.gameObject.name.Equals("ButtonSquat"))
                    {
                        alpha = BattleConfig.ButtonDuckAlpha;
                    }
                    else if (this.gameObject.name.Equals("ImageSquat")) //下蹲UI
                    {
                        alpha = BattleConfig.ButtonDuckAlpha;
                    }
                    else if (this.gameObject.name.Equals("ButtonBomb"))
                    {
                        alpha = BattleConfig.ButtonBombAlpha;
                    }
                    GetComponent<Image>().color = new Color(1, 1, 1, alpha);
                    Alphaflag = false;
                }
                else
                {
                    for (int i = 0; i < img.Length; i++)
                    {
                        img[i].color = color[i];
                    }
                }
            }
  
            // Clearing the flag makes the still-pending checkTime do nothing, which is how a short
            // tap avoids a long press.
            if (downflag == 1)
            {
                downflag = 0;
            }
            onUp.Invoke();
		}

		void checkTime()
		{
			// Passes only if no release came within delayTime, which is 0.5 seconds by default.
			if (downflag == 1){
				downflag = 0;
				onLongPress.Invoke();
			}
		}
	}
}
