using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

// The game's own core classes: level files, saved game data, locale texts.
public class CoreTests
{
	[Fact]
	public void LevelFileIsReadIntoEntriesInOrder()
	{
		XDocument xml = XDocument.Parse(
			"<Level>" +
			"<Object name=\"Bow\"><Position x=\"-6\" y=\"-2\" z=\"0\"/><Rotation x=\"0\" y=\"0\" z=\"90\"/></Object>" +
			"<Object name=\"cameraXml\"><Default Size=\"7\"/><RemainingArrow Value=\"3\"/></Object>" +
			"<Object name=\"GhostZombiePoints\"><Position x=\"1\" y=\"2\" z=\"0\"/><Point x=\"4\" y=\"0\" z=\"0\"/></Object>" +
			"<Object name=\"GhostZombiePoints\"><Position x=\"5\" y=\"2\" z=\"0\"/><Point x=\"8\" y=\"1\" z=\"0\"/></Object>" +
			"</Level>");

		XMLParser.XMLInst.FillData(xml);

		Assert.Equal(new[] { "Bow", "cameraXml", "GhostZombiePoints", "GhostZombiePoints" }, XMLParser.data.ConvertAll(d => d.Name).ToArray());
		XMLParser.ObjectData bow = XMLParser.data[0];
		Assert.Equal("-6", bow._Position.x);
		Assert.Equal("90", bow._Rotation.z);
		Assert.Equal("1", bow._Scale.y);			// left out: 1,1,1
		XMLParser.ObjectData cam = XMLParser.data[1];
		Assert.Equal("7", cam._Default.Size);
		Assert.Equal("8", cam._MaxCameraSize.Size);	// left out: reads as 8 for every mode reader
		Assert.Equal("3", cam._RemainingArrow.Value);
		Assert.Null(cam._MultiScreen);

		// The second ghost's element; its first descendant is the Position the point readers skip.
		XElement ghost = XMLParser.XMLInst.GetDataFromField(xml, "Object", "name", "GhostZombiePoints", 1);
		List<XElement> inside = new List<XElement>(ghost.Descendants());
		Assert.Equal("Position", inside[0].Name.LocalName);
		Assert.Equal("8", (string)inside[1].Attribute("x"));
		Assert.Null(XMLParser.XMLInst.GetDataFromField(xml, "Object", "name", "LinePoints", 0));
	}

	[Fact]
	public void SavedGameDataIsReadBackAfterAReload()
	{
		Engine.Reset();
		string file = Path.Combine(Path.GetTempPath(), "coretests-prefs-" + System.Guid.NewGuid().ToString("N") + ".txt");
		string oldPath = Engine.PrefsPath;
		Engine.PrefsPath = file;
		try
		{
			PlayerPrefs.DeleteAll();
			Constants.LoadFromGameData();
			Assert.Equal("Granny", Constants.CurrentCharacter);
			Assert.Equal(Constants.FULL_ENERGY, Constants.energy);
			Assert.Equal(1, Constants.LAST_UNLOCKED_LEVEL);

			GameDataManager.SetGameDataField("highestunlocklevel", "12");
			Constants.CurrentCharacter = "Rugby";
			Constants.energy = 2;
			Constants.SaveToGameData();
			GameDataManager.Update_InAppRewardData("gold", 30);
			GameDataManager.Update_InAppRewardData("LaserArrow", 1);
			GameDataManager.Update_InAppRewardData("Hero", 3);
			GameDataManager.SetArrowStatus("TrippleShotArrow", 1);
			int dcId = GameDataManager.Set_StartDailyChallange(1);
			DailyChallanges_Manager.UpdateDailyChallengeObjectCounter(dcId, 1);
			GameDataManager.Update_DailyChallange();

			// Reload: a fresh PlayerPrefs read from a copy of the file, and the inventory cleared.
			string copy = file + ".copy";
			File.Copy(file, copy);
			Engine.PrefsPath = copy;
			Constants.gold = Constants.laserArrowCnt = Constants.energy = 0;
			Constants.CurrentCharacter = null;
			DailyChallanges_Manager.mlist_Daily_Challange = null;

			Constants.LoadFromGameData();
			Assert.Equal(30, Constants.gold);
			Assert.Equal(1, Constants.laserArrowCnt);
			Assert.Equal(2, Constants.energy);
			Assert.Equal("Rugby", Constants.CurrentCharacter);
			Assert.Equal(12, Constants.LAST_UNLOCKED_LEVEL);
			Assert.Equal(1, GameDataManager.GetHeroStatus(3));
			Assert.Equal(1, GameDataManager.GetArrowStatus("TrippleShotArrow"));
			GameDataManager.Current_DailyChallange(dcId);
			DailyChallange dc = DailyChallanges_Manager.mlist_Daily_Challange[0];
			Assert.Equal(dcId, dc.goalId);
			Assert.Equal(1, dc.totalCount);
			Assert.Equal(1, dc.status);
			File.Delete(copy);
		}
		finally
		{
			Engine.PrefsPath = oldPath;
			File.Delete(file);
			DailyChallanges_Manager.mlist_Daily_Challange = null;
		}
	}

	[Fact]
	public void LocaleTextIsFormattedAndWrapped()
	{
		Engine.Reset();
		GameObject label = new GameObject("txt-message");
		TextMesh mesh = label.AddComponent<TextMesh>();
		LocaleText text = label.AddComponent<LocaleText>();

		text.SetLocaleFormattedTextID("Inst_5_1", new List<TextFormation> { new TextFormation("###", "3"), new TextFormation("@@@", "10") });
		Assert.Equal("Kill 3 of the 10 flying zombies!", mesh.text);

		text.SetLocaleFormattedTextID("boost_title", "###", "12");
		Assert.Equal("Level 12", mesh.text);

		text.SetLocaleTextID("Inst_28_1");
		WrapTextMesh wrap = label.AddComponent<WrapTextMesh>();
		wrap.desiredWidthOfMesh = 20;
		wrap.Wrap();
		Assert.Equal("Protect the innocent\nboy. Do not let the\nzombies reach him.", mesh.text);
	}
}
