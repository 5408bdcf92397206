/*
 * Sets the game scene's UI to English or the other language each time this component is enabled,
 * depending on Globals.language. OnEnable runs eight methods, one per assigned GameObject. Each
 * walks a fixed path of child names and child indexes, then either writes a UILabel's text or
 * switches which of two prebuilt children is active. Any language value other than ENGLISH takes
 * the else branch. The scene hierarchy must match these names and indexes, or the lookups fail at
 * runtime.
 */
using System;
using UnityEngine;

public class LanguageManagerGameScene : MonoBehaviour {
/// <summary>
	/// Object for GameScreen
	/// </summary>               
	public GameObject GameScreen;
	/// <summary>
	/// Object for  PopUpLabel which has Skip and Send
	/// </summary>
	public GameObject PopUpLabel;
	/// <summary>
	/// TUTORIAL
	/// </summary>
	public GameObject Tutorial;
	/// <summary>    
	/// Are You Sure        
	/// </summary>
	public GameObject QuitDialog; 
	/// <summary>
	/// GameOver.          
	/// </summary>
	public GameObject GameOver;
	/// <summary>
	/// Cancel
	/// </summary>
	public GameObject CancelBtn;
	/// <summary>
	/// Popup whose PlayWithAI and QuitToMenu buttons keep their text label at child index 1.
	/// </summary>
	public GameObject ActivateAIPopUp;
	/// <summary>
	/// LoadingText
	/// </summary>
	public GameObject LoadingText;
	/// <summary>
	/// while scene activates this will work.
	/// </summary>
	void OnEnable()
	{
		// None of these calls reads anything another one writes, so their order does not change
		// the result; each touches only its own field's object.
		GameScreenLanguageChange();
		PopUpLabelLanguageChange();
		TutorialLanguageChange();
		QuitDialogLanguageChange();
		GameOverLanguageChange();
		CancelBtnLanguageChange();
		ActivateAIPopUpLanguageChange();
		LoadingTextLanguageChange();
	}

	/// <summary>
	/// change language of loading text
	/// </summary>
	public void LoadingTextLanguageChange()
	{
		if(Globals.language == Globals.Language.ENGLISH)
		{
			// The label is the first child of the "BottomRight" object; both language strings keep
			// a trailing space.
			LoadingText.transform.Find("BottomRight").GetChild(0).GetComponent<UILabel>().text = "LOADING... ";
		}
		else
		{
			// Reached for every language value except ENGLISH, not just one specific language.
			LoadingText.transform.Find("BottomRight").GetChild(0).GetComponent<UILabel>().text = "KUPAKIA... ";
		}
	}
	 
