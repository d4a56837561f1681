// Stand-in for the iTween tweening plug-in (a Unity asset, not served by any package registry).
// Written from the calls the game makes: MoveTo, MoveAdd, ScaleTo, ColorTo, RotateAdd, LookTo,
// LookUpdate, FloatUpdate, ValueTo (with "onupdate"/"onupdatetarget" and "oncomplete"/"oncompletetarget"),
// Stop, Pause, Resume, Hash and the two ease types used. Each tween is an iTween component on the
// target that moves its value from the start to the end over "time" seconds (or at "speed" units a
// second) in Update, then removes itself.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInCubic
    }

    private enum Kind { Move, Scale, Color, Rotate, Look, Value }

    private Kind kind;
    private float duration;
    private float elapsed;
    /// <summary>
    /// A tween with no "easetype" runs linearly here, whereas iTween's own default ease is
    /// easeOutExpo.
    /// </summary>
    private EaseType ease = EaseType.linear;
    private bool paused;
    private Vector3 fromVector;
    private Vector3 toVector;
    private Color fromColor;
    private Color toColor;
    private object fromValue;
    private object toValue;
    private string onUpdate;
    private GameObject onUpdateTarget;
    private string onComplete;
    private GameObject onCompleteTarget;

    /// <summary>Builds the argument table from name, value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        // An odd trailing argument is dropped without a message, whereas iTween's Hash logs an
        // error and returns null for an odd count.
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 position = (Vector3)args["position"];
        Vector3 start = target.transform.position;
        iTween tween = Launch(target, Kind.Move, args, Vector3.Distance(start, position));
        tween.fromVector = start;
        tween.toVector = position;
    }

    public static void MoveAdd(GameObject target, Vector3 amount, float time)
    {
        MoveAdd(target, Hash("amount", amount, "time", time));
    }

    public static void MoveAdd(GameObject target, Hashtable args)
    {
        Vector3 amount = (Vector3)args["amount"];
        iTween tween = Launch(target, Kind.Move, args, amount.magnitude);
        tween.fromVector = target.transform.position;
        tween.toVector = target.transform.position + amount;
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        iTween tween = Launch(target, Kind.Scale, Hash("time", time), 0f);
        tween.fromVector = target.transform.localScale;
        tween.toVector = scale;
    }

    public static void ColorTo(GameObject target, Color color, float time)
    {
        iTween tween = Launch(target, Kind.Color, Hash("time", time), 0f);
        tween.fromColor = GetColor(target);
        tween.toColor = color;
    }

    public static void RotateAdd(GameObject target, Vector3 amount, float time)
    {
        iTween tween = Launch(target, Kind.Rotate, Hash("time", time), 0f);
        tween.fromVector = target.transform.eulerAngles;
        tween.toVector = target.transform.eulerAngles + amount;
    }

    public static void LookTo(GameObject target, Vector3 looktarget, float time)
    {
        iTween tween = Launch(target, Kind.Look, Hash("time", time), 0f);
        tween.fromVector = target.transform.eulerAngles;
        tween.toVector = LookAngles(target.transform, looktarget);
    }

    /// <summary>
    /// Called every frame: turns the target a step of Time.deltaTime / time toward "looktarget"
    /// (a Transform or a Vector3).
    /// </summary>
    public static void LookUpdate(GameObject target, Hashtable args)
    {
        object look = args["looktarget"];
        Vector3 point = look is Transform ? ((Transform)look).position : (Vector3)look;
        float time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        Vector3 from = target.transform.eulerAngles;
        Vector3 to = LookAngles(target.transform, point);
        float t = time <= 0f ? 1f : Mathf.Clamp01(Time.deltaTime / time);
        target.transform.eulerAngles = new Vector3(Mathf.LerpAngle(from.x, to.x, t), Mathf.LerpAngle(from.y, to.y, t), Mathf.LerpAngle(from.z, to.z, t));
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, Kind.Value, args, 0f);
        tween.fromValue = args["from"];
        tween.toValue = args["to"];
    }

    /// <summary>
    /// Called every frame: moves current toward target by speed times the frame's time, so it
    /// closes the gap gradually (RoomUI fades its grids in this way).
    /// </summary>
    public static float FloatUpdate(float current, float target, float speed)
    {
        return current + (target - current) * Mathf.Clamp01(speed * Time.deltaTime);
    }

    /// <summary>Ends every tween on the target without finishing it.</summary>
    public static void Stop(GameObject target)
    {
        if (target == null) return;
        foreach (iTween tween in target.GetComponents<iTween>())
            Destroy(tween);
    }

    public static void Pause(GameObject target)
    {
        if (target == null) return;
        foreach (iTween tween in target.GetComponents<iTween>())
            tween.paused = true;
    }

    public static void Resume(GameObject target)
    {
        if (target == null) return;
        foreach (iTween tween in target.GetComponents<iTween>())
            tween.paused = false;
    }

    private static iTween Launch(GameObject target, Kind kind, Hashtable args, float distance)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        // Only "time", "speed", "easetype" and the callback keys are read, so "delay", "looptype"
        // and the other iTween options have no effect here, and each tween starts at once and runs
        // one time.
        if (args.Contains("time"))
            tween.duration = Convert.ToSingle(args["time"]);
        else if (args.Contains("speed"))
            tween.duration = distance / Convert.ToSingle(args["speed"]);
        else
            tween.duration = 1f;
        if (args.Contains("easetype"))
            tween.ease = (EaseType)args["easetype"];
        tween.onUpdate = args["onupdate"] as string;
        tween.onUpdateTarget = (args["onupdatetarget"] as GameObject) ?? target;
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = (args["oncompletetarget"] as GameObject) ?? target;
        return tween;
    }

    private static Vector3 LookAngles(Transform transform, Vector3 point)
    {
        Vector3 saved = transform.eulerAngles;
        transform.LookAt(point);
        Vector3 angles = transform.eulerAngles;
        transform.eulerAngles = saved;
        return angles;
    }

    /// <summary>
    /// Only the target's own Graphic or Renderer is read and set, while iTween's ColorTo also tints
    /// the children unless "includechildren" is false.
    /// </summary>
    private static Color GetColor(GameObject target)
    {
        UnityEngine.UI.Graphic graphic = target.GetComponent<UnityEngine.UI.Graphic>();
        if (graphic != null) return graphic.color;
        Renderer renderer = target.GetComponent<Renderer>();
        if (renderer != null) return renderer.material.color;
        return Color.white;
    }

    private static void SetColor(GameObject target, Color color)
    {
        UnityEngine.UI.Graphic graphic = target.GetComponent<UnityEngine.UI.Graphic>();
        if (graphic != null) { graphic.color = color; return; }
        Renderer renderer = target.GetComponent<Renderer>();
        if (renderer != null) renderer.material.color = color;
    }

    private static void Send(GameObject target, string method, object value)
    {
        if (target == null || string.IsNullOrEmpty(method)) return;
        foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
        {
            if (behaviour == null) continue;
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null) continue;
            info.Invoke(behaviour, info.GetParameters().Length == 0 ? null : new object[] { value });
        }
    }

    private float Eased(float t)
    {
        return ease == EaseType.easeInCubic ? t * t * t : t;
    }

    private void Apply(float t)
    {
        float e = Eased(t);
        switch (kind)
        {
            case Kind.Move:
                transform.position = Vector3.Lerp(fromVector, toVector, e);
                break;
            case Kind.Scale:
                transform.localScale = Vector3.Lerp(fromVector, toVector, e);
                break;
            case Kind.Rotate:
                transform.eulerAngles = Vector3.Lerp(fromVector, toVector, e);
                break;
            case Kind.Look:
                transform.eulerAngles = new Vector3(Mathf.LerpAngle(fromVector.x, toVector.x, e), Mathf.LerpAngle(fromVector.y, toVector.y, e), Mathf.LerpAngle(fromVector.z, toVector.z, e));
                break;
            case Kind.Color:
                SetColor(gameObject, Color.Lerp(fromColor, toColor, e));
                break;
            case Kind.Value:
                float from = Convert.ToSingle(fromValue);
                float to = Convert.ToSingle(toValue);
                float value = from + (to - from) * e;
                // The value goes out in the type of "from", e.g. an int blood value as an int.
                object sent = fromValue is int ? (object)(int)Math.Round(value) : value;
                Send(onUpdateTarget, onUpdate, sent);
                break;
        }
    }

    void Update()
    {
        if (paused) return;
        elapsed += Time.deltaTime;
        float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
        Apply(t);
        if (t >= 1f)
        {
            Destroy(this);
            Send(onCompleteTarget, onComplete, null);
        }
    }
}
