using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Screen and flow manager on the UI root (s_Energy sits on the same GameObject). It owns the UI
/// camera, the menu and gameplay music clips, the screen stack, message popups, analytics and the
/// touch lock.
/// </summary>
public class UIManager : MonoBehaviour
{
	public static UIManager UIinstance;

	// Global touch lock, checked before every button.
	public static bool isTouchAvailable = true;

	public Camera UICamera;

	public AudioClip a_GamePlayBg;
	public AudioClip a_MainBg1;
	public AudioClip a_MainBg2;
	public AudioClip a_MainBg3;
	public AudioClip a_BtnClick;

	public Shader additiveVertexColor;

	// Currency labels, refreshed by UpdateGameCurrencyFromConstans when set.
	public TextMesh txtGold;
	public TextMesh txtNote;

	// The screens shown, the current one on top. FlowStackScreen is the same stack.
	public Stack<GameObject> FlowStack = new Stack<GameObject>();

	public Stack<GameObject> FlowStackScreen
	{
		get { return FlowStack; }
	}

	private float touchEnableTime = 0;

	void Awake()
	{
		UIinstance = this;
		isTouchAvailable = true;
		Constants.LoadFromGameData();
	}

	/// <summary>
	/// Sends an analytics event with one parameter.
	/// </summary>
	public static void FLURRYHELPER(string evt, string key, string value)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters[key] = value;
		FlurryAnalytics.LogEvent(evt, parameters);
	}

	/// <summary>
	/// A live copy of a Resources prefab, named as the prefab: the game finds some of them by name
	/// (GameObject.Find("GamePlayRootObject")).
	/// </summary>
	public GameObject SpawnObjectFromResource(string folder, string name)
	{
		GameObject spawned = Instantiate(Resources.Load(folder + "/" + name)) as GameObject;
		spawned.name = spawned.name.Replace("(Clone)", string.Empty);
		return spawned;
	}

	/// <summary>
	/// Shows a screen on top of the current one. The screen keeps the parent its caller gave it.
	/// </summary>
	public void Push(GameObject screen)
	{
		screen.SetActive(true);
		FlowStack.Push(screen);
		Debug.Log("UIManager: push " + screen.name + " (" + FlowStack.Count + " on the stack)");
	}

	/// <summary>
	/// The current screen is done: it is hidden and stays on the stack, the caller removes it
	/// (SpinManager pops the boost screen through FlowStackScreen once gameplay is spawned).
	/// </summary>
	public void OnNextButtonPressed()
	{
		GameObject current = Top();
		if(current != null)
		{
			current.SetActive(false);
			Debug.Log("UIManager: next, hide " + current.name);
		}
		else
		{
			Debug.Log("UIManager: next, no screen");
		}
	}

	/// <summary>
	/// Hides the current screen and shows the given one (the level complete and level fail screens).
	/// </summary>
	public void OnNextButtonPressed(GameObject screen)
	{
		OnNextButtonPressed();
		Push(screen);
	}

	/// <summary>
	/// Closes the screen on top: it is taken off the stack and destroyed.
	/// </summary>
	public void OnCloseButtonPressed()
	{
		GameObject current = Top();
		if(current == null)
		{
			Debug.Log("UIManager: close, no screen");
			return;
		}
		FlowStack.Pop();
		Debug.Log("UIManager: close " + current.name + " (" + FlowStack.Count + " on the stack)");
		Destroy(current);
	}

	/// <summary>
	/// Back key: while a level is played, it pauses the game with the pause screen.
	/// </summary>
	public void OnBackButtonPressed()
	{
		if(Constants.isPlayingGame && Time.timeScale != 0)
		{
			GamePlayHUD hud = (GamePlayHUD)FindObjectOfType(typeof(GamePlayHUD));
			if(hud != null)
			{
				Debug.Log("UIManager: back, pause");
				hud.PauseGame();
				SetTimeScale(0);
			}
		}
	}

	public void OnBtnClickSound(GameObject btn, bool playSound = true, bool animate = true)
	{
		if(playSound && Constants.SOUND_STATUS == 0 && a_BtnClick != null && UICamera != null && UICamera.audio != null)
		{
			UICamera.audio.PlayOneShot(a_BtnClick);
		}
	}

	/// <summary>
	/// Locks the buttons for the given real seconds (a paused game still unlocks).
	/// </summary>
	public void DisableButtonTouch(float seconds)
	{
		isTouchAvailable = false;
		touchEnableTime = Time.realtimeSinceStartup + seconds;
		StartCoroutine(EnableButtonTouch());
	}

	IEnumerator EnableButtonTouch()
	{
		while(Time.realtimeSinceStartup < touchEnableTime)
		{
			yield return null;
		}
		isTouchAvailable = true;
	}

	public void SetTimeScale(float t)
	{
		Time.timeScale = t;
	}

	public void ShowMessage(string message, string titleTextId, bool flag = true)
	{
		Debug.Log("UIManager: message [" + titleTextId + "] " + message);
	}

	public void ShowMessage_shopscreen(string message, string titleTextId, bool flag)
	{
		ShowMessage(message, titleTextId, flag);
	}

	/// <summary>
	/// Saves the gold and bucks in Constants and refreshes their labels. The arguments are shown on
	/// top of it and are not added: the spin reward they carry is credited at Let's Rock.
	/// </summary>
	public void UpdateGameCurrencyFromConstans(int gold, int note)
	{
		GameDataManager.SetGameDataField("gold", Constants.gold.ToString());
		GameDataManager.SetGameDataField("note", Constants.note.ToString());
		if(txtGold != null)
			txtGold.text = (Constants.gold + gold).ToString();
		if(txtNote != null)
			txtNote.text = (Constants.note + note).ToString();
		Debug.Log("UIManager: gold " + (Constants.gold + gold) + ", notes " + (Constants.note + note));
	}

	public void OpenShopScreen(int tab)
	{
		Debug.Log("UIManager: shop, tab " + tab);
	}

	// The online services (billing, ads, sign-in, cloud) are reached here through their local stand-ins.
	public bool isInternetAvailable()
	{
		return true;
	}

	// The screen on top; screens destroyed with their level are dropped first.
	GameObject Top()
	{
		while(FlowStack.Count > 0 && FlowStack.Peek() == null)
		{
			FlowStack.Pop();
		}
		return FlowStack.Count > 0 ? FlowStack.Peek() : null;
	}
}
