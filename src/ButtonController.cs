/*
 * Button handlers that switch scenes; only the start button plays the shared click sound first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonController : MonoBehaviour {

	public void PlayBtnClick(){
        SceneManager.LoadScene("HowToPlay");
	}

	public void StartBtnClick(){
        AudioPlay.instance.PlayClick ();
        SceneManager.LoadScene("GameScene");
	}
}
