/*
 * Checks that LocaleText fills a sibling TextMesh from locale ids, swapping each placeholder token
 * for its value, and that WrapTextMesh then breaks that text into lines of a set width.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game's own core classes: locale texts.
public class CoreTests
{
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
		// With a width of 20 the expected lines run 20, 19 and 18 characters, each broken at a
		// space.
		wrap.Wrap();
		Assert.Equal("Protect the innocent\nboy. Do not let the\nzombies reach him.", mesh.text);
	}
}
