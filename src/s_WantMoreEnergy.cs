using UnityEngine;
using System.Collections;

/// <summary>
/// The "want more energy" popup, pushed by Let's Rock with no energy left. LastScreenName is the
/// screen it was opened over, the one to return to.
/// </summary>
public class s_WantMoreEnergy : MonoBehaviour
{
	public string LastScreenName = string.Empty;

	void Start()
	{
		Debug.Log("s_WantMoreEnergy: no energy, opened over " + LastScreenName);
	}
}
