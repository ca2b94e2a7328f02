/*
 * Sets up a gameplay level and holds its shared state. Start resets per-level counters, derives
 * the episode from the level number, starts SetupLevel and caches the HUD score and target text
 * meshes in static fields, which the static UpdateScore and UpdateTargetText then use when called
 * from other scripts. SetupLevel resets the Constants flags, loads the episode background and
 * attaches the script for the level's game mode, chosen by which mode list holds the level id.
 * OnDisable restores menu camera, music and audio settings and resets the game mode. The remaining
 * coroutines delay sounds, time-scale resets and line fading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReadFullLevel : MonoBehaviour {

	/// <summary>
	/// Static, so values persist across levels until reset; RemainZombies and LevelTotalZombies
	/// here are separate from the Constants fields of the same names.
	/// </summary>
	public static int RemainZombies=0,LevelTotalZombies=20,MinimumOnScreenZombie=6; 
	public static int ZombieType1=0,ZombieType2=0;

	public static TextMesh txtScore,txtTarget;
	public static string CurrentArrow=string.Empty;
	/// <summary>
	/// Per-arrow-type counters, all zeroed by SetupLevel.
	/// </summary>
	public static int shapeCutterArrowCnt=0,normalArrowCnt=0,bounceArrowCnt=0,trippleshotArrowCnt=0,tapArrowCnt=0,drillArrowCnt=0,bombArrowCnt=0,laserArrowCnt=0,poisonArrowCnt=0;

	public static int zombieDirection=0;
	/// <summary>
	/// totalKilledZombie is counted by RagdollScript outside normal mode and mode 4, and together
	/// with screenOutZombie decides when a balloon level ends.
	/// </summary>
	public static int totalKilledZombie=0,screenOutZombie=0;
	public static int bombcount=0;
	public static int selectedArrowIndex=0;
	public static float LevelstartupTime;
	public static Transform scoreBoard;
	public static bool isBowAttached=false;

	/// <summary>
	/// One terrain material per episode; the mode scripts get index EpisodeNo-1, so episodes 1 to 5
	/// need all five entries.
	/// </summary>
	public Ferr2DT_TerrainMaterial[] shapeMaterials=new Ferr2DT_TerrainMaterial[5];
	public List<Transform> arrowTransforms=new List<Transform>();

	public static bool isStrongZombieSoundPlaying=false;
	public static float glassSoundState=0f;
	int EpisodeNo=1;
	// Use this for initialization
	void Start () {
		// Gameplay runs with the listener at 0.3 and camera music at full volume with no clip;
		// OnDisable sets them back to 0.15 and 0.5.
		AudioListener.volume = 0.3f;
		Camera.main.audio.volume = 1f;
		Camera.main.audio.clip=null;
		
		selectedArrowIndex=0;
		Constants.LevelScore=0;
		Constants.totalArrowFired=0;
		Constants.totalKilledZombies=0;
		// Real time is used so the start stamp is unaffected by Time.timeScale.
		LevelstartupTime=Time.realtimeSinceStartup;
		CurrentArrow=string.Empty;
		// The level id is stored as text; int.Parse throws on a non-numeric value.
		Constants.CURRENT_LEVEL=int.Parse(LevelEditor.EditLevel_ID);

		// Every 24 levels form one episode, so level 30 lands in 25 to 48 and gives episode 2;
		// levels above 120 use episode 1, and the result depends only on the level number.
		EpisodeNo=Random.Range(1,6);
		if(Constants.CURRENT_LEVEL<=24)
			EpisodeNo=1;
		else if(Constants.CURRENT_LEVEL>24 && Constants.CURRENT_LEVEL<=48)
			EpisodeNo=2;
		else if(Constants.CURRENT_LEVEL>48 && Constants.CURRENT_LEVEL<=72)
			EpisodeNo=3;
		else if(Constants.CURRENT_LEVEL>72 && Constants.CURRENT_LEVEL<=96)
			EpisodeNo=4;
		else if(Constants.CURRENT_LEVEL>96 && Constants.CURRENT_LEVEL<=120)
			EpisodeNo=5;
		else
	   		EpisodeNo=1;
		
		// StartCoroutine runs SetupLevel synchronously up to its first yield, so the mode script
		// is attached before the HUD lookups below.
		StartCoroutine(SetupLevel());
		// These static references must be set before any UpdateScore or UpdateTargetText call.
		scoreBoard=transform.FindChild("GamePlayHUD/ScoreBoard/ScoreBoard");
		txtScore=scoreBoard.FindChild("txtScore").GetComponent<TextMesh>();
		txtTarget=scoreBoard.FindChild("txtTarget").GetComponent<TextMesh>();
		transform.FindChild("GamePlayHUD").FindChild("txtLevel").GetComponent<TextMesh>().text="Level - "+Constants.CURRENT_LEVEL.ToString();
	}

	/// <summary>
	/// Runs SetupLevel again without redoing Start's score reset, episode choice or HUD lookups.
	/// </summary>
	public void LoadLevel()
	{
		StartCoroutine(SetupLevel());
	}

	IEnumerator SetupLevel()
	{
		// Resets every per-level flag and counter in Constants before the mode script is attached.
		Constants.isPlayingGame=true;
		Constants.no_of_zombies=0;
		Constants.total_no_of_arrows=0;
		Constants.isBowClicked=false;
		Constants.isExtraZombieKillPoints=false;

		Constants.RemainingArrow=0;
		Constants.LevelTotalArrows=0;
		Constants.LevelTotalZombies=0;
		isBowAttached=false;

		isStrongZombieSoundPlaying=false;
		glassSoundState=0f;
		Constants.isLevelCompleted=false;
		Constants.isLevelFailed=false;
		Constants.isTrajectoryPowerActive=false;
		Constants.isHomingMissilePowerActive=false;
		Constants.isSlowDownBalloonPowerActive=false;
		Constants.isShieldPowerActive=false;
		totalKilledZombie=0;
		trippleshotArrowCnt=0;
		tapArrowCnt=0;
		poisonArrowCnt=0;
		laserArrowCnt=0;
		shapeCutterArrowCnt=0;
		drillArrowCnt=0;
		bounceArrowCnt=0;
		bombArrowCnt=0;
		normalArrowCnt=0;

		int id = int.Parse(LevelEditor.EditLevel_ID);

				// The background prefab is chosen by episode, BG-1 to BG-5, and parented under the
				// first child of the BackgroundCamera object.
				GameObject bg= UIManager.UIinstance.SpawnObjectFromResource("Backgrounds","BG-"+EpisodeNo);
				bg.transform.parent=GameObject.Find("BackgroundCamera").transform.GetChild(0);
		 // On level 9, if hero 2 is not yet unlocked, it is unlocked and made the current
		 // character, saved locally and to the cloud.
		 if(Constants.CURRENT_LEVEL==9 && GameDataManager.GetHeroStatus(2)==0)
		 {
			 GameDataManager.SetHeroStatus(2);	
			 Constants.CurrentCharacter="Rugby";
			 GameDataManager.SetGameDataField("CurrentCharacter",Constants.CurrentCharacter);
			 CloudDataController.UpdateCloud_Gamedata("CurrentCharacter",Constants.CurrentCharacter);
		 }


		//HANDLING GAME-MODE LEVELS FROM HERE
		if(!Constants.BalloonMode_LNO.Contains(id) && !Constants.AngelMode_LNO.Contains(id) && !Constants.TopToBottomMode_LNO.Contains(id) && !Constants.ShipMode_LNO.Contains(id))
		{
		  // Levels in none of the four mode lists play normal mode, whose script also receives the
		  // arrow transforms.
		  Constants.GameMode=(int)Constants.GAMEMODE.NORMAL;
		  gameObject.AddComponent<NormalModeScript>().arrowTransforms=arrowTransforms;
		  GetComponent<NormalModeScript>().shapeMaterial=shapeMaterials[EpisodeNo-1];
		}
		else if(Constants.BalloonMode_LNO.Contains(id))
		{
		 // The mode numbers set here are the ones other scripts test: 5 balloon, 4 angel, 3
		 // top-to-bottom using BottomToTopMode, 2 ship.
		 Constants.GameMode=5;
		 gameObject.AddComponent<BalloonModeScript>();			
			 GetComponent<BalloonModeScript>().shapeMaterial=shapeMaterials[EpisodeNo-1];
		}
		else if(Constants.AngelMode_LNO.Contains(id))
		{
			 Constants.GameMode=4;
			 gameObject.AddComponent<AngelModeScript>();		
			 GetComponent<AngelModeScript>().shapeMaterial=shapeMaterials[EpisodeNo-1];
		 }
		else if(Constants.TopToBottomMode_LNO.Contains(id))
		 {
			 Constants.GameMode=3;
			 gameObject.AddComponent<BottomToTopMode>();					
			 GetComponent<BottomToTopMode>().shapeMaterial=shapeMaterials[EpisodeNo-1];
		 }
		 else if(Constants.ShipMode_LNO.Contains(id))
		 {
			 Constants.GameMode=2;
			 gameObject.AddComponent<ShipModeScript>();				
			 GetComponent<ShipModeScript>().shapeMaterial=shapeMaterials[EpisodeNo-1];
		 }
		// Ship mode leaves the camera size as it is; every other mode resets it to 5.
		if(Constants.GameMode!=2)
			Camera.main.orthographicSize=5f;
		 // A zero-second wait still yields, so the coroutine finishes on a later frame.
		 yield return new WaitForSeconds(0f);

	}	
      

	/// <summary>
	/// While zombies remain, plays the scoreboard animation and shows the count, as live over total
	/// in modes 5, 3 and 2; for example 4 left of 12 shows 4/12.
	/// </summary>
	public static void UpdateTargetText()
	{
		if(Constants.no_of_zombies > 0)
		   {
			scoreBoard.animation.Play();
			if(Constants.GameMode==5 || Constants.GameMode==3 || Constants.GameMode==2)
		       txtTarget.text=Constants.no_of_zombies+"/"+Constants.LevelTotalZombies;
			else
			   txtTarget.text = Constants.no_of_zombies.ToString();

	  	   }
		else
		   {
			// When the last zombie falls in modes 2, 3 or 5 after at least one arrow was counted,
			// three stars are stored if remaining arrows are at least LevelTotalArrows minus
			// total_no_of_arrows, and one BonusAnimation is spawned. With 10 total, 3 counted and
			// 7 remaining, the test passes.
			if(Constants.no_of_zombies==0 && Constants.LevelTotalZombies>0 && Constants.total_no_of_arrows>0)
			{
				if(Constants.GameMode==2 || Constants.GameMode==3 || Constants.GameMode==5)
				{
					if(Constants.RemainingArrow>= Constants.LevelTotalArrows-Constants.total_no_of_arrows)
					{
						PlayerPrefs.SetInt("LevelComplete_Star",3);
					}
					if(GameObject.Find("BonusAnimation")==null)
					  UIManager.UIinstance.SpawnObjectFromResource("UIPrefabs","BonusAnimation");
				}
			}
			txtTarget.text="0";
		}
	}

	/// <summary>
	/// Adds score to the level total and refreshes the HUD; with isCreateText it also spawns a
	/// pooled popup showing the points at pos, removed after one second.
	/// </summary>
	public static void UpdateScore(int score,bool isCreateText=false,Vector3 pos=default(Vector3))
	{
		Constants.LevelScore+=score;
		txtScore.text=Constants.LevelScore.ToString();
		if(isCreateText){
			Transform ScoreText=InstantiatePoolObject.SpawnPoolObject("ScoreAnimation");
			tk2dTextMesh
				popupText=ScoreText.GetChild(0).GetComponent<tk2dTextMesh>();
			popupText.text=score.ToString();
			popupText.transform.parent.position=pos;

			popupText.transform.parent.gameObject.AddComponent<AutoDestroyScript>().DestoryGameObject(1f,null);
		}
	}

	public void DestroyShapeCutterArrowLine(LineRenderer ln)
	{
		StartCoroutine(DestroyLine(ln));
	}

	/// <summary>
	/// Waits five seconds, then narrows the line from 0.3 by 0.01 every 0.1 seconds, about three
	/// seconds to reach zero, stopping early if the line is destroyed.
	/// </summary>
	IEnumerator DestroyLine(LineRenderer ln)
	{
		yield return new WaitForSeconds(5f);	
		float xWidth=0.3f;
		while(xWidth > 0f && ln!=null)
		{
			xWidth-=0.01f;
			ln.SetWidth(xWidth,xWidth);
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Restores menu state when the gameplay object is disabled: stops camera tweens, recentres the
	/// camera and picks menu music by level, below 40, below 80 or higher.
	/// </summary>
	void OnDisable()
	{
		if(Camera.main != null)
		{
			iTween.Stop(Camera.main.gameObject);
			Camera.main.transform.position=new Vector3(0f,0f,-15f);
			Camera.main.orthographicSize=5f;
			Camera.main.audio.Stop();
			Camera.main.audio.pitch=1f;
			if(Constants.CURRENT_LEVEL<40)
			   Camera.main.audio.clip=UIManager.UIinstance.a_MainBg1;
			else if(Constants.CURRENT_LEVEL<80)		
			   Camera.main.audio.clip=UIManager.UIinstance.a_MainBg2;		
			else
			   Camera.main.audio.clip=UIManager.UIinstance.a_MainBg3;					

			// Music plays only when MUSIC_STATUS is 0, matching the SOUND_STATUS checks elsewhere.
			if(Constants.MUSIC_STATUS==0)
				Camera.main.audio.Play();
			AudioListener.volume = 0.15f;
			Camera.main.audio.volume = 0.5f;

		}

		// Game mode 0 and a cleared bow flag end mode-specific behaviour; unused assets are then
		// unloaded and a generation 0 collection is forced.
		Constants.GameMode=0;
		Constants.isBowClicked=false;
		Resources.UnloadUnusedAssets();
		System.GC.Collect(0);
	}

	public void ResetTimeScale()
	{
		StartCoroutine(SetTimeScaleValue());
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so the 0.35 second delay stretches while the game is
	/// slowed.
	/// </summary>
	IEnumerator SetTimeScaleValue()
	{
		yield return new WaitForSeconds(0.35f);
		Time.timeScale=1.0f;
	}

	public void PlaySoundWithDelay(AudioClip clip,float delay)
	{
	   StartCoroutine(PlaySound(clip,delay));										
	}
	/// <summary>
	/// Plays after the delay only if this object's source is idle, sound is on and zombies remain;
	/// otherwise the clip is dropped.
	/// </summary>
	IEnumerator PlaySound(AudioClip clip,float delay)
	{
		yield return new WaitForSeconds(delay);
		if(audio.isPlaying==false && Constants.SOUND_STATUS==0 && Constants.no_of_zombies>0){
		audio.clip=clip;
		audio.Play();
		}
	}
									
}
