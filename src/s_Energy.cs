using UnityEngine;
using System.Collections;

// **************************************
// Attach this script to Energy button
// Use to load enrgy form prefs
// **************************************

public class s_Energy : MonoBehaviour
{	
	/// <summary>
	/// Seconds left until the next energy point. It is static so other screens read the same
	/// countdown.
	/// </summary>
	public static float StartTime				= 0;
	private float initialtimer;
	public static string txtDisplayTime			= string.Empty;
	
	public TextMesh txtEnergyButton;

	private int TimeValue								= 1; // UPDATE TIMER EVERY SECOND
	
	// Use this for initialization	
	IEnumerator Start ()
	{		
		// Refill interval in seconds; 30 minutes gives 1800.
		initialtimer = 60*Constants.ENERGY_REFILL_TIMER_MINS;
		
		// For Free lives during Facebook Invite Friends
		PlayerPrefs.SetInt("InvitedOnce",1);
		PlayerPrefs.SetInt("isGameLaunched",0);
		
		yield return new WaitForSeconds(0.1f);

		ReadLocalTime();
	}
	
	/// <summary>
	/// The stamp is stored as DateTime.ToBinary text. Adding (now − saved) to saved yields the
	/// current time, so this always stamps now, even when nothing was saved yet.
	/// </summary>
	void SaveLocalTime()
	{
		long savedTimeBinary = System.Int64.Parse(PlayerPrefs.GetString("LocalTime","0"));
		System.DateTime savedTime = System.DateTime.FromBinary(savedTimeBinary);
		savedTime = savedTime.AddSeconds((System.DateTime.Now - savedTime).TotalSeconds);
		PlayerPrefs.SetString("LocalTime",savedTime.ToBinary().ToString());
	}
	
	void ReadLocalTime()
	{
		// Determines the current amount of energy the player is supposed to have, based on how much offline time has passed
		if(Constants.energy < Constants.FULL_ENERGY)
		{
			// IF TIME DOESN'T EXIST YET, SET TO CURRENT
			if(PlayerPrefs.GetString("LocalTime", "0") == "0")
			{
				SaveLocalTime();
			}
			
			long savedTimeBinary = System.Int64.Parse(PlayerPrefs.GetString("LocalTime","0"));
			
			// GO BACK AND COMPARE TO LAST SAVED TIME
			System.DateTime lastTime = System.DateTime.FromBinary(savedTimeBinary);
			System.DateTime newTime = System.DateTime.Now;
			// With an 1800 s interval, 4000 s away grants 2 points and rewinds the stamp by the
			// 400 s remainder, so partial progress carries over and the timer resumes at 1400.
			System.TimeSpan diff = newTime.Subtract(lastTime);
			
			// IF NEW TIME HAS EXCEEDED INITIAL TIMER VALUE, GIVE ENERGY AND WAIT REST OF TIME
			if(diff.TotalSeconds > initialtimer)
			{
				// Total time passed divided by the refill speed
				Constants.energy += (int)(diff.TotalSeconds / initialtimer);
				
				// UPDATE UI
				if(txtEnergyButton != null)
				{
					txtEnergyButton.text = Constants.energy.ToString();
				}
				
				// SET LAST LOGIN TO THE START OF THE PARTIAL INTERVAL
				PlayerPrefs.SetString("LocalTime",System.DateTime.Now.AddSeconds(-(diff.TotalSeconds % initialtimer)).ToBinary().ToString());
				
				
				// Clamps energy to the range 0 to FULL_ENERGY after the offline gain.
				if(Constants.energy < 0)
				{
					Constants.energy=0;
				}
				else if(Constants.energy >= Constants.FULL_ENERGY)
				{
					Constants.energy = Constants.FULL_ENERGY;
				}
				else
				{
					// Start the timer at what remains since the last energy increment
					StartTime = initialtimer - (int)(diff.TotalSeconds % initialtimer);
					
					if(StartTime > initialtimer)
					{
						StartTime = initialtimer;
					}

					PlayerPrefs.SetFloat("TimerStartTime", StartTime);
				}
			}
			else	// START WHERE IT WAS
			{
				// START WHERE IT WAS AT BEFORE IT CLOSED
				StartTime = initialtimer - (int)diff.TotalSeconds;
				
				// IF STARTS OVER INIT TIMER BECAUSE IT CARRIES OVER, SET TIME TO CURRENT TIME
				if(StartTime > initialtimer)
				{
					// diff is negative when the device clock moved backwards. The countdown is
					// then capped at one interval and the stamp reset to now.
					StartTime = initialtimer;
					
					PlayerPrefs.SetString("LocalTime",System.DateTime.Now.ToBinary().ToString());
				}

				PlayerPrefs.SetFloat("TimerStartTime", StartTime);
			}
		}
		else
		{
			// SET LOCALTIME
			PlayerPrefs.SetString("LocalTime",System.DateTime.Now.ToBinary().ToString());
		}
		
		if(Constants.energy >= Constants.FULL_ENERGY)
		{
			Constants.energy = Constants.FULL_ENERGY;
		}
		
		// The timer runs only below full energy; at full the timer label is cleared.
		if(Constants.energy < Constants.FULL_ENERGY)
		{
			StartCoroutine("CallTimer");
		}
		else if(txtEnergyButton != null)
		{
			txtEnergyButton.text = Constants.energy.ToString();
			
			//SET TIMER TEXT TO EMPTY
			txtEnergyButton.transform.parent.FindChild("txt-EnergyTimer").GetComponent<TextMesh>().text = string.Empty;
		}
	}

