using UnityEngine;

namespace SSJJ.Sound {
    //按钮的音效表示
    //ver:2014/1/1
    public enum BtnSounds { Back, Close, Equip, MainClick, Map, Mastery, Model, Shop, Tab, UnEquip }
}
