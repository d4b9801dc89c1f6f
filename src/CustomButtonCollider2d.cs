/*
 * Makes a 2D collider act as a touch button by polling raw touches every frame instead of using UI
 * events. When a touch begins and a ray from the parent camera hits this collider on the UI layer,
 * onDownEvent fires and the down look is shown. Any touch that ends anywhere restores the up look,
 * and no up event is fired. Nothing is processed while UIGameManager blocks touch.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CustomButtonCollider2d : MonoBehaviour {

	private Camera uiCamera;

	[HideInInspector]
	public Collider2D collider2D;

	public Image targetImage;

	private int pointerId = -99;

	public ButtonType type;
	public Color onDownColor = new Color(0.3f, 0.3f, 0.3f, 1f);
	public Color onUpColor = Color.white;


	public bool isButtonBlock;
	public bool isMultiTouchActive;


	public Sprite onDownSprite;
	public Sprite onUpSprite;

	[SerializeField] UnityEvent onDownEvent;
	[SerializeField] UnityEvent onUpEvent;
	
	void Awake()
	{
		if(targetImage == null)
			targetImage = GetComponent<Image>();
		
		// GetComponentInParent also searches this object, so a Camera here or on an ancestor casts
		// the rays.
		uiCamera = GetComponentInParent<Camera>();

		collider2D = GetComponent<Collider2D>();

	}

	
    /// <summary>
    /// Restores the up color or sprite only; it fires no event.
    /// </summary>
    void Reset()
    {
		switch(type)
		{
			case ButtonType.Color:
				targetImage.color = onUpColor;
			break;
			case ButtonType.Sprite:
				targetImage.sprite = onUpSprite;
			break;
		}

    }
    void Update()
    {
		if(UIGameManager.Instance.isTouchBlock)
			return;

		for(int i =0; i< Input.touchCount; ++i)
		{
			Touch touch = Input.GetTouch(i);

			if(touch.phase == TouchPhase.Began)
			{
				Ray ray = uiCamera.ScreenPointToRay(Input.GetTouch(i).position);
				// Only the collider this 2D raycast reports on the UI layer, within distance 100,
				// is compared with this button's collider.
				RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 100,  LayerMask.GetMask("UI"));
				if(hit.collider	!= null)
				{
					if(hit.collider == collider2D)
					{
						onDownEvent.Invoke();
						switch(type)
						{
							case ButtonType.Color:
								targetImage.color = onDownColor;
							break;
							case ButtonType.Sprite:
								targetImage.sprite = onDownSprite;
							break;
						}
						
					}
				}

			
			}
			else if(Input.GetTouch(i).phase == TouchPhase.Ended)
			{
				Reset();
			}

		}

    }




}
