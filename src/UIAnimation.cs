/*
 * Small UI animations that combine, each run as a coroutine through DoAnimation. Groups start
 * their members side by side, and sequences run them one after another. Two wrappers run a given
 * coroutine or action. Tweens move a RectTransform's size, local position or CanvasGroup alpha in
 * a straight line over a duration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIAnimation {
    public abstract IEnumerator DoAnimation();
}

/// <summary>Animations played together; ends when all have</summary>
public class UIAnim_Group : UIAnimation {
    protected readonly List<UIAnimation> mAnimations = new List<UIAnimation>();

    public void AddAnimation(UIAnimation pAnimation) {
        mAnimations.Add(pAnimation);
    }

    public override IEnumerator DoAnimation() {
        // Every member starts at once on the application's MonoBehaviour, so they advance in
        // parallel; waiting on each in turn then ends the group with its slowest member.
        List<Coroutine> lRunning = mAnimations.ConvertAll(a => BaseApplication.GetInstance().StartCoroutine(a.DoAnimation()));
        foreach (Coroutine lCoroutine in lRunning) {
            yield return lCoroutine;
        }
    }
}

/// <summary>Animations played one after another</summary>
public class UIAnim_Sequence : UIAnim_Group {
    public override IEnumerator DoAnimation() {
        foreach (UIAnimation lAnimation in mAnimations) {
            // Yielding the nested enumerator runs it to its end before the next one begins.
            yield return lAnimation.DoAnimation();
        }
    }
}

public class UIAnim_CallCoroutine : UIAnimation {
    private readonly IEnumerator mCoroutine;

    public UIAnim_CallCoroutine(IEnumerator pCoroutine) {
        mCoroutine = pCoroutine;
    }

    public override IEnumerator DoAnimation() {
        // The wrapped enumerator is used up by one run, so running this animation again yields
        // nothing.
        yield return mCoroutine;
    }
}

public class UIAnim_CallAction : UIAnimation {
    private readonly Action mAction;

    public UIAnim_CallAction(Action pAction) {
        mAction = pAction;
    }

    public override IEnumerator DoAnimation() {
        mAction();
        yield break;
    }
}

/// <summary>Base of the animations that go linearly from the current value to a target over a duration</summary>
public abstract class UIAnim_Tween : UIAnimation {
    private readonly float mDuration;

    /// <summary>Takes the current value; returns what sets the value at a ratio of the way to the target</summary>
    private readonly Func<Action<float>> mBegin;

    protected UIAnim_Tween(float pDuration, Func<Action<float>> pBegin) {
        mDuration = pDuration;
        mBegin = pBegin;
    }

    public override IEnumerator DoAnimation() {
        // The start value is read here, when the animation begins, not when it is built.
        Action<float> lApply = mBegin();
        // With 0.02 s frames and a duration of 0.1, ratios near 0, 0.2, 0.4, 0.6 and 0.8 come one
        // a frame, then exactly 1; a zero duration just sets the target.
        for (float lTime = 0; lTime < mDuration; lTime += Time.deltaTime) {
            lApply(lTime / mDuration);
            yield return null;
        }
        lApply(1);
    }
}

public class UIAnim_ChangeSize : UIAnim_Tween {
    public UIAnim_ChangeSize(float pDuration, RectTransform pTarget, Vector2 pSize) : base(pDuration, () => {
        Vector2 lFrom = pTarget.sizeDelta;
        return t => pTarget.sizeDelta = Vector2.Lerp(lFrom, pSize, t);
    }) {
    }
}

public class UIAnim_GoToPosition : UIAnim_Tween {
    public UIAnim_GoToPosition(float pDuration, RectTransform pTarget, Vector3 pPosition) : base(pDuration, () => {
        Vector3 lFrom = pTarget.localPosition;
        return t => pTarget.localPosition = Vector3.Lerp(lFrom, pPosition, t);
    }) {
    }
}

/// <summary>Changes the alpha of the CanvasGroup of the target</summary>
public class UIAnim_ChangeAlphaGroup : UIAnim_Tween {
    public UIAnim_ChangeAlphaGroup(float pDuration, RectTransform pTarget, float pAlpha) : base(pDuration, () => {
        CanvasGroup lGroup = pTarget.GetComponent<CanvasGroup>();
        float lFrom = lGroup.alpha;
        return t => lGroup.alpha = lFrom + (pAlpha - lFrom) * t;
    }) {
    }
}
