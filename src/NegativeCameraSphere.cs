/*
 * Grows two sphere transforms from zero to a shared target scale along an outQuad curve, each in
 * its own coroutine, driven by chained setter calls. DoScale sets the target size and starts the
 * first sphere; DoSecondScale starts the second, which reads that same targetSize each frame, then
 * calls the completion action and hides and zeroes both. Both run on scaled or unscaled time, as
 * chosen by SetUpdate.
 */
using System.Collections;
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;


public class NegativeCameraSphere : MonoBehaviour
{
	[SerializeField]
	Transform firstSphere;
	[SerializeField]
	Transform secondSphere;

	Action OnCompletedAction;

	bool isUnscaleTime = false;

	float delayTime = 0f;
	float durationTime = 0f;
	float secondDelayTime = 0f;
	float secondDurationTime = 0f;
	float targetSize = 1;

	void OnEnable()
	{
		firstSphere.gameObject.SetActive(false);
		secondSphere.gameObject.SetActive(false);

		firstSphere.localScale = Vector3.zero;
		secondSphere.localScale = Vector3.zero;

		delayTime = 0f;
		secondDelayTime = 0f;
	}

	public NegativeCameraSphere SetUpdate(bool isUnscaled)
	{
		isUnscaleTime = isUnscaled;
		return this;
	}
	public NegativeCameraSphere DoScale(float size, float duration)
	{
		targetSize = size;
		durationTime = duration;
		StartCoroutine(Scale());

		return this;
	}
	public NegativeCameraSphere DoSecondScale(float duration)
	{
		secondDurationTime = duration;
		StartCoroutine(SecondScale());

		return this;
	}

	public NegativeCameraSphere SetDelay(float time)
	{
		delayTime = time;
		return this;
	}
	public NegativeCameraSphere SetSecondDelay(float time)
	{
		secondDelayTime = time;
		return this;
	}

	public NegativeCameraSphere OnCompleted(Action action)
	{
		OnCompletedAction = action;
		return this;
	}

	IEnumerator Scale()
	{
		// Waiting one frame lets a SetDelay chained after DoScale still take effect, since
		// delayTime is read only after this.
		yield return null;
		if (delayTime != 0)
		{
			if (isUnscaleTime)
				yield return new WaitForSecondsRealtime(delayTime);
			else
				yield return new WaitForSeconds(delayTime);
		}
		float t = 0f;
		float time = durationTime;

		AnimationCurve curve = MyAnimationCurve.Instance.outQuad;
		firstSphere.gameObject.SetActive(true);

		while (true)
		{
			t += isUnscaleTime ? Time.unscaledDeltaTime : Time.deltaTime;
			float v = t / time;
			float curveValue = curve.Evaluate(v);
			float size = Mathf.LerpUnclamped(0, targetSize, curveValue);
			firstSphere.localScale = Vector3.one * size;
			// The scale is written before this check, so the final frame lands on or past the end
			// of the curve.
			if (t >= time)
				break;
			yield return null;
		}
	}

	IEnumerator SecondScale()
	{
		// Read without a frame's wait, so SetSecondDelay must be called before DoSecondScale.
		if (secondDelayTime > 0)
		{
			if (isUnscaleTime)
				yield return new WaitForSecondsRealtime(secondDelayTime);
			else
				yield return new WaitForSeconds(secondDelayTime);
		}
		float t = 0f;
		float time = secondDurationTime;

		secondSphere.gameObject.SetActive(true);

		AnimationCurve curve = MyAnimationCurve.Instance.outQuad;
		// A zero duration skips the loop, leaving the sphere at zero scale and firing the
		// completion action at once.
		while (t < time)
		{

			t += isUnscaleTime ? Time.unscaledDeltaTime : Time.deltaTime;
			float v = t / time;
			float curveValue = curve.Evaluate(v);
			float size = Mathf.LerpUnclamped(0, targetSize, curveValue);
			secondSphere.localScale = Vector3.one * size;

			yield return null;
		}

		if (OnCompletedAction != null)
			OnCompletedAction();

		// Clears visibility, scale and delays but keeps the durations, target size and callback.
		Reset();
	}

	void Reset()
	{
		firstSphere.gameObject.SetActive(false);
		secondSphere.gameObject.SetActive(false);

		firstSphere.localScale = Vector3.zero;
		secondSphere.localScale = Vector3.zero;

		delayTime = 0f;
		secondDelayTime = 0f;
	}
}
