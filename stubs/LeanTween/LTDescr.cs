// Stands in for LeanTween's tween descriptor: what to tween, for how long, with the chained
// settings. One ping-pong loop goes there and back; with no count it never ends.
using System;
using UnityEngine;

public class LTDescr
{
    internal enum TweenAction
    {
        Scale,
        Move,
        MoveLocal,
        MoveLocalX,
        MoveLocalY,
        RotateZ
    }

    private readonly TweenAction _action;
    private readonly Vector3 _to;
    private readonly float _time;
    private Vector3 _from;
    private float _delay;
    private float _passed;
    private bool _started;
    private LeanTweenType _ease = LeanTweenType.linear;
    private bool _pingPong;
    // Round trips for a ping-pong; below zero: endless.
    private int _loops;
    private Action _onComplete;

    internal LTDescr(GameObject target, TweenAction action, Vector3 to, float time)
    {
        Target = target;
        _action = action;
        _to = to;
        _time = time;
    }

    internal GameObject Target { get; private set; }

    public LTDescr setEase(LeanTweenType ease)
    {
        _ease = ease;
        return this;
    }

    public LTDescr setLoopPingPong()
    {
        return setLoopPingPong(-1);
    }

    public LTDescr setLoopPingPong(int loops)
    {
        _pingPong = true;
        _loops = loops;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        _delay = delay;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        _onComplete = onComplete;
        return this;
    }

    /// <summary>
    /// Advances the tween; true when it has finished.
    /// </summary>
    internal bool Step(float deltaTime)
    {
        if (_delay > 0f)
        {
            _delay -= deltaTime;
            if (_delay > 0f)
            {
                return false;
            }
            deltaTime = -_delay;
        }
        if (!_started)
        {
            // The start value is taken when the delay is over.
            _started = true;
            _from = Read();
            if (_action == TweenAction.RotateZ)
            {
                _from = new Vector3(_to.x - Mathf.DeltaAngle(_from.x, _to.x), 0f, 0f);
            }
        }

        _passed += deltaTime;
        if (!_pingPong)
        {
            if (_time <= 0f || _passed >= _time)
            {
                Write(_to);
                return true;
            }
            Write(Lerp(_passed / _time));
            return false;
        }

        if (_time <= 0f || (_loops >= 0 && _passed >= _time * 2f * _loops))
        {
            Write(_from);
            return true;
        }
        int leg = (int)(_passed / _time);
        float part = _passed / _time - leg;
        Write(Lerp(leg % 2 == 0 ? part : 1f - part));
        return false;
    }

    internal void Complete()
    {
        if (_onComplete != null)
        {
            _onComplete();
        }
    }

    private Vector3 Lerp(float t)
    {
        return _from + (_to - _from) * Ease(t);
    }

    private float Ease(float t)
    {
        const float back = 1.70158f;
        switch (_ease)
        {
            case LeanTweenType.easeInBack:
                return t * t * ((back + 1f) * t - back);
            case LeanTweenType.easeOutBack:
                t -= 1f;
                return t * t * ((back + 1f) * t + back) + 1f;
            default:
                return t;
        }
    }

    private Vector3 Read()
    {
        var t = Target.transform;
        switch (_action)
        {
            case TweenAction.Scale:
                return t.localScale;
            case TweenAction.Move:
                return t.position;
            case TweenAction.MoveLocal:
                return t.localPosition;
            case TweenAction.MoveLocalX:
                return new Vector3(t.localPosition.x, 0f, 0f);
            case TweenAction.MoveLocalY:
                return new Vector3(t.localPosition.y, 0f, 0f);
            default:
                return new Vector3(t.localEulerAngles.z, 0f, 0f);
        }
    }

    private void Write(Vector3 value)
    {
        var t = Target.transform;
        switch (_action)
        {
            case TweenAction.Scale:
                t.localScale = value;
                break;
            case TweenAction.Move:
                t.position = value;
                break;
            case TweenAction.MoveLocal:
                t.localPosition = value;
                break;
            case TweenAction.MoveLocalX:
                t.localPosition = new Vector3(value.x, t.localPosition.y, t.localPosition.z);
                break;
            case TweenAction.MoveLocalY:
                t.localPosition = new Vector3(t.localPosition.x, value.x, t.localPosition.z);
                break;
            default:
                var euler = t.localEulerAngles;
                t.localEulerAngles = new Vector3(euler.x, euler.y, value.x);
                break;
        }
    }
}
