// Stands in for the LeanTween add-on: the tweens the scripts start, run on the engine's simulated
// clock by one hidden runner object (kept across level loads). A tween whose object is destroyed
// is dropped. Eases: linear, easeInBack and easeOutBack follow their curves. rotateZ turns the
// short way round.
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
    private static readonly List<LTDescr> _tweens = new List<LTDescr>();
    private static Runner _runner;

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(gameObject, LTDescr.TweenAction.Scale, to, time));
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(gameObject, LTDescr.TweenAction.Move, to, time));
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(gameObject, LTDescr.TweenAction.MoveLocal, to, time));
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(gameObject, LTDescr.TweenAction.MoveLocalX, new Vector3(to, 0f, 0f), time));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(gameObject, LTDescr.TweenAction.MoveLocalY, new Vector3(to, 0f, 0f), time));
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(gameObject, LTDescr.TweenAction.RotateZ, new Vector3(to, 0f, 0f), time));
    }

    /// <summary>
    /// Stops every tween of the object where it is; no onComplete is called.
    /// </summary>
    public static void cancel(GameObject gameObject)
    {
        _tweens.RemoveAll(t => t.Target == gameObject);
    }

    private static LTDescr Add(LTDescr tween)
    {
        if (_runner == null)
        {
            // A fresh engine (or the first tween): tweens left from before have no objects any more.
            _tweens.Clear();
            var go = new GameObject("LeanTween");
            Object.DontDestroyOnLoad(go);
            _runner = go.AddComponent<Runner>();
        }
        _tweens.Add(tween);
        return tween;
    }

    private static void UpdateAll(float deltaTime)
    {
        foreach (var tween in _tweens.ToArray())
        {
            if (!_tweens.Contains(tween))
            {
                continue;
            }
            if (tween.Target == null)
            {
                _tweens.Remove(tween);
                continue;
            }
            if (tween.Step(deltaTime))
            {
                _tweens.Remove(tween);
                tween.Complete();
            }
        }
    }

    private class Runner : MonoBehaviour
    {
        private void Update()
        {
            UpdateAll(Time.deltaTime);
        }
    }
}