	void OnApplicationQuit()
	{
		// Energy and the refill stamp are persisted on quit so the next launch can credit offline
		// time.
		PlayerPrefs.SetInt("energy", Constants.energy);
		GameDataManager.SetGameDataField("Energy", Constants.energy.ToString());
		PlayerPrefs.SetString("CurrentCharacter", Constants.CurrentCharacter);
		GameDataManager.SetGameDataField("EnergyTimer", PlayerPrefs.GetString("LocalTime","0"));
		CloudDataController.Set_StateData();
	}
	
	void OnApplicationPause(bool pause)    
	{
		if(pause)
		{
			PlayerPrefs.SetInt("energy", Constants.energy);
			
			GameDataManager.SetGameDataField("Energy", Constants.energy.ToString());
			
			PlayerPrefs.SetString("CurrentCharacter", Constants.CurrentCharacter);
			
			GameDataManager.SetGameDataField("EnergyTimer", PlayerPrefs.GetString("LocalTime","0"));
			
			StopCoroutine("CallTimer");
		}
		else
		{
			PlayerPrefs.SetInt("energy", Constants.energy);
			
			// On resume, ReadLocalTime credits the time away and restarts the timer. During play,
			// the back button action then fires unless help is showing or timeScale is not 1.
			Constants.energy = PlayerPrefs.GetInt("energy");
			
			ReadLocalTime();

			if(Constants.isPlayingGame && !HelpManager.isShowingHelp && Time.timeScale == 1f)
			{
				UIManager.UIinstance.OnBackButtonPressed();
			}
		}
	}
	
	IEnumerator Manage_session()
	{
		yield return new WaitForSeconds (0);
	}

	// Stop the timer as per GameModel's need
	public void StopTimer()
	{
		StopCoroutine("CallTimer");
	}
	
	// Start the timer as per Gamemodel's need
	public void StartTimer()
	{
		StopTimer();
		
		// Restarts a full interval and stamps now, so offline credit counts from here.
		StartTime = initialtimer;
		SaveLocalTime();
		StartCoroutine("CallTimer");
	}
	
	IEnumerator CallTimer()
	{
		while(true)
		{
			yield return new WaitForSeconds(TimeValue);

			if(Constants.energy < Constants.FULL_ENERGY)
			{
				StartTime -= TimeValue;

				// Formats as mm:ss; 125 s gives "02:05".
				txtDisplayTime = string.Format("{0:D2}:{1:D2}",(int)StartTime/60,(int)StartTime%60);
				if(StartTime <= 0)
				{
					StartTime = initialtimer;
					
					Constants.energy++;
					if(txtEnergyButton != null)
					{
						txtEnergyButton.text = Constants.energy.ToString();
					}
					
					if(Constants.energy >= Constants.FULL_ENERGY)
					{
						Constants.energy = Constants.FULL_ENERGY;
						
						if(txtEnergyButton != null)
						{
							// At full energy the button stops taking clicks.
							txtEnergyButton.transform.parent.GetComponent<Collider>().enabled = false;
							
							txtEnergyButton.text = Constants.energy.ToString();
							txtEnergyButton.transform.parent.FindChild("txt-EnergyTimer").GetComponent<TextMesh>().text = string.Empty;
						}
						StopCoroutine("CallTimer");
					}
					
					// Restamps after each point so the next offline calculation measures from now.
					SaveLocalTime();
				}
			}
			else
			{
				StartTime = initialtimer;
				txtDisplayTime = null;

				if(Constants.energy >= Constants.FULL_ENERGY)
				{
					Constants.energy = Constants.FULL_ENERGY;
					
					if(txtEnergyButton != null)
					{
						txtEnergyButton.transform.parent.GetComponent<Collider>().enabled = false;
						
						txtEnergyButton.text = Constants.energy.ToString();
						txtEnergyButton.transform.parent.FindChild("txt-EnergyTimer").GetComponent<TextMesh>().text = string.Empty;
					}
				}
				break;
			}
		}
	}
}
