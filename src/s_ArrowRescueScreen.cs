using UnityEngine;
using System.Collections;

/// <summary>
/// Offered when the arrows run out with zombies left. Declining it ("btn-close") closes it and
/// fails the level with the message kept in failMsg.
/// </summary>
public class s_ArrowRescueScreen : MonoBehaviour
{
	// The fail message given to GamePlayCameraScript when the rescue is declined.
	public string failMsg;

	private bool isDeclined = false;

	void OnEnable()
	{
		Gesture.onTouchDownE += OnShortTapEvent;
		Gesture.onMouse1DownE += OnShortTapEvent;
	}

	void OnDisable()
	{
		Gesture.onTouchDownE -= OnShortTapEvent;
		Gesture.onMouse1DownE -= OnShortTapEvent;
	}

	void OnShortTapEvent(Vector2 pos)
	{
		Ray ray = UIManager.UIinstance.UICamera.ScreenPointToRay(pos);
		RaycastHit hit;
		if(Physics.Raycast(ray,out hit,20))
		{
			if(hit.transform.name == "btn-close" && hit.transform.parent == transform && UIManager.isTouchAvailable && !isDeclined)
			{
				UIManager.UIinstance.DisableButtonTouch(0.25f);
				UIManager.UIinstance.OnBtnClickSound(hit.transform.gameObject,true,true);
				Decline();
			}
		}
	}

	/// <summary>
	/// The rescue is refused: the level fails now, with no second rescue offered.
	/// </summary>
	public void Decline()
	{
		isDeclined = true;
		GamePlayCameraScript gamePlayCamera = transform.root.GetComponent<GamePlayCameraScript>();
		if(UIManager.UIinstance.FlowStack.Count > 0 && UIManager.UIinstance.FlowStack.Peek() == gameObject)
		{
			UIManager.UIinstance.OnCloseButtonPressed();
		}
		// The fail call that offered this screen left its guard set; it is cleared so the fail
		// goes through.
		gamePlayCamera.isDelayFunctionCalled = false;
		gamePlayCamera.CallLevelFailedWithDelay(0f, failMsg, true);
	}
}
