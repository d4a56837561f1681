/*
 * Floats a damage number upward from where it was hit. Play stores the event, resets the hint
 * through Init and writes the damage text. Each Update then raises the text one unit per frame
 * from its jittered start height and turns it to match the main camera. After fifty frames the
 * rise stops, and IsOutOfTime tells an owner the hint is done.
 */
using UnityEngine;
using SSJJ.Model.Entity;
using System;

public class DamageHint : MonoBehaviour
{

    TextMesh damageHintText = new TextMesh();

    private float curHeight = 0;
    /// <summary>
    /// Rise distance in world units. With speed 1 per frame, the hint climbs for 50 frames.
    /// </summary>
    private const int UpHeight = 50;
    private float  speed = 1;
    private bool isFinished = false;
    private ShowDamageEventEntity showDamageEventEntity;

    void Start()
    {
        damageHintText = this.GetComponent<TextMesh>();
        mainCamera = GameObject.FindWithTag("MainCamera");
        beginTime = DateTime.Now;
    }

    public int ID
    {
        get
        {
            return showDamageEventEntity == null ? 0 : showDamageEventEntity.ID;
        }
    }
    private GameObject mainCamera;
    private Vector3 originPos;

    public bool IsOutOfTime
    {
        get
        {
            return curHeight >= UpHeight;
        }
    }

    DateTime beginTime;
    void Update()
    {
        if (!isFinished)
        {
            if (curHeight < UpHeight)
            {
                curHeight += speed;
                damageHintText.transform.rotation = mainCamera.transform.rotation;
                damageHintText.transform.position = new Vector3(damageHintText.transform.position.x, originPos.y + curHeight, damageHintText.transform.position.z);
            }
            else
            {
                isFinished = true;
            }
        }
    }

    void Init()
    {
        damageHintText = this.GetComponent<TextMesh>();
        mainCamera = GameObject.FindWithTag("MainCamera");
        curHeight = 0;
        isFinished = false;
        System.Random rd = new System.Random();
        // rd.Next(-50, UpHeight) yields -50 to 49 on each axis, so hints from the same spot spread
        // apart. originPos is captured after this offset, so the climb starts from the shifted
        // point.
        damageHintText.transform.position += new Vector3(rd.Next(-50, UpHeight), rd.Next(-50, UpHeight), rd.Next(-50, UpHeight));
        originPos = new Vector3(damageHintText.transform.position.x, damageHintText.transform.position.y, damageHintText.transform.position.z);
    }

    public void Play(ShowDamageEventEntity showDamageEventEntity)
    {
        this.showDamageEventEntity = showDamageEventEntity;
        // Init fetches the TextMesh itself, so Play works even if it runs before Start.
        Init();
        damageHintText.text = showDamageEventEntity.Damage.ToString();
    }

}
