// Plain stand-in for the LeanTween library: it moves nothing and calls nothing back.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { easeShake, easeOutQuad }

public class LTDescr {
  public LTDescr setEase(LeanTweenType easeType) => this;
  public LTDescr setLoopClamp() => this;
  /// <summary>
  /// Repeats are ignored here, so a tween ends after one duration; LeanTween would run it again.
  /// </summary>
  public LTDescr setRepeat(int repeat) => this;
  public LTDescr setOnComplete(Action onComplete) => this;
  public LTDescr setOnUpdate(Action<float> onUpdate) => this;
  public LTDescr setTo(Vector3 to) => this;
}

public static class LeanTween {
  static Dictionary<GameObject, float> ends = new();

  public static bool isTweening(GameObject gameObject) => ends.TryGetValue(gameObject, out float end) && end > Time.time;

  public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time) => value(gameObject, 0, add, time);

  public static LTDescr value(GameObject gameObject, float from, float to, float time) {
    ends.TryGetValue(gameObject, out float end);
    ends[gameObject] = Math.Max(end, Time.time + time);
    return new LTDescr();
  }
}
