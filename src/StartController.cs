/*
 * Plays the click sound and loads the game scene when Play is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartController : MonoBehaviour
{

    public void PlayBtnOnClick(){
        Common.ClickSound();
        SceneManager.LoadScene("GameScene");
    }
}
