/*
 * Holds references to the UI components of one screen: a main panel, three buttons named gold,
 * elite and silver, a main energy effect image, and two startup-super buttons, one of them marked
 * as in preview. Each part is a virtual property over a private field with no initial value, so it
 * is null until assigned through its setter; buttons come as an Image, Button and GameObject
 * triple and display parts as an Image and GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using SSJJ.UI.View;

namespace SSJJ.UI.View
{
	public class WeaponStorageUIView : UIView
	{
		private Image _imgMainUI;
		public virtual Image imgMainUI {
			get{ return _imgMainUI; }
			set{ _imgMainUI = value; }
		}
		
		private GameObject _goMainUI;
		public virtual GameObject goMainUI {
			get{ return _goMainUI; }
			set{ _goMainUI = value; }
		}
		
		/// <summary>
		/// Gold, elite and silver are three separate triples; nothing here records which one is
		/// selected, so any choice among them is kept by the code that uses them.
		/// </summary>
		private Image _imgGoldBtn;
		public virtual Image imgGoldBtn {
			get{ return _imgGoldBtn; }
			set{ _imgGoldBtn = value; }
		}
		
		private Button _btnGoldBtn;
		public virtual Button btnGoldBtn {
			get{ return _btnGoldBtn; }
			set{ _btnGoldBtn = value; }
		}
		
		private GameObject _goGoldBtn;
		public virtual GameObject goGoldBtn {
			get{ return _goGoldBtn; }
			set{ _goGoldBtn = value; }
		}
		
		private Image _imgEliteBtn;
		public virtual Image imgEliteBtn {
			get{ return _imgEliteBtn; }
			set{ _imgEliteBtn = value; }
		}
		
		private Button _btnEliteBtn;
		public virtual Button btnEliteBtn {
			get{ return _btnEliteBtn; }
			set{ _btnEliteBtn = value; }
		}
		
		private GameObject _goEliteBtn;
		public virtual GameObject goEliteBtn {
			get{ return _goEliteBtn; }
			set{ _goEliteBtn = value; }
		}
		
		private Image _imgSilverBtn;
		public virtual Image imgSilverBtn {
			get{ return _imgSilverBtn; }
			set{ _imgSilverBtn = value; }
		}
		
		private Button _btnSilverBtn;
		public virtual Button btnSilverBtn {
			get{ return _btnSilverBtn; }
			set{ _btnSilverBtn = value; }
		}
		
		private GameObject _goSilverBtn;
		public virtual GameObject goSilverBtn {
			get{ return _goSilverBtn; }
			set{ _goSilverBtn = value; }
		}
		
		private Image _imgMainEnergyEffect;
		public virtual Image imgMainEnergyEffect {
			get{ return _imgMainEnergyEffect; }
			set{ _imgMainEnergyEffect = value; }
		}
		
		private GameObject _goMainEnergyEffect;
		public virtual GameObject goMainEnergyEffect {
			get{ return _goMainEnergyEffect; }
			set{ _goMainEnergyEffect = value; }
		}
		
		private Image _imgStartupSuperBtn;
		public virtual Image imgStartupSuperBtn {
			get{ return _imgStartupSuperBtn; }
			set{ _imgStartupSuperBtn = value; }
		}
		
		private Button _btnStartupSuperBtn;
		public virtual Button btnStartupSuperBtn {
			get{ return _btnStartupSuperBtn; }
			set{ _btnStartupSuperBtn = value; }
		}
		
		private GameObject _goStartupSuperBtn;
		public virtual GameObject goStartupSuperBtn {
			get{ return _goStartupSuperBtn; }
			set{ _goStartupSuperBtn = value; }
		}
		
		/// <summary>
		/// The in-preview startup-super button is a second triple, distinct from the one above, so
		/// a handler added to one does not fire for the other.
		/// </summary>
		private Image _imgStartupSuperBtnInPreview;
		public virtual Image imgStartupSuperBtnInPreview {
			get{ return _imgStartupSuperBtnInPreview; }
			set{ _imgStartupSuperBtnInPreview = value; }
		}
		
		private Button _btnStartupSuperBtnInPreview;
		public virtual Button btnStartupSuperBtnInPreview {
			get{ return _btnStartupSuperBtnInPreview; }
			set{ _btnStartupSuperBtnInPreview = value; }
		}
		
		private GameObject _goStartupSuperBtnInPreview;
		public virtual GameObject goStartupSuperBtnInPreview {
			get{ return _goStartupSuperBtnInPreview; }
			set{ _goStartupSuperBtnInPreview = value; }
		}
	}
}
