// Stands in for the iTween add-on: one iTween component per tween on the tweened object, run on
// the engine's simulated clock in Update. Keys read: x, y, z, position, scale, path, time, delay,
// easetype, islocal, from, to (floats), onupdate(target) of value tweens, oncomplete(target, params).
// Eases: every listed EaseType follows its curve; every call names one.
// A path is followed in straight lines from the current position through its points.
// A new tween of the same kind (move, scale, rotate, value) on an object replaces the running one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInQuad,
        easeOutQuad,
        easeInBack,
        easeOutBack
    }

    private const string KindMove = "move";
    private const string KindScale = "scale";
    private const string KindRotate = "rotate";
    private const string KindValue = "value";

    private string _kind;
    private Hashtable _args;
    private float _time;
    private float _delay;
    private EaseType _easeType;
    private bool _isLocal;
    private float _elapsed;
    private bool _begun;
    private bool _stopped;

    private Vector3 _fromVector;
    private Vector3 _toVector;
    private List<Vector3> _pathPoints;

    #region Static API

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, KindMove);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, KindScale);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, KindRotate);
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, KindValue);
    }

    /// <summary>
    /// Stops and removes every tween on the target (not on its children).
    /// </summary>
    public static void Stop(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>())
        {
            tween.Kill();
        }
    }

    private static void Launch(GameObject target, Hashtable args, string kind)
    {
        foreach (var old in target.GetComponents<iTween>())
        {
            if (old._kind == kind)
            {
                old.Kill();
            }
        }

        var tween = target.AddComponent<iTween>();
        tween._kind = kind;
        tween._args = args;
        tween._time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween._delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween._easeType = (EaseType)args["easetype"];
        tween._isLocal = args.Contains("islocal") && (bool)args["islocal"];
    }

    #endregion

    #region Running

    private void Kill()
    {
        _stopped = true;
        Destroy(this);
    }

    private void Update()
    {
        if (_stopped || _args == null)
        {
            return;
        }

        _elapsed += Time.deltaTime;
        if (_elapsed < _delay)
        {
            return;
        }
        if (!_begun)
        {
            _begun = true;
            Begin();
        }

        float percent = _time > 0f ? Mathf.Clamp((_elapsed - _delay) / _time, 0f, 1f) : 1f;
        Apply(Ease(_easeType, percent));

        if (percent >= 1f)
        {
            _stopped = true;
            if (_args.Contains("oncomplete"))
            {
                SendTo((string)_args["oncomplete"], TargetOf("oncompletetarget"), _args["oncompleteparams"]);
            }
            Destroy(this);
        }
    }

    /// <summary>
    /// Takes the start values when the delay is over, as iTween does.
    /// </summary>
    private void Begin()
    {
        if (_kind == KindMove)
        {
            _fromVector = _isLocal ? transform.localPosition : transform.position;
            if (_args.Contains("path"))
            {
                _pathPoints = new List<Vector3> { _fromVector };
                foreach (var point in (Transform[])_args["path"])
                {
                    _pathPoints.Add(_isLocal ? point.localPosition : point.position);
                }
            }
            else
            {
                _toVector = TargetVector("position", _fromVector);
            }
        }
        else if (_kind == KindScale)
        {
            _fromVector = transform.localScale;
            _toVector = TargetVector("scale", _fromVector);
        }
        else if (_kind == KindRotate)
        {
            _fromVector = transform.eulerAngles;
            var to = TargetVector("rotation", _fromVector);
            // Each angle turns the short way round.
            _toVector = new Vector3(_fromVector.x + Mathf.DeltaAngle(_fromVector.x, to.x),
                _fromVector.y + Mathf.DeltaAngle(_fromVector.y, to.y),
                _fromVector.z + Mathf.DeltaAngle(_fromVector.z, to.z));
        }
    }

    private void Apply(float eased)
    {
        if (_kind == KindValue)
        {
            if (_args.Contains("onupdate"))
            {
                SendTo((string)_args["onupdate"], TargetOf("onupdatetarget"), LerpValue(_args["from"], _args["to"], eased));
            }
            return;
        }

        Vector3 value = _pathPoints != null ? PointOnPath(eased) : _fromVector + (_toVector - _fromVector) * eased;
        if (_kind == KindMove)
        {
            if (_isLocal)
            {
                transform.localPosition = value;
            }
            else
            {
                transform.position = value;
            }
        }
        else if (_kind == KindScale)
        {
            transform.localScale = value;
        }
        else
        {
            transform.eulerAngles = value;
        }
    }

    #endregion

    #region Helpers

    /// <summary>
    /// The end vector from a Vector3 under key, else from the x, y, z keys over current.
    /// </summary>
    private Vector3 TargetVector(string key, Vector3 current)
    {
        if (_args.Contains(key))
        {
            return (Vector3)_args[key];
        }

        return new Vector3(
            _args.Contains("x") ? Convert.ToSingle(_args["x"]) : current.x,
            _args.Contains("y") ? Convert.ToSingle(_args["y"]) : current.y,
            _args.Contains("z") ? Convert.ToSingle(_args["z"]) : current.z);
    }

    private Vector3 PointOnPath(float eased)
    {
        float percent = Mathf.Clamp(eased, 0f, 1f);
        float total = 0f;
        for (int i = 1; i < _pathPoints.Count; i++)
        {
            total += Vector3.Distance(_pathPoints[i - 1], _pathPoints[i]);
        }

        float left = total * percent;
        for (int i = 1; i < _pathPoints.Count; i++)
        {
            float segment = Vector3.Distance(_pathPoints[i - 1], _pathPoints[i]);
            if (segment > 0f && left <= segment)
            {
                return _pathPoints[i - 1] + (_pathPoints[i] - _pathPoints[i - 1]) * (left / segment);
            }
            left -= segment;
        }
        return _pathPoints[_pathPoints.Count - 1];
    }

    private GameObject TargetOf(string key)
    {
        return _args.Contains(key) ? (GameObject)_args[key] : gameObject;
    }

    private static object LerpValue(object from, object to, float t)
    {
        float f = Convert.ToSingle(from);
        return f + (Convert.ToSingle(to) - f) * t;
    }

    private static float Ease(EaseType type, float t)
    {
        const float back = 1.70158f;
        switch (type)
        {
            case EaseType.easeInQuad:
                return t * t;
            case EaseType.easeOutQuad:
                return t * (2f - t);
            case EaseType.easeInBack:
                return t * t * ((back + 1f) * t - back);
            case EaseType.easeOutBack:
                t -= 1f;
                return t * t * ((back + 1f) * t + back) + 1f;
            default:
                return t;
        }
    }

    /// <summary>
    /// Calls the method by name (private too) on the target's scripts, as iTween does through
    /// SendMessage without a required receiver.
    /// </summary>
    private static void SendTo(string method, GameObject target, object argument)
    {
        if (target != null)
        {
            target.SendMessage(method, argument, SendMessageOptions.DontRequireReceiver);
        }
    }

    #endregion
}