	/// <summary>
	/// change text in activate AI pop up
	/// </summary>
	public void ActivateAIPopUpLanguageChange()
	{
		if(Globals.language == Globals.Language.ENGLISH)
		{
			// Only child index 1 of each button is rewritten; the button's other children stay as
			// authored.
			ActivateAIPopUp.transform.Find("PlayWithAI").GetChild(1).GetComponent<UILabel>().text = "Play";
			ActivateAIPopUp.transform.Find("QuitToMenu").GetChild(1).GetComponent<UILabel>().text = "Quit";
		}
		else
		{
			ActivateAIPopUp.transform.Find("PlayWithAI").GetChild(1).GetComponent<UILabel>().text = "Cheza";
			ActivateAIPopUp.transform.Find("QuitToMenu").GetChild(1).GetComponent<UILabel>().text = "Toka";
		}
	}
	/// <summary>
	/// change language of cancel btn
	/// </summary>
	public void CancelBtnLanguageChange()
	{
		if(Globals.language == Globals.Language.ENGLISH)
		{
			CancelBtn.transform.Find("CancelButton").GetChild(1).GetComponent<UILabel>().text = "Cancel";
		}
		else
		{
			// The same word is used for QuitToMenu in the AI popup, so both buttons read alike in
			// this language.
			CancelBtn.transform.Find("CancelButton").GetChild(1).GetComponent<UILabel>().text = "Toka";
		}
	}
	/// <summary>
	/// change game screen language
	/// </summary>
	public void GameScreenLanguageChange()
	{
		if(Globals.language == Globals.Language.ENGLISH)	
		{
			// For DominentSuite, language is shown by activating one of two children rather than
			// by writing text: child 0 for English, child 1 otherwise.
			GameScreen.transform.Find("DominentSuite").GetChild(0).gameObject.SetActive(true);
			GameScreen.transform.Find("DominentSuite").GetChild(1).gameObject.SetActive(false);
			// The pile's caption is split across two labels, one word each, at child 0 and child
			// 1.
			GameScreen.transform.Find("OuttDeck").GetChild(0).GetComponent<UILabel>().text = "Discard";
			GameScreen.transform.Find("OuttDeck").GetChild(1).GetComponent<UILabel>().text = "Pile";
			// In English, Deckcards shows child 0 as authored; child 1 is hidden and its text is
			// left untouched.
			GameScreen.transform.Find("Deckcards").GetChild(1).gameObject.SetActive(false);
			GameScreen.transform.Find("Deckcards").GetChild(0).gameObject.SetActive(true);
		}
		else
		{                 
			GameScreen.transform.Find("DominentSuite").GetChild(0).gameObject.SetActive(false);
			GameScreen.transform.Find("DominentSuite").GetChild(1).gameObject.SetActive(true);
			GameScreen.transform.Find("OuttDeck").GetChild(0).GetComponent<UILabel>().text = "Karata";
			GameScreen.transform.Find("OuttDeck").GetChild(1).GetComponent<UILabel>().text = "Chezwa";
			// Only this branch writes child 1's text, and it does so before making the child
			// visible.
			GameScreen.transform.Find("Deckcards").GetChild(1).GetComponent<UILabel>().text = "Karata Sitaha";
			GameScreen.transform.Find("Deckcards").GetChild(1).gameObject.SetActive(true);
			GameScreen.transform.Find("Deckcards").GetChild(0).gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// change text label skip and send
	/// </summary>
	public void PopUpLabelLanguageChange()
	{
		if(Globals.language == Globals.Language.ENGLISH)	
		{
			PopUpLabel.transform.Find("Skip").GetChild(0).GetComponent<UILabel>().text = "Skip";
			PopUpLabel.transform.Find("SendButton").GetChild(0).GetComponent<UILabel>().text = "Send";
		}
		else
		{                 
		     PopUpLabel.transform.Find("Skip").GetChild(0).GetComponent<UILabel>().text = "Ruka";
		     PopUpLabel.transform.Find("SendButton").GetChild(0).GetComponent<UILabel>().text = "Tuma";
	    }

	}
	/// <summary>
	/// change language of tuorial
	/// </summary>
	public void TutorialLanguageChange()
	{
		if(Globals.language == Globals.Language.ENGLISH)	
		{
			Tutorial.transform.Find("Background").GetChild(0).GetComponent<UILabel>().text = "TUTORIAL";
		}
		else
		{                 
			Tutorial.transform.Find("Background").GetChild(0).GetComponent<UILabel>().text = "Mafundisho";
	    }
	}
	/// <summary>
	/// change language of quit dialog 
	/// </summary>
	public void QuitDialogLanguageChange()
	{
		if(Globals.language == Globals.Language.ENGLISH)	
		{
			// The message label sits on the "msg" object itself, so no GetChild step is needed
			// here.
			QuitDialog.transform.Find("msg").GetComponent<UILabel>().text = "Are you sure?";
			QuitDialog.transform.Find("Yes").GetChild(1).GetComponent<UILabel>().text = "Yes";
			QuitDialog.transform.Find("No").GetChild(1).GetComponent<UILabel>().text = "No";
			// Child 0 and child 2 of each button are toggled as a pair, so exactly one is active
			// for each language; child 1 is the text label set above.
			QuitDialog.transform.Find("Yes").GetChild(0).gameObject.SetActive(true);
			QuitDialog.transform.Find("Yes").GetChild(2).gameObject.SetActive(false);
			QuitDialog.transform.Find("No").GetChild(0).gameObject.SetActive(true);
			QuitDialog.transform.Find("No").GetChild(2).gameObject.SetActive(false);			 
		}
		else
		{
		     // Unlike the English branch, these strings are fully uppercase.
		     QuitDialog.transform.Find("msg").GetComponent<UILabel>().text = "UNA UHAKIKA?";
		     QuitDialog.transform.Find("Yes").GetChild(1).GetComponent<UILabel>().text = "NDIO";
		     QuitDialog.transform.Find("No").GetChild(1).GetComponent<UILabel>().text = "HAPANA";
		     QuitDialog.transform.Find("Yes").GetChild(0).gameObject.SetActive(false);
			 QuitDialog.transform.Find("Yes").GetChild(2).gameObject.SetActive(true);
			 QuitDialog.transform.Find("No").GetChild(0).gameObject.SetActive(false);
			 QuitDialog.transform.Find("No").GetChild(2).gameObject.SetActive(true);
	    }
	}
	/// <summary>
	/// change game over language
	/// </summary>
	public void GameOverLanguageChange()
	{
		if(Globals.language == Globals.Language.ENGLISH)	
		{
			// The "msg" label is read directly, while the Menu and PlayAgain buttons keep their
			// labels at child index 0, not 1 as on the quit dialog.
			GameOver.transform.Find("msg").GetComponent<UILabel>().text = "GAME OVER ";
			GameOver.transform.Find("Menu").GetChild(0).GetComponent<UILabel>().text = "Menu";
			GameOver.transform.Find("PlayAgain").GetChild(0).GetComponent<UILabel>().text = "Play Again";
		}
		else
		{
		     GameOver.transform.Find("msg").GetComponent<UILabel>().text = "MCHEZO IMEKWISHA ";
		     GameOver.transform.Find("Menu").GetChild(0).GetComponent<UILabel>().text = "Orodha";
		     GameOver.transform.Find("PlayAgain").GetChild(0).GetComponent<UILabel>().text = "Cheza Tena";
	    }
	}
	 
}
