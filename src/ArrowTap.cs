/*
 * In the non-normal game modes, a marker shows which arrow type is current and lets the player tap
 * a slot to change it. Slots are the children of "ArrowContainer". The tag of a slot's first child
 * names its arrow type. The last character of the slot's name is a 1-based digit that becomes
 * ReadFullLevel.selectedArrowIndex. Start finds the slot that matches ReadFullLevel.CurrentArrow
 * and shows its marker. A tap that onBtnArrowTap accepts moves the marker to the tapped slot.
 * Touch and right-mouse-down events feed one handler while the component is enabled.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ArrowTap : MonoBehaviour {

	/// <summary>
	/// Marker found in Start. Its local position at that moment (next field) is reapplied after
	/// every reparent, so it keeps the same offset in every slot.
	/// </summary>
	Transform SelectedArrow;
	Vector3 SelectedArrowPosition;
	// Use this for initialization
	IEnumerator Start () {
		// Suspends once before searching, so the search runs after Start is first entered rather
		// than inside that first call.
		yield return new WaitForSeconds(0);
		if(Constants.GameMode != (int)Constants.GAMEMODE.NORMAL)
		{
			// The first slot whose first child's tag equals CurrentArrow wins. If no slot matches,
			// the marker is never found or shown.
			foreach(Transform child in transform.FindChild("ArrowContainer")){
				if(ReadFullLevel.CurrentArrow == child.GetChild(0).tag){
					SelectedArrow = child.FindChild("SelectedArrow").transform;
					SelectedArrowPosition = SelectedArrow.localPosition;
					SelectedArrow.gameObject.SetActive(true);
					break;
				}
			}
		}
	}
	
	public void ChangeSelectedArrowPosition(){
		foreach(Transform child in transform.FindChild("ArrowContainer")){
			if(ReadFullLevel.CurrentArrow == child.GetChild(0).tag){
				// Only the last character of the slot name is parsed. For example "ArrowBag3"
				// gives 3 - 1 = 2, so the scheme holds for slots numbered 1 to 9.
				ReadFullLevel.selectedArrowIndex = (int.Parse(child.GetChild(0).parent.name.Substring(child.GetChild(0).parent.name.Length-1,1)) -1);
				SelectedArrow.parent = child.GetChild(0).parent;
				SelectedArrow.localPosition = SelectedArrowPosition;
				break;
			}
		}
	}
	
	private void OnEnable() {
		Gesture.onTouchDownE += OnTouchDownE;
		Gesture.onMouse1DownE += OnTouchDownE;
	}
	
	private void OnDisable() {
		Gesture.onTouchDownE -= OnTouchDownE;
		Gesture.onMouse1DownE -= OnTouchDownE;
	}
	
	private void OnTouchDownE(Vector2 pos)
	{
		// Casts from the UI camera through the touch point, up to 100 units. Only hits whose name
		// contains "ArrowBag" are handled, and only outside normal mode.
		Ray ray = UIManager.UIinstance.UICamera.ScreenPointToRay(new Vector3(pos.x,pos.y,0));
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 100.0f))
		{
			GameObject go = hit.transform.gameObject;
			if(go.name.Contains("ArrowBag") && Constants.GameMode != (int)Constants.GAMEMODE.NORMAL )
			{
				// The index and marker change only when the tag is accepted. A slot whose arrow
				// count is zero leaves the selection untouched.
				if(onBtnArrowTap(go.transform.GetChild(0).tag.ToString()))
				{
					ReadFullLevel.selectedArrowIndex = (int.Parse(go.name.Substring(go.name.Length-1,1)) - 1);
					SelectedArrow.parent = go.transform;
					SelectedArrow.localPosition=SelectedArrowPosition;	
				}
			}
		}
	}
	
	/// <summary>
	/// Maps a tag to its ReadFullLevel count and sets CurrentArrow to that tag only when the count
	/// is positive. For example, "BombArrow" with bombArrowCnt 0 returns false, and so does any
	/// unknown tag; in both cases CurrentArrow keeps its old value.
	/// </summary>
	bool onBtnArrowTap(string TagName)
	{
		bool isArrowSelected = false;
		if(TagName.Equals("NormalArrow"))
		{
			if(ReadFullLevel.normalArrowCnt>0)
			{
				ReadFullLevel.CurrentArrow = "NormalArrow";
				isArrowSelected = true;
			}
		}
		else if(TagName.Equals("TrippleShotArrow"))
		{
			if(ReadFullLevel.trippleshotArrowCnt>0)
			{
				ReadFullLevel.CurrentArrow = "TrippleShotArrow";
				isArrowSelected = true;
			}
		}
		else if(TagName.Equals("TapArrow"))
		{
			if(ReadFullLevel.tapArrowCnt>0)
			{
				ReadFullLevel.CurrentArrow = "TapArrow";
				isArrowSelected = true;
			}
		}
		else if(TagName.Equals("DrillArrow"))
		{
			if(ReadFullLevel.drillArrowCnt>0)
			{
				ReadFullLevel.CurrentArrow = "DrillArrow";
				isArrowSelected = true;
			}
		}
		else if(TagName.Equals("BounceArrow"))
		{
			if(ReadFullLevel.bounceArrowCnt>0)
			{
				ReadFullLevel.CurrentArrow = "BounceArrow";
				isArrowSelected = true;
			}
		}
		else if(TagName.Equals("BombArrow"))
		{
			if(ReadFullLevel.bombArrowCnt>0)
			{
				ReadFullLevel.CurrentArrow = "BombArrow";
				isArrowSelected = true;
			}
		}
		else if(TagName.Equals("LaserArrow"))
		{
			if(ReadFullLevel.laserArrowCnt>0)
			{
				ReadFullLevel.CurrentArrow = "LaserArrow";
				isArrowSelected = true;
			}
		}
		else if(TagName.Equals("PoisonArrow"))
		{
			if(ReadFullLevel.poisonArrowCnt>0)
			{
				ReadFullLevel.CurrentArrow = "PoisonArrow";
				isArrowSelected = true;
			}
		}
		else if(TagName.Equals("ShapeCutterArrow"))
		{
			if(ReadFullLevel.shapeCutterArrowCnt>0)
			{
				ReadFullLevel.CurrentArrow = "ShapeCutterArrow";
				isArrowSelected = true;
			}
		}
		return isArrowSelected;
	}
}
