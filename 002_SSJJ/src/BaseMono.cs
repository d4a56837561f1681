/*
 * Forwards Unity's lifecycle callbacks to overridable hooks. Awake caches the transform before
 * onAwake, and onStart always runs. The three per-frame hooks run only after Init has set IsInit,
 * and only while IsPause is false. OnDestroy calls the hook, then clears IsInit.
 */
using UnityEngine;


public class BaseMono : MonoBehaviour
{
    bool IsInit = false;
    public bool IsPause = false;
    protected Transform MyTrans;
    public virtual void onAwake(){}
    public virtual void onStart(){}

    public virtual void onFixedUpdate() { }
    public virtual void onUpdate() { }
    public virtual void onLateUpdate() { }
    public virtual void onDestroy() { }

    /// <summary>
    /// Overrides must call base.Init, or the per-frame hooks never run.
    /// </summary>
    public virtual void Init() 
    {
        IsInit = true;
    }
    

    void Awake()
    {
        MyTrans =transform;
        onAwake();
    }
    void Start()
    {
        onStart();
    }

    void FixedUpdate()
    {
        if (!IsInit ||IsPause) return;
        onFixedUpdate();
    }

    void Update()
    {
        if (!IsInit || IsPause) return;
        onUpdate();
    }

    void LateUpdate()
    {
        if (!IsInit || IsPause) return;
        onLateUpdate();
    }

    void OnDestroy()
    {
        onDestroy();
        IsInit = false;
    }
}
