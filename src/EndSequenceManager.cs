/*
 * Runs the end-of-game sequence once: after 15 seconds it freezes and shields the player, starts
 * music, fires the SMDW effect at the player, hides the player and minions, fades, and calls
 * EndofGame on the GUI at intervals. It then asks for a name on the on-screen keyboard, uploads
 * the high score, and its callback erases the save and reloads the Init level.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class EndSequenceManager : MonoBehaviour {

	public GameManager MyManager;
	
	private bool IsPlaying = false;



	public void DoEndSequence(){
		if(!this.IsPlaying){
			StartCoroutine(this.EndSequence());
			// The flag is never cleared, so later calls do nothing until the scene reloads.
			this.IsPlaying = true;	
		}

	}
	
	
	private IEnumerator EndSequence(){
		
		
	yield return new WaitForSeconds(15);
		
	this.MyManager.MyPlayer.IsInvincible = true;
	this.MyManager.MyPlayer.IsFrozen = true;
	GuiListener.Instance.EndofGame();
	Sound.PlaySound(Sound.eSoundID.eIntestineMusic,0,true,Sound.eChannels.eMusic);
	this.MyManager.MyPlayer.MySMDW.bKilledForNow = true;
	this.MyManager.MyPlayer.MySMDW.StopAllCoroutines();
	this.MyManager.MyPlayer.MySMDW.PrepSMDWNoCountdown();
	this.MyManager.MyPlayer.MySMDW.GoSMDWGo(this.MyManager.MyPlayer.transform.position,.4f);
	
	Debug.Log("esm - Finished SMDW");
	
	yield return new WaitForSeconds(1);
	
	this.MyManager.MyPlayer.myRenderer.gameObject.SetActiveRecursively(false);
	this.MyManager.MyPlayer.MinionsContainer.gameObject.SetActiveRecursively(false);
	
	yield return new WaitForSeconds(1);

	this.MyManager.MyPlayer.StartCoroutine("Fade", true);
	Debug.Log("esm - Finished player fade");
	
	yield return new WaitForSeconds(1.5f);
	GuiListener.Instance.EndofGame();
	
	
	yield return new WaitForSeconds(3);
	GuiListener.Instance.EndofGame();
	Debug.Log("esm - Finished credits");
	
	// The high-score prompt opens once the credits step has run.
	EnterHighScore();
	}







	public void EnterHighScore(){
		StartCoroutine(KeyboardWait(TouchScreenKeyboard.Open("Please Enter Name For High Score")));
			
	}

	private void DeleteGameSaveAndRestart(){
		
			this.MyManager.MyPlayer.Data.EraseData();
			Application.LoadLevel("Init");
		
	}
	
	private IEnumerator KeyboardWait(TouchScreenKeyboard keyboard){
	
		while(!keyboard.done){
			// Yielding an object that is not a yield instruction resumes on the next frame, so
			// this checks done once per frame.
			yield return keyboard;
		}
		
		// An empty name opens a fresh keyboard in a new coroutine, so the prompt repeats until
		// text is entered.
		if(keyboard.text == string.Empty)
			StartCoroutine(KeyboardWait(TouchScreenKeyboard.Open("Please Enter Name For High Score")));
		else{
			GuiListener.Instance.EndofGame();
			HighScoreManager.SendHighScoresToServer(keyboard.text,new HighScoreManager.HighScoresUploaded(CallBack));	
		}
		
		
	}
	
	private void CallBack(bool result){
		if(result){
			Debug.Log("submit success");
		}else{
			Debug.Log("Submit fail, jackass!");
		}
		
		// Runs whether or not the upload succeeded, so the game resets after every attempt.
		DeleteGameSaveAndRestart();
	}
}
