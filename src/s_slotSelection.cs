using UnityEngine;
using System.Collections;

/// <summary>
/// On "ExtraScreens/Slot" of the boost screen: a small button per wheel tier ("btn-slot<Tier>").
/// It highlights the tier shown; a tap on one of its buttons switches the wheel through
/// SpinManager.SmallSlot_ChangesWheel and closes the extra-spin help popup opened over it.
/// </summary>
public class s_slotSelection : MonoBehaviour
{
	private Transform spinManager;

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

	/// <summary>
	/// Marks the tier the wheel is switching to (index 1 Wooden .. 4 Diamond) and keeps the spin
	/// manager to call back on a slot tap.
	/// </summary>
	public void Set_HighlightPart(Transform spinManager, string spinName, int index)
	{
		this.spinManager = spinManager;
		foreach(Transform button in transform)
		{
			Transform selected = button.FindChild("selected");
			if(selected != null)
			{
				selected.gameObject.SetActive(button.name == "btn-slot" + spinName);
			}
		}
		Debug.Log("s_slotSelection: highlight " + spinName + " (" + index + ")");
	}

	void OnShortTapEvent(Vector2 pos)
	{
		Ray ray = UIManager.UIinstance.UICamera.ScreenPointToRay(pos);
		RaycastHit hit;
		if(Physics.Raycast(ray,out hit,20))
		{
			if(hit.transform.parent == transform && hit.transform.name.StartsWith("btn-slot") && UIManager.isTouchAvailable)
			{
				UIManager.UIinstance.DisableButtonTouch(0.25f);
				UIManager.UIinstance.OnBtnClickSound(hit.transform.gameObject,true,true);

				// The extra-spin help popup is parented here and leaves only this slot's buttons
				// usable; a slot tap ends it.
				if(UIManager.UIinstance.FlowStack.Count > 0 && UIManager.UIinstance.FlowStack.Peek() != null && UIManager.UIinstance.FlowStack.Peek().transform.parent == transform)
				{
					UIManager.UIinstance.OnCloseButtonPressed();
					foreach(Transform button in transform)
					{
						if(button.name.Contains("btn-"))
							button.collider.enabled = true;
					}
				}

				if(spinManager == null)
				{
					spinManager = ((SpinManager)FindObjectOfType(typeof(SpinManager))).transform;
				}
				string spinName = hit.transform.name.Substring("btn-slot".Length);
				int index = System.Array.IndexOf(new string[]{"WoodenSpin","SilverSpin","GoldenSpin","DiamondSpin"}, spinName) + 1;
				Set_HighlightPart(spinManager, spinName, index);
				spinManager.GetComponent<SpinManager>().SmallSlot_ChangesWheel(spinName);
			}
		}
	}
}
