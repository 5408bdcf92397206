/*
 * Plays a guest's practice game against the AI through taps and touches. The first test bids a
 * card, plays every trick until the game-over panel shows, and checks the count and the score. It
 * then starts again, skips the bid and goes through the quit dialog. The second test pages through
 * the game scene's tutorial and closes it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The practice game against the AI, from the landing page.
public class PracticeTests : Play
{
	/// <summary>
	/// Keeps screen lines that contain under and "(touch)" and cuts each at its first colon, so
	/// "GameScreen/Card3: (card) (touch)" gives "GameScreen/Card3".
	/// </summary>
	static string[] Touchable (string under)
	{
		return Screen.Split ('\n').Where (l => l.Contains (under) && l.Contains ("(touch)")).Select (l => l.Substring (0, l.IndexOf (':'))).ToArray ();
	}

	[Fact]
	public void PracticeGameIsPlayedToItsEnd ()
	{
		AsGuest ();
		Tap ("AI");
		Wait (3);
		Shows ("MessageLabel: \"Please select one of your cards to bid\"", "DeckCount: \"30\"");
		Do ("touch " + Touchable ("Popup/") [0]);
		Tap ("sendcard");
		Wait (8);
		Shows ("MessageLabel: \"Game Start\"", Globals.dominantSuitType + "(Clone): (card)");
		int tricks = 0;
		// The cap of 40 touches ends the loop even if the panel never shows; a card is touched
		// only when one is touchable and it is the player's chance.
		while (!Object.FindObjectOfType<MenuScreenHandlerscene2> ().GameOverPanel.activeSelf && tricks < 40) {
			string[] cards = Touchable ("GameScreen/");
			if (cards.Length > 0 && Globals.yourChance) {
				Do ("touch " + cards [0]);
				tricks++;
			}
			Wait (0.5f);
		}
		// Each touch plays one card, so 18 touches are half of a 36-card deck, and the two scores
		// together hold all 120 points.
		Assert.Equal (18, tricks);
		Assert.Equal (120, Globals.myGameScore + Globals.otherPlayerScore);
		// The doubled backslash matches a literal backslash and n in the screen text, not a
		// newline.
		Shows ("GameOverPanel/Txt: \"You", "\\nAI : " + Globals.otherPlayerScore, "[PlayAgain]", "[Menu]");
		Tap ("PlayAgain");
		Wait (3);
		Shows ("MessageLabel: \"Please select one of your cards to bid\"", "DeckCount: \"30\"", "Player_0/Score: \"0\"");
		Tap ("Skip");
		Wait (8);
		Shows ("Player_0/ChanceRing: sprite ChanceRing");
		Tap ("GameScreenBack");
		Shows ("quitDialog/msg: \"Are you sure?\"", "[yes]", "[no]");
		// A card touched while the quit dialog is open must leave no card chosen.
		Do ("touch " + Touchable ("GameScreen/") [0]);
		Assert.Equal (string.Empty, Globals.playerCardName);
		Tap ("no");
		DoesNotShow ("[yes]");
		Tap ("GameScreenBack", "yes");
		Wait (1);
		Assert.Equal ("MenuScene", Engine.sceneName);
		Shows ("[Playasguest]");
	}

	[Fact]
	public void GameSceneTutorialTurnsPagesAndCloses ()
	{
		AsGuest ();
		Tap ("AI");
		Wait (3);
		Tap ("Tutorial");
		Shows ("PageCount: \"1\"", "\"TUTORIAL\"");
		Tap ("RightClick2", "RightClick2");
		Shows ("PageCount: \"3\"");
		Tap ("LeftClick2");
		Shows ("PageCount: \"2\"");
		Tap ("CardValuesBtn2");
		Shows ("[CardValuesBackBtn2]");
		Tap ("CardValuesBackBtn2", "TutorialBack2");
		DoesNotShow ("PageCount");
		// Closing the tutorial must leave the level enabled again.
		Assert.False (Globals.isLevelDisable);
	}
}
