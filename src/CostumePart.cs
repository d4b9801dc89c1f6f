/*
 * Swaps the sprite on one renderer on request.
 */
using UnityEngine;

public class CostumePart : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer mySpriteRenderer;

	private void Awake()
	{
		// Replaces any serialized reference with the renderer on this object.
		mySpriteRenderer = GetComponent<SpriteRenderer>();
	}

	public void SetCostume(Sprite sprite)
	{
		mySpriteRenderer.sprite = sprite;
	}
}
