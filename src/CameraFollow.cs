/*
 * Keeps the camera following targetTrans. One frame after enable it records the offset to the
 * target and the start position, then runs one of two loops picked by isFixedUpdate. The
 * end-of-frame loop copies the target position plus the offset. The fixed loop moves only y,
 * holding the camera between 1 and the recorded offset above the target and never below its start.
 * CameraZoomIn pauses the fixed loop until CameraIdentity's return tween completes.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CameraFollow : MonoBehaviour
{
	public static CameraFollow Instance;
	
	public bool isFixedUpdate;
	[SerializeField]
	public Transform targetTrans;
	public Vector3 offsetPos;
	public Vector3 maxOffsetPos;
	private Camera myCamera;
	private Vector3 startPos;
	[HideInInspector]
	public Transform transform;
	
	public bool isPause;
	bool isCameraFollowPause = false; 

	void Awake()
	{

		Instance = this;
		transform = GetComponent<Transform>();
		myCamera = GetComponentInChildren<Camera>();
	}

	void OnEnable()
	{
		// The offset and start position are read one frame later, in EnableNextFrame, and each
		// enable starts another loop.
		StartCoroutine(EnableNextFrame());
	}

	IEnumerator EnableNextFrame()
	{
		yield return null;
		offsetPos = transform.position - targetTrans.position;
		maxOffsetPos = Vector3.zero;
		maxOffsetPos.y = 1;
		maxOffsetPos.z = -10;
		startPos = transform.position;
		if (isFixedUpdate)
			StartCoroutine(FixedUpdateCorou());
		else
			StartCoroutine(LateUpdateCorou());
	}

	IEnumerator LateUpdateCorou()
	{
		var waitForEndOfFrame = new WaitForEndOfFrame();
		while (true)
		{
			transform.position = targetTrans.position + offsetPos;
			yield return waitForEndOfFrame;
		}
	}

	IEnumerator FixedUpdateCorou()
	{
		var waitForFixedUpdate = new WaitForFixedUpdate();
		while (true)
		{

			// Both pause flags only skip a step, so following resumes as soon as they clear.
			if (isCameraFollowPause)
			{
				yield return waitForFixedUpdate;
				continue;
			}

			if (isPause)
			{
				yield return waitForFixedUpdate;
				continue;
			}

			// With a recorded offset of 3, the camera stays 1 to 3 above the target: 0.5 above is
			// raised to 1, and 4 above is pulled to 3.
			var realPos = transform.position - targetTrans.position;
			if (realPos.y < maxOffsetPos.y)
			{
				transform.position = new Vector3(transform.position.x,
					targetTrans.position.y + maxOffsetPos.y, transform.position.z);
			}
			else if(realPos.y > offsetPos.y)
			{
				transform.position = new Vector3(transform.position.x,
					targetTrans.position.y + offsetPos.y, transform.position.z);
			}

			// The camera never goes below where it started.
			if (transform.position.y < startPos.y)
			{
				transform.position = new Vector3(transform.position.x,
					startPos.y, transform.position.z);
			}
			yield return waitForFixedUpdate;
		}
	}


	/// <summary>
	/// Pauses following, then zooms to size 7 and moves down 1.5 over 0.3 s.
	/// </summary>
	public void CameraZoomIn()
	{
		isCameraFollowPause = true;
		myCamera.DOOrthoSize(7, 0.3f);
		transform.DOMoveY(-1.5f, 0.3f).SetRelative(true);
	}

	public void CameraIdentity()
	{
		// Kills running tweens first so an unfinished zoom cannot override the return.
		transform.DOKill();
		myCamera.DOKill();
		var targetPosition = transform.position;
		targetPosition.y = targetTrans.position.y + offsetPos.y;
		transform.rotation = Quaternion.identity;
		// Following resumes only when this 0.15 s move completes.
		transform.DOMove(targetPosition, 0.15f).OnComplete(() => {
			isCameraFollowPause = false;
		});
		myCamera.DOOrthoSize(8, 0.15f);
	}
}
