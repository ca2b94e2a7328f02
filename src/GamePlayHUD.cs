/*
 * Runs the in-game power-up HUD. On enable it unlocks the powers tied to the current level.
 * Through a deferred Invoke it then gives each power button a count, a lock or a price, and it
 * subscribes to touch and mouse-down gestures. Each touch is raycast from the UI camera and routed
 * by the name of the hit object to one of four places: pause, the free-arrow slot,
 * CheckOtherPowers for timed or one-shot powers, or CreatePowerArrow for arrows loaded on the bow.
 * Both power paths spend stocked charges first, then currency, and otherwise open the shop. Counts
 * and active flags live in the static Constants and ReadFullLevel classes.
 */
using System;using System.Collections; using System.Collections.Generic; using UnityEngine;
/// <summary>
/// Sits on the HUD root, and every child lookup is a path under this transform, such as
/// PowerContainer/InGamePowerArrows or FreeSlot.
/// </summary>
public class GamePlayHUD:MonoBehaviour{
 /// <summary>
 /// Its Back child holds the loaded arrows. Its TrajectoryLine child is lengthened by the
 /// trajectory power. Its position is where homing missiles spawn.
 /// </summary>
 public Transform Bow;
 private Camera LayOutCamera;
 /// <summary>
 /// ZombieSkeleton is the pooled prefab that GenerateShockPower spawns in place of each zombie.
 /// </summary>
 public Transform LaserArrow;public Transform PoisonArrow;public Transform TrippleShotArrow;public Transform DrillArrow;public Transform BounceArrow;public Transform BombArrow;public Transform TapArrow;public Transform ShapeCutterArrow;public Transform NormalArrow;public Transform ZombieSkeleton;
 /// <summary>
 /// Stops a second shield from starting while one runs. CheckOtherPowers sets it, and
 /// ResetShieldPower clears it 10 seconds later.
 /// </summary>
 private bool isShieldPowerActive;
 /// <summary>
 /// Gate for power-button touches. SetUpPowerCount sets it at once in mode 3 and after 10 seconds
 /// in mode 2. In other modes it keeps whatever value it already has.
 /// </summary>
 public bool isPowerTouchAvailable;
 
/// <summary>
/// Clears the free-arrow-loaded flag and the trajectory flag, then runs CheckForUnlock, so new
/// unlock statuses are stored before SetUpPowerCount reads them. Touch-down and mouse-button-1
/// events share one handler.
/// </summary>
void OnEnable(){PlayerPrefs.SetInt("FreeArrowLoaded",0);Constants.isTrajectoryPowerActive=false;CheckForUnlock();base.Invoke("SetUpPowerCount",0f);Gesture.onTouchDownE+=new Gesture.TouchDownHandler(OnTouchDownE);Gesture.onMouse1DownE+=new Gesture.Mouse1DownHandler(OnTouchDownE);}
/// <summary>
/// Empties the stored free arrow so it cannot carry into another session. A finished level, won or
/// failed, syncs power data through GameDataManager. Leaving mid-level saves state through
/// CloudDataController instead. The handlers are removed with new delegates, which C# matches by
/// target and method.
/// </summary>
void OnDisable(){PlayerPrefs.SetString("FreeArrow",string.Empty);if(Constants.isLevelCompleted||Constants.isLevelFailed){GameDataManager.Update_CloudPower();}else{CloudDataController.Set_StateData();}Gesture.onTouchDownE-=new Gesture.TouchDownHandler(OnTouchDownE);Gesture.onMouse1DownE-=new Gesture.Mouse1DownHandler(OnTouchDownE);}
/// <summary>
/// Only acts when the container sits above y -5. It resets the rotation of the first two children
/// of btn-down, then tweens the container down to y -5.85 over 0.5 seconds.
/// </summary>
private void CloseBottomArrows(){var powerContainer=base.transform.FindChild("PowerContainer");if(powerContainer.localPosition.y>-5f){powerContainer.FindChild("btn-down").GetChild(0).localEulerAngles=new Vector3(0f,0,0f);powerContainer.FindChild("btn-down").GetChild(1).localEulerAngles=new Vector3(0f,0,0f);iTween.MoveTo(powerContainer.gameObject,iTween.Hash("y",-5.85f,"easetype",iTween.EaseType.easeOutQuad,"time",0.5f));}}
/// <summary>
/// Unlocks the powers introduced on the current level. Each case marks the named arrow or power as
/// unlocked and updates cloud weapon data by numeric id. Any level not listed changes nothing.
/// </summary>
private void CheckForUnlock(){switch(Constants.CURRENT_LEVEL){
case 3:  CloudDataController.UpdateCloud_WeaponData(2,1,-1);GameDataManager.SetArrowStatus("TrippleShotArrow",1);break;
// SlowDown and Shield, the level 29 case below, also get a cooldown bar at once, with zero
// duration and no animation.
case 6:GameDataManager.SetArrowStatus("SlowDown",1);CloudDataController.UpdateCloud_WeaponData(12,1,-1);CreateCoolDown(0f,false,base.transform.FindChild("PowerContainer/InGamePowerArrows/SlowDown"));break;
// Level 9 unlocks three arrows together.
case 9:CloudDataController.UpdateCloud_WeaponData(11,1,-1);CloudDataController.UpdateCloud_WeaponData(9,1,-1);CloudDataController.UpdateCloud_WeaponData(10,1,-1);GameDataManager.SetArrowStatus("DrillArrow",1);GameDataManager.SetArrowStatus("BombArrow",1);GameDataManager.SetArrowStatus("ShapeCutterArrow",1);break;
case 8: CloudDataController.UpdateCloud_WeaponData(3,1,-1);GameDataManager.SetArrowStatus("Trajectory",1);break;
case 20:CloudDataController.UpdateCloud_WeaponData(4,1,-1);CloudDataController.UpdateCloud_WeaponData(5,1,-1);GameDataManager.SetArrowStatus("LaserArrow",1);GameDataManager.SetArrowStatus("PoisonArrow",1);break;
case 27:CloudDataController.UpdateCloud_WeaponData(6,1,-1);GameDataManager.SetArrowStatus("HomingMissile",1);break;
case 29:CloudDataController.UpdateCloud_WeaponData(13,1,-1);GameDataManager.SetArrowStatus("Shield",1);CreateCoolDown(0f,false,base.transform.FindChild("PowerContainer/InGamePowerArrows/Shield"));break;
case 30:CloudDataController.UpdateCloud_WeaponData(7,1,-1);GameDataManager.SetArrowStatus("BounceArrow",1);break;
case 40:CloudDataController.UpdateCloud_WeaponData(8,1,-1);GameDataManager.SetArrowStatus("TapArrow",1);break;}}
   
/// <summary>
/// Called deferred from OnEnable. First it places the container and shows the free slot. Then it
/// sets each button under InGamePowerArrows to one of three looks: a visible count; locked
/// (disabled sprite, lock icon, collider off); or untouched, which leaves the prefab's price
/// display and tap collider in place.
/// </summary>
public void SetUpPowerCount(){var powerArrows=base.transform.FindChild("PowerContainer/InGamePowerArrows");
// Modes 4 and 5 move the whole power container to (-1, -4.3).
if(Constants.GameMode==4||Constants.GameMode==5){powerArrows.parent.localPosition=new Vector3(-1f,-4.3f,0f);}
// A stored free arrow is handled in one of two ways. An unlocked name containing Arrow is shown in
// FreeSlot. Trajectory or HomingMissile instead adds one charge directly to its stock count.
if(PlayerPrefs.GetString("FreeArrow",string.Empty)!=string.Empty){var freeArrow=PlayerPrefs.GetString("FreeArrow",string.Empty);
// The slot sprite name is the arrow name plus -Small-1, so BombArrow looks up BombArrow-Small-1.
if(GameDataManager.GetArrowStatus(freeArrow)==1&&freeArrow.Contains("Arrow")){tk2dSprite sprite= base.transform.FindChild("FreeSlot/Arrow1").GetComponent<tk2dSprite>();sprite.spriteId=sprite.GetSpriteIdByName(freeArrow+"-Small-1");base.transform.FindChild("FreeSlot").gameObject.SetActive(true);
// The slot's sound plays only when Constants.SOUND_STATUS is 0.
if(Constants.SOUND_STATUS==0){base.transform.FindChild("FreeSlot/onfire 2").GetComponent<AudioSource>().Play();}}
else if(freeArrow=="Trajectory"){Constants.trajectoryCnt++;}
else if(freeArrow=="HomingMissile"){Constants.homingMissileCnt++;}}
// SlowDown and Shield skip the count switch. They are handled by their own branches below, and
// only in modes 5 and 4 respectively.
foreach (Transform child in powerArrows){
if(child.name!="SlowDown"&&child.name!="Shield"){                        
// countText stays "0" for any name not in the switch, such as TapArrow. Those buttons then fall to
// the status-0 check below.
string countText="0";
switch(child.name){
case "LaserArrow":countText=Constants.laserArrowCnt.ToString();break;
case "PoisonArrow":countText=Constants.poisonArrowCnt.ToString();break;
case "DrillArrow":countText=Constants.drillArrowCnt.ToString();break;
case "BombArrow":countText=Constants.bombArrowCnt.ToString();break;
case "ShapeCutterArrow":countText=Constants.shapeCutterArrowCnt.ToString();break;
// On level 27 for HomingMissile and level 8 for Trajectory, the count is an infinity sign. This
// keeps them off the zero branch.
case "HomingMissile":if(Constants.CURRENT_LEVEL!=27){countText=Constants.homingMissileCnt.ToString();}else{countText='∞'.ToString();}break;
case "Trajectory":if(Constants.CURRENT_LEVEL!=8){countText=Constants.trajectoryCnt.ToString();}else{countText="∞";}break;}
// A nonzero count is shown if the power is unlocked; otherwise the button is locked. A zero count
// locks the button only when the status is 0. An unlocked power with no stock therefore keeps its
// price display and stays tappable for buying.
if(countText!="0"){
if(GameDataManager.GetArrowStatus(child.name)==1){child.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(false);child.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(false); child.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(true);child.FindChild("Power-Bg-Box/ArrowCount/txt-value").GetComponent<TextMesh>().text=countText;}
else{tk2dSprite sprite=child.GetComponent<tk2dSprite>();sprite.spriteId=sprite.GetSpriteIdByName(child.name+"-Big-Disable");child.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(false);child.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(false);child.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(true);child.FindChild("Power-Bg-Box").collider.enabled=false;}}
else if(GameDataManager.GetArrowStatus(child.name)==0){tk2dSprite sprite=child.GetComponent<tk2dSprite>();sprite.spriteId=sprite.GetSpriteIdByName(child.name+"-Big-Disable");child.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(false);child.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(false);child.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(true);child.FindChild("Power-Bg-Box").collider.enabled=false;}}
else if(child.name=="Shield"&&Constants.GameMode==4){powerArrows.FindChild("Shield").gameObject.SetActive(true);
// Shield appears only in mode 4. On level 29 it shows infinity even with no stock.
if(Constants.shieldCnt>0||Constants.CURRENT_LEVEL==29){
if(GameDataManager.GetArrowStatus(child.name)==1){child.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(false);child.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(false);child.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(true);
if(Constants.CURRENT_LEVEL!=29){child.FindChild("Power-Bg-Box/ArrowCount/txt-value").GetComponent<TextMesh>().text=Constants.shieldCnt.ToString();}
else{child.FindChild("Power-Bg-Box/ArrowCount/txt-value").GetComponent<TextMesh>().text='∞'.ToString();}}
else{tk2dSprite sprite=child.GetComponent<tk2dSprite>();sprite.spriteId=sprite.GetSpriteIdByName(child.name+"-Big-Disable");child.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(false);child.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(false);child.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(true);child.FindChild("Power-Bg-Box").collider.enabled=false;}}
else if(GameDataManager.GetArrowCount(child.name)==0&&GameDataManager.GetArrowStatus(child.name)==0){
tk2dSprite sprite=child.GetComponent<tk2dSprite>();sprite.spriteId=sprite.GetSpriteIdByName(child.name+"-Big-Disable");child.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(false);child.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(false);child.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(true);child.FindChild("Power-Bg-Box").collider.enabled=false;}}
else if(child.name=="SlowDown"&&Constants.GameMode==5){powerArrows.FindChild("SlowDown").gameObject.SetActive(true);
// SlowDown mirrors the Shield branch, but for mode 5, with level 6 as its free level.
if(Constants.slowDownCnt>0||Constants.CURRENT_LEVEL==6){
if(GameDataManager.GetArrowStatus(child.name)==1){child.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(false);child.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(false);child.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(true);
if(Constants.CURRENT_LEVEL!=6){child.FindChild("Power-Bg-Box/ArrowCount/txt-value").GetComponent<TextMesh>().text=Constants.slowDownCnt.ToString();}
else{child.FindChild("Power-Bg-Box/ArrowCount/txt-value").GetComponent<TextMesh>().text='∞'.ToString();}}
else{tk2dSprite sprite=child.GetComponent<tk2dSprite>();sprite.spriteId=sprite.GetSpriteIdByName(child.name+"-Big-Disable");child.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(false);child.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(false);child.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(true);child.FindChild("Power-Bg-Box").collider.enabled=false;}}
else if(GameDataManager.GetArrowCount(child.name)==0 && GameDataManager.GetArrowStatus(child.name)==0){tk2dSprite sprite=child.GetComponent<tk2dSprite>();sprite.spriteId=sprite.GetSpriteIdByName(child.name+"-Big-Disable");child.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(false);child.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(false);child.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(true);child.FindChild("Power-Bg-Box").collider.enabled=false;}}}
// Mode 3 allows power touches at once. Mode 2 waits 10 seconds through EnablePowerTouch.
if(Constants.GameMode==3){isPowerTouchAvailable=true;}
else if(Constants.GameMode==2){base.Invoke("EnablePowerTouch",10f);}}

/// <summary>
/// Invoked by name from SetUpPowerCount, so this method's name must match that string.
/// </summary>
private void EnablePowerTouch(){isPowerTouchAvailable=true;}

/// <summary>
/// Casts a ray from the UI camera that reaches 20 units. The branches test names in order and the
/// first match wins. Every power branch also needs UIManager.isTouchAvailable and
/// isPowerTouchAvailable. Each branch locks buttons for 0.25 seconds so a second tap does nothing.
/// </summary>
private void OnTouchDownE(Vector2 pos){var ray=UIManager.UIinstance.UICamera.ScreenPointToRay(new Vector3(pos.x,pos.y,0));RaycastHit hitInfo;
// Nothing reacts while Constants.isBowClicked is set. The collider hit is usually a child of a
// power button, so most branches identify the power by the parent's name.
if(Physics.Raycast(ray,out hitInfo,20f)&&!Constants.isBowClicked){var transform=hitInfo.transform;
// Touches on an attached CoolDownBar child are ignored, so they do not count as a press.
if((transform.parent!=null)&&(transform.parent.name=="Trajectory")&&(transform.name!="CoolDownBar")&&UIManager.isTouchAvailable&&isPowerTouchAvailable){UIManager.UIinstance.DisableButtonTouch(0.25f);UIManager.UIinstance.OnBtnClickSound(null,true,true);
// Powers need arrows left; with zero arrows the tap only plays the click.
if(Constants.total_no_of_arrows>0){
// Only the Trajectory branch closes help fully: it clears the flag, resets the bow click and sets
// time scale back to 1 before advancing. The other branches only advance.
if(HelpManager.isShowingHelp){HelpManager.isShowingHelp=false;Constants.isBowClicked=false;UIManager.UIinstance.SetTimeScale(1f);UIManager.UIinstance.OnNextButtonPressed();}
CheckOtherPowers(transform.parent);}}
else if((transform.parent!=null)&&(transform.parent.name=="HomingMissile")&&UIManager.isTouchAvailable&&isPowerTouchAvailable){UIManager.UIinstance.DisableButtonTouch(0.25f);UIManager.UIinstance.OnBtnClickSound(null,true,true);
if(Constants.total_no_of_arrows>0){
if(HelpManager.isShowingHelp){UIManager.UIinstance.OnNextButtonPressed();}
CheckOtherPowers(transform.parent);}}
else if((transform.parent!=null)&&(transform.parent.name=="Shield")&&(transform.name!="CoolDownBar")&& UIManager.isTouchAvailable&&isPowerTouchAvailable){UIManager.UIinstance.DisableButtonTouch(0.25f);UIManager.UIinstance.OnBtnClickSound(null,true,true);
if(Constants.total_no_of_arrows>0){
if(HelpManager.isShowingHelp){UIManager.UIinstance.OnNextButtonPressed();}
CheckOtherPowers(transform.parent);}}
else if((transform.parent!=null)&&(transform.parent.name=="SlowDown")&&(transform.name!="CoolDownBar")&&UIManager.isTouchAvailable&&isPowerTouchAvailable){UIManager.UIinstance.DisableButtonTouch(0.25f);UIManager.UIinstance.OnBtnClickSound(null,true,true);
if(Constants.total_no_of_arrows>0){
if(HelpManager.isShowingHelp){UIManager.UIinstance.OnNextButtonPressed();}
CheckOtherPowers(transform.parent);}}
else if((transform.name=="Power-Bg-Box") && transform.parent.name.Contains("Arrow")&&UIManager.isTouchAvailable&&isPowerTouchAvailable){UIManager.UIinstance.DisableButtonTouch(0.25f);UIManager.UIinstance.OnBtnClickSound(null,true,true);
if(Constants.total_no_of_arrows>0&&Constants.GameMode==1){CreatePowerArrow(transform.parent);}
else if(Constants.GameMode!=1&&!Constants.isLevelFailed&&!Constants.isLevelCompleted){CreatePowerArrow(transform.parent);}}
else if((transform.name=="btn-pause")&&UIManager.isTouchAvailable&&!Constants.isBowClicked&&!HelpManager.isShowingHelp){UIManager.UIinstance.DisableButtonTouch(0.25f);UIManager.UIinstance.OnBtnClickSound(hitInfo.transform.gameObject,true,true);base.Invoke("PauseGame",0.26f);}
else if(transform.name=="FreeSlot"&& Constants.total_no_of_arrows>0&&!HelpManager.isShowingHelp){
if(HelpManager.isShowingHelp){UIManager.UIinstance.OnNextButtonPressed();}LoadFreeArrow();}}}
/// <summary>
/// Uses the stored free arrow. It hides the slot and clears the PlayerPrefs entry before anything
/// else, so each free arrow is used once. It then marks that a free power was used.
/// </summary>
public void LoadFreeArrow(){base.transform.FindChild("FreeSlot").gameObject.SetActive(false);var freeArrow=PlayerPrefs.GetString("FreeArrow");PlayerPrefs.SetString("FreeArrow",string.Empty);PlayerPrefs.SetInt("FlurryFreePowerUser",1);
// Outside normal mode with no arrows left, the free arrow is added to this level's counts. With
// false, IncreacePowerCount writes to ReadFullLevel, not to the saved stock.
if(Constants.GameMode!=(int)Constants.GAMEMODE.NORMAL&&Constants.total_no_of_arrows<=0){IncreacePowerCount(freeArrow,false);}
// Sends one analytics event per arrow type through UIManager.FLURRYHELPER. Names not listed send
// none.
switch(freeArrow){
case "NormalArrow": UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Normal_Arrow_Free");break;
case "BounceArrow":UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Bouncy_Arrow_Free");break;
case "TrippleShotArrow":UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Triple_Shot_Arrow_Free");break;
case "TapArrow":UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Rocket_Arrow_Free");break;
case "DrillArrow":UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Drill_Arrow_Free");break;
case "BombArrow":UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Blast_Arrow_Free");break;
case "ShapeCutterArrow":UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Shape_Cutter_Arrow_Free");break;
case "LaserArrow":UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Laser_Arrow_Free");break;
case "PoisonArrow":UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Poison_Arrow_Free");break;
case "Trajectory":UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Trajectory_Arrow_Free");break;
case "HomingMissile":UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Missile_Arrow_Free");break;}
// Adds 1 to daily challenge counter 19. The stored name is then passed unchanged to GenerateArrow
// as the pool object name.
DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(19,1);GenerateArrow(freeArrow);}
/// <summary>
/// Invoked by name from OnTouchDownE. It renames the spawned screen to Pause-Screen-RState before
/// pushing it onto UIManager's stack.
/// </summary>
public void PauseGame(){var pauseScreen=UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","PauseScreen");pauseScreen.name="Pause-Screen-RState";UIManager.UIinstance.Push(pauseScreen);}
/// <summary>
/// Replaces every ZombieScript object in the scene with a pooled ZombieSkeleton. The skeleton takes
/// the zombie's position and goes under GamePlayRootObject, then the zombie is destroyed.
/// </summary>
private void GenerateShockPower(){var parent=GameObject.Find("GamePlayRootObject").transform;
foreach(ZombieScript script in UnityEngine.Object.FindObjectsOfType(typeof(ZombieScript))as ZombieScript[]){var zombieSkeleton=base.transform.root.GetComponent<InstantiatePoolObject>().SpawnObjectFromPool(ZombieSkeleton);zombieSkeleton.name="ZombieSkeleton";zombieSkeleton.position=script.transform.position;zombieSkeleton.parent=parent;UnityEngine.Object.Destroy(script.gameObject);}}
/// <summary>
/// Activates Trajectory, HomingMissile, Shield or SlowDown. Each does nothing if already active. It
/// uses a free charge if stock remains or on its free level (8, 27, 29, 6), where nothing is
/// deducted. Otherwise it pays the button's price, and failing that opens the shop. Each activation
/// adds a fixed score through ReadFullLevel.UpdateScore.
/// </summary>
private void CheckOtherPowers(Transform hitObject){
// The price is parsed from the value-bg text before anything changes, and written back when stock
// runs out. int.Parse throws if that text is not a whole number.
var hitValue=int.Parse(hitObject.FindChild("Power-Bg-Box/value-bg/txt-value").GetComponent<TextMesh>().text);
if(hitObject.name=="Trajectory"&&!Constants.isTrajectoryPowerActive){
// Trajectory lengthens the bow's trajectory line to 48 segments and attaches a zero-length,
// unanimated cooldown bar. Within this class only OnEnable clears its active flag.
if(Constants.trajectoryCnt>0||Constants.CURRENT_LEVEL==8){ReadFullLevel.UpdateScore(850);Constants.isTrajectoryPowerActive=true;CreateCoolDown(0f,false,hitObject);Bow.FindChild("TrajectoryLine").GetComponent<TrajectorySimulation>().UpdateSegment(48);if(Constants.CURRENT_LEVEL!=8){UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Trajectory_Arrow_Free");
Constants.trajectoryCnt--;
// For example, trajectoryCnt going from 1 to 0 hides the count and shows value-bg with the parsed
// price, so the next tap pays.
if(Constants.trajectoryCnt<=0){hitObject.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(true);hitObject.FindChild("Power-Bg-Box/value-bg/txt-value").GetComponent<TextMesh>().text=hitValue.ToString();}
else{hitObject.FindChild("Power-Bg-Box/ArrowCount/txt-value").GetComponent<TextMesh>().text=Constants.trajectoryCnt.ToString();}}}
else if(Constants.note>=hitValue){Constants.note-=hitValue;UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Trajectory_Arrow_Bucks");UIManager.UIinstance.UpdateGameCurrencyFromConstans(0,0);ReadFullLevel.UpdateScore(850);Constants.isTrajectoryPowerActive=true;CreateCoolDown(0f,false,hitObject);Bow.FindChild("TrajectoryLine").GetComponent<TrajectorySimulation>().UpdateSegment(48);}
else{UIManager.FLURRYHELPER("InGame_Shop","2_Open_Shop_Screen_From","Trajectory");OpenInGameShopScreen(6);}}
else if(hitObject.name=="HomingMissile"&&!Constants.isHomingMissilePowerActive){
// Spawns the missile at once and attaches no cooldown bar. Constants.isHomingMissilePowerActive is
// only read in this class.
if(Constants.homingMissileCnt>0||Constants.CURRENT_LEVEL==27){ReadFullLevel.UpdateScore(1000);CreateHomingMissile();
if(Constants.CURRENT_LEVEL!=27){
Constants.homingMissileCnt--; UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Missile_Arrow_Free");
if(Constants.homingMissileCnt<=0){hitObject.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(true);hitObject.FindChild("Power-Bg-Box/value-bg/txt-value").GetComponent<TextMesh>().text=hitValue.ToString();}
else{hitObject.FindChild("Power-Bg-Box/ArrowCount/txt-value").GetComponent<TextMesh>().text=Constants.homingMissileCnt.ToString();}}}
else if(Constants.gold>=hitValue){Constants.gold-=hitValue;UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Missile_Arrow_Gold");UIManager.UIinstance.UpdateGameCurrencyFromConstans(0,0);ReadFullLevel.UpdateScore(1000);CreateHomingMissile();}
else{UIManager.FLURRYHELPER("InGame_Shop","2_Open_Shop_Screen_From","Missile");OpenInGameShopScreen(7);}}
else if(hitObject.name=="Shield"&&!isShieldPowerActive){
// Gives the InnocentBoy object a shield. It then blocks reuse for 10 seconds with an animated 10
// second bar and a matching Invoke of ResetShieldPower.
if(Constants.shieldCnt>0||Constants.CURRENT_LEVEL==29){ReadFullLevel.UpdateScore(750);GameObject.Find("InnocentBoy").GetComponent<InnocentBoyScript>().CreateShield();isShieldPowerActive=true;CreateCoolDown(10f,true,hitObject);
 base.Invoke("ResetShieldPower",10f);
if(Constants.CURRENT_LEVEL!=29 ){Constants.shieldCnt--;UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Shield_Power_Free");
if(Constants.shieldCnt<=0){hitObject.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(true);hitObject.FindChild("Power-Bg-Box/value-bg/txt-value").GetComponent<TextMesh>().text=hitValue.ToString();}
else{hitObject.FindChild("Power-Bg-Box/ArrowCount/txt-value").GetComponent<TextMesh>().text=Constants.shieldCnt.ToString();}}}
else if(Constants.note>=hitValue){Constants.note-=hitValue;UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Shield_Power_Bucks");UIManager.UIinstance.UpdateGameCurrencyFromConstans(0,0);ReadFullLevel.UpdateScore(750);isShieldPowerActive=true;CreateCoolDown(10f,true,hitObject);base.Invoke("ResetShieldPower",10f);GameObject.Find("InnocentBoy").GetComponent<InnocentBoyScript>().CreateShield();}
else{UIManager.FLURRYHELPER("InGame_Shop","2_Open_Shop_Screen_From","Shield_Power");OpenInGameShopScreen(9);}}
else if(hitObject.name=="SlowDown"&&!Constants.isSlowDownBalloonPowerActive){
// Lowers the main camera's audio pitch to 0.8. ResetBalloonModePower restores it after 15 seconds,
// matching the 15 second cooldown bar.
if(Constants.slowDownCnt>0||Constants.CURRENT_LEVEL==6){ReadFullLevel.UpdateScore(1500);Constants.isSlowDownBalloonPowerActive=true;Camera.main.audio.pitch=0.8f;
base.StartCoroutine("ResetBalloonModePower");CreateCoolDown(15f,true,hitObject);
if(Constants.CURRENT_LEVEL!=6){
Constants.slowDownCnt--;UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Slow_Down_Power_Free");
if(Constants.slowDownCnt<=0){hitObject.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(true);hitObject.FindChild("Power-Bg-Box/value-bg/txt-value").GetComponent<TextMesh>().text=hitValue.ToString();}
else{hitObject.FindChild("Power-Bg-Box/ArrowCount/txt-value").GetComponent<TextMesh>().text=Constants.slowDownCnt.ToString();}}}
else if(Constants.note>=hitValue){Constants.note-=hitValue;UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Slow_Down_Power_Bucks");UIManager.UIinstance.UpdateGameCurrencyFromConstans(0,0);ReadFullLevel.UpdateScore(1500);Constants.isSlowDownBalloonPowerActive=true;Camera.main.audio.pitch=0.8f;CreateCoolDown(15f,true,hitObject);base.StartCoroutine("ResetBalloonModePower");}
else{UIManager.FLURRYHELPER("InGame_Shop","2_Open_Shop_Screen_From","Slow_Down_Power");OpenInGameShopScreen(9);}}}
/// <summary>
/// Invoked by name 10 seconds after a shield starts.
/// </summary>
private void ResetShieldPower(){isShieldPowerActive=false;}
/// <summary>
/// Does nothing without a bow. Otherwise it loads the HomingMissile prefab from Resources, places
/// it under the scene root at the bow, gives it the bow and disables the bow.
/// </summary>
private void CreateHomingMissile(){if(Bow!=null){var missile=(GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/HomingMissile",typeof(GameObject)));missile.transform.parent=base.transform.root;missile.GetComponent<HomingMissileScript>().Bow=Bow;missile.transform.position=Bow.transform.position;Bow.GetComponent<BowScript>().DisableBow();}}
/// <summary>
/// Loads a special arrow onto the bow. Each type needs fewer than 3 children under Back. It uses a
/// stocked charge first. Otherwise it pays gold for Laser and Bomb, or note for Poison, Drill and
/// ShapeCutter, and failing that opens the shop.
/// </summary>
private void CreatePowerArrow(Transform hitObject){var num=int.Parse(hitObject.FindChild("Power-Bg-Box/value-bg/txt-value").GetComponent<TextMesh>().text);Transform backArrow=Bow.transform.FindChild("Back");
// The childCount check pairs with GenerateArrow, which clears arrows once Back holds more than 2
// children.
if(hitObject.name=="LaserArrow" && backArrow.childCount<3){
if(Constants.laserArrowCnt>0){ReadFullLevel.UpdateScore(750);GenerateArrow("LaserArrow");UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Laser_Arrow_Free");
Constants.laserArrowCnt--;
// For example, laserArrowCnt going from 1 to 0 swaps the count display for value-bg showing the
// parsed price.
if(Constants.laserArrowCnt<=0){hitObject.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(true);hitObject.FindChild("Power-Bg-Box/value-bg/txt-value").GetComponent<TextMesh>().text=num.ToString();}
else{hitObject.FindChild("Power-Bg-Box/ArrowCount/txt-value").GetComponent<TextMesh>().text=Constants.laserArrowCnt.ToString();}}
else if(Constants.gold>=num){Constants.gold-=num;UIManager.UIinstance.UpdateGameCurrencyFromConstans(0,0);ReadFullLevel.UpdateScore(750);GenerateArrow("LaserArrow");UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Laser_Arrow_Gold");}
else{UIManager.FLURRYHELPER("InGame_Shop","2_Open_Shop_Screen_From","Laser_Arrow");OpenInGameShopScreen(4);}}
else if ((hitObject.name=="PoisonArrow")&&(backArrow.childCount<3)){
if(Constants.poisonArrowCnt>0){ReadFullLevel.UpdateScore(700);GenerateArrow("PoisonArrow");UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Poison_Arrow_Free");
Constants.poisonArrowCnt--;
if(Constants.poisonArrowCnt<=0){hitObject.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(true);hitObject.FindChild("Power-Bg-Box/value-bg/txt-value").GetComponent<TextMesh>().text=num.ToString();}
else{hitObject.FindChild("Power-Bg-Box/ArrowCount/txt-value").GetComponent<TextMesh>().text=Constants.poisonArrowCnt.ToString();}}
else if(Constants.note>=num){Constants.note-=num;UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Poison_Arrow_Bucks");UIManager.UIinstance.UpdateGameCurrencyFromConstans(0,0);ReadFullLevel.UpdateScore(700);GenerateArrow("PoisonArrow");}
else{UIManager.FLURRYHELPER("InGame_Shop","2_Open_Shop_Screen_From","Poison_Arrow");OpenInGameShopScreen(5);}}
else if((hitObject.name=="DrillArrow") && (backArrow.childCount<3)){
if(Constants.drillArrowCnt>0){ReadFullLevel.UpdateScore(550);GenerateArrow("DrillArrow");UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Drill_Arrow_Free");
Constants.drillArrowCnt--;
if(Constants.drillArrowCnt<=0){hitObject.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(true);hitObject.FindChild("Power-Bg-Box/value-bg/txt-value").GetComponent<TextMesh>().text=num.ToString();}
else{hitObject.FindChild("Power-Bg-Box/ArrowCount/txt-value").GetComponent<TextMesh>().text=Constants.drillArrowCnt.ToString();}}
else if ((Constants.note>=num)){Constants.note-=num;UIManager.UIinstance.UpdateGameCurrencyFromConstans(0,0);ReadFullLevel.UpdateScore(550);UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Drill_Arrow_Bucks");GenerateArrow("DrillArrow");}
else{UIManager.FLURRYHELPER("InGame_Shop","2_Open_Shop_Screen_From","Saw_Arrow");OpenInGameShopScreen(1);}}
else if((hitObject.name=="BombArrow") && (backArrow.childCount<3)){
// Hero 3 must be unlocked. If not, a popup with hero 3's unlock text is pushed, and nothing is
// charged or loaded.
if(GameDataManager.GetHeroStatus(3)==1){
if(Constants.bombArrowCnt>0){ReadFullLevel.UpdateScore(600);GenerateArrow("BombArrow");UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Blast_Arrow_Free");
Constants.bombArrowCnt--;
if(Constants.bombArrowCnt<=0){hitObject.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(true);hitObject.FindChild("Power-Bg-Box/value-bg/txt-value").GetComponent<TextMesh>().text=num.ToString();}
else{hitObject.FindChild("Power-Bg-Box/ArrowCount/txt-value").GetComponent<TextMesh>().text=Constants.bombArrowCnt.ToString();}}
else if((Constants.gold>=num)){Constants.gold-=num;UIManager.UIinstance.UpdateGameCurrencyFromConstans(0,0);ReadFullLevel.UpdateScore(600);GenerateArrow("BombArrow");UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Blast_Arrow_Gold");}
else{UIManager.FLURRYHELPER("InGame_Shop","2_Open_Shop_Screen_From","Blast_Arrow");OpenInGameShopScreen(2);}}
else{GameObject go=UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","BombArrowPopup");go.GetComponent<CommonPopup>().Set_Hero_Unlock_Text(3);UIManager.UIinstance.Push(go);}}
else if((hitObject.name=="ShapeCutterArrow")&&(backArrow.childCount<3)){
// ShapeCutter needs hero 4, with the same popup fallback as Bomb.
if(GameDataManager.GetHeroStatus(4)==1){
if(Constants.shapeCutterArrowCnt>0){ReadFullLevel.UpdateScore(650);GenerateArrow("ShapeCutterArrow");UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Shape_Cutter_Arrow_Free");
Constants.shapeCutterArrowCnt--;
if(Constants.shapeCutterArrowCnt<=0){hitObject.FindChild("Power-Bg-Box/ArrowCount").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/img-locked").gameObject.SetActive(false);hitObject.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(true);hitObject.FindChild("Power-Bg-Box/value-bg/txt-value").GetComponent<TextMesh>().text=num.ToString();}
else{hitObject.FindChild("Power-Bg-Box/ArrowCount/txt-value").GetComponent<TextMesh>().text=Constants.shapeCutterArrowCnt.ToString();}}
else if(Constants.note>=num){Constants.note-=num;UIManager.UIinstance.UpdateGameCurrencyFromConstans(0,0);ReadFullLevel.UpdateScore(650);GenerateArrow("ShapeCutterArrow");UIManager.FLURRYHELPER("Power_Used","1_Power_Used","Shape_Cutter_Arrow_Bucks");}
else{UIManager.FLURRYHELPER("InGame_Shop","2_Open_Shop_Screen_From","Drill_Arrow");OpenInGameShopScreen(3);}}
else{GameObject obj3=UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","ShapeCutterArrowPopup");obj3.GetComponent<CommonPopup>().Set_Hero_Unlock_Text(4);UIManager.UIinstance.Push(obj3);}}}
/// <summary>
/// Once Back holds more than 2 children, every child whose name lacks Side is destroyed, so the
/// side pieces stay and the previous arrow goes. Destroy takes effect at the end of the frame. The
/// new pooled arrow is parented to Back, copies its rotation and sits 1 unit up locally.
/// </summary>
private void GenerateArrow(string arrowName){var parent=Bow.transform.FindChild("Back");
        
if(parent.childCount>2){
foreach(Transform child in parent){
if(!child.name.Contains("Side")){Destroy(child.gameObject);}}}
var arrow=InstantiatePoolObject.SpawnPoolObject(arrowName);arrow.parent=parent;arrow.eulerAngles=parent.eulerAngles;arrow.localPosition=new Vector3(0f,1f,0f);}
    
/// <summary>
/// Adds one of the named power. With false, used for free arrows during play, it raises
/// ReadFullLevel's level count and makes that arrow current. With true, it raises the saved
/// Constants stock, but only for types that have one, then saves all stocks. FreeArrowLoaded is set
/// to 1 first and reset to 0 only for unknown names.
/// </summary>
private void IncreacePowerCount(string tagName,bool isLevelCompleted=true){PlayerPrefs.SetInt("FreeArrowLoaded",1);
switch(tagName){
case "NormalArrow":if(!isLevelCompleted){ReadFullLevel.normalArrowCnt++;ReadFullLevel.CurrentArrow="NormalArrow";}break;
case "LaserArrow":if(!isLevelCompleted){ReadFullLevel.laserArrowCnt++;ReadFullLevel.CurrentArrow="LaserArrow";}
else{Constants.laserArrowCnt++;}break;
case "PoisonArrow":
if(!isLevelCompleted){ReadFullLevel.poisonArrowCnt++;ReadFullLevel.CurrentArrow="PoisonArrow";}
else{Constants.poisonArrowCnt++;}break;
case "TapArrow":if(!isLevelCompleted){ReadFullLevel.tapArrowCnt++;ReadFullLevel.CurrentArrow="TapArrow";}break;
case "DrillArrow":
if(!isLevelCompleted){ReadFullLevel.drillArrowCnt++;ReadFullLevel.CurrentArrow="DrillArrow";}
else{Constants.drillArrowCnt++;}break;
case "TrippleShotArrow":if(!isLevelCompleted){ReadFullLevel.trippleshotArrowCnt++;ReadFullLevel.CurrentArrow="TrippleShotArrow";}break;
case "BounceArrow":if(!isLevelCompleted){ReadFullLevel.bounceArrowCnt++;ReadFullLevel.CurrentArrow = "BounceArrow";}break;
case "BombArrow":
if(!isLevelCompleted){ReadFullLevel.bombArrowCnt++;ReadFullLevel.CurrentArrow="BombArrow";}
else{Constants.bombArrowCnt++;}break;
case "ShapeCutterArrow":
if(!isLevelCompleted){ReadFullLevel.shapeCutterArrowCnt++;ReadFullLevel.CurrentArrow="ShapeCutterArrow";}
else{Constants.shapeCutterArrowCnt++;}break;
// Trajectory and MissileArrow change only the saved stock. With false they add nothing, yet
// FreeArrowLoaded stays at 1.
case "Trajectory":if(isLevelCompleted){Constants.trajectoryCnt++;}break;
case "MissileArrow":if(isLevelCompleted){Constants.homingMissileCnt++;}break;
default:PlayerPrefs.SetInt("FreeArrowLoaded",0);break;}
// Writes every stock count through GameDataManager.SetArrowCount, not only the one that changed.
if(isLevelCompleted){GameDataManager.SetArrowCount("SlowDown",Constants.slowDownCnt);GameDataManager.SetArrowCount("Shield",Constants.shieldCnt);GameDataManager.SetArrowCount("Trajectory",Constants.trajectoryCnt);GameDataManager.SetArrowCount("HomingMissile",Constants.homingMissileCnt);GameDataManager.SetArrowCount("LaserArrow",Constants.laserArrowCnt);GameDataManager.SetArrowCount("PoisonArrow",Constants.poisonArrowCnt);GameDataManager.SetArrowCount("DrillArrow",Constants.drillArrowCnt);GameDataManager.SetArrowCount("BombArrow",Constants.bombArrowCnt);GameDataManager.SetArrowCount("ShapeCutterArrow",Constants.shapeCutterArrowCnt);}}
/// <summary>
/// Started by name from CheckOtherPowers. For each FlyingZombie it stops the tween and has
/// BalloonModeScript reset its speed, once while the slow-down flag is set. After 15 seconds it
/// restores pitch to 1, clears the flag and resets every balloon's speed again.
/// </summary>
private IEnumerator ResetBalloonModePower(){
foreach(GameObject flyingZombie in GameObject.FindGameObjectsWithTag("FlyingZombie")){iTween.Stop(flyingZombie);base.transform.root.GetComponent<BalloonModeScript>().ResetBalloonSpeed(flyingZombie);}
yield return new WaitForSeconds(15f);Camera.main.audio.pitch=1f;Constants.isSlowDownBalloonPowerActive=false;
foreach(GameObject flyingZombie in GameObject.FindGameObjectsWithTag("FlyingZombie")){iTween.Stop(flyingZombie);base.transform.root.GetComponent<BalloonModeScript>().ResetBalloonSpeed(flyingZombie);}}
/// <summary>
/// Spawns the in-game shop, sets it to the given sku, then pushes it onto UIManager's stack.
/// </summary>
private void OpenInGameShopScreen(int sku){var pNode=UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs/InGameShop-Screen","InGameShop-Screen");pNode.GetComponent<InGameShop>().initinGameSkus(sku);UIManager.UIinstance.Push(pNode);}

/// <summary>
/// Hides the price display and attaches a CoolDownBar to the power button at -0.5 in z. The bar is
/// offset -0.12 in x on every power except Trajectory. It runs for timer seconds, animated or not.
/// A timer of 0 is used where no countdown applies.
/// </summary>
public void CreateCoolDown(float timer,bool isAnimate,Transform hitObject){hitObject.FindChild("Power-Bg-Box/value-bg").gameObject.SetActive(false);var go=UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","CoolDownBar");go.transform.parent=hitObject;if(hitObject.name=="Trajectory"){go.transform.localPosition=new Vector3(0f,0,-0.5f);}else{go.transform.localPosition=new Vector3(-0.12f,0,-0.5f);}go.GetComponent<s_CoolDownBar>().StartAnimation(timer,isAnimate);}}
