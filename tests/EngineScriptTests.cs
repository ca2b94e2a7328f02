/*
 * Tests that a saved game-data field is stored encrypted and reloads into Constants, and that
 * AutoDestroyScript destroys its object after its delay even while paused.
 */
using UnityEngine;
using Xunit;

public class EngineScriptTests
{
	// A game-data field the game saves is kept encrypted under the game's key and read back.
	[Fact]
	public void SavedGameFieldIsEncryptedAndReadBack()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Constants.LoadFromGameData();
		GameDataManager.Update_InAppRewardData("gold", 120);
		string stored = PlayerPrefs.GetString("gd_gold");
		Assert.NotEqual("120", stored);
		Assert.Equal("120", DataEncryptor.Decrypt(stored));
		// Zeroing gold first shows the 120 comes from the reload.
		Constants.gold = 0;
		Constants.LoadFromGameData();
		Assert.Equal(120, Constants.gold);
	}

	[Fact]
	public void AutoDestroyRemovesItsObjectAfterTheDelayEvenWhilePaused()
	{
		Engine.Reset();
		var blast = new GameObject("Blast");
		blast.AddComponent<AudioSource>();
		blast.AddComponent<AutoDestroyScript>().DestoryGameObject(1f);
		// At timeScale 0, the object survives 0.5 s but is gone by 1.1 s, past the 1 s delay.
		Time.timeScale = 0;
		Engine.Run(0.5f);
		Assert.True(blast != null);
		Engine.Run(0.6f);
		Assert.True(blast == null);
		Time.timeScale = 1;
	}
}
