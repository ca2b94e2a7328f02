using UnityEngine;
using Xunit;

public class EngineScriptTests
{
	[Fact]
	public void SaveDataTextIsEncryptedAndDecryptedBack()
	{
		string secret = DataEncryptor.Encrypt("energy=5;gold=120");
		Assert.NotEqual("energy=5;gold=120", secret);
		Assert.Equal("energy=5;gold=120", DataEncryptor.Decrypt(secret));
	}

	[Fact]
	public void AutoDestroyRemovesItsObjectAfterTheDelayEvenWhilePaused()
	{
		Engine.Reset();
		var blast = new GameObject("Blast");
		blast.AddComponent<AudioSource>();
		blast.AddComponent<AutoDestroyScript>().DestoryGameObject(1f);
		Time.timeScale = 0;
		Engine.Run(0.5f);
		Assert.True(blast != null);
		Engine.Run(0.6f);
		Assert.True(blast == null);
		Time.timeScale = 1;
	}
}
