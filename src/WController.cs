/*
 * Runs the screen for earning help answers: the watch button asks RewardAds for a rewarded video,
 * which reports back through the static instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WController : MonoBehaviour
{
    public static WController instance;
    public Button watchBtn;
    public Text txtMess;
    
    void Start()
    {
        if( instance == null ){
            instance = this;
        } else if( this != instance ){
            Destroy(gameObject);
        }

        watchBtn.interactable = true;
    }

    /// <summary>
    /// Adds three stored answers and keeps the button disabled until the scene is loaded again.
    /// </summary>
    public void Success(){
        int currAns = Common.GetAnsVal(Common.RMISSING_NUM_ANS) + 3;
        Common.SetVal( Common.RMISSING_NUM_ANS , currAns );

        txtMess.text = "Congratulation ! You Have +3 More Help Answers.";

        watchBtn.interactable = false;
    }

    /// <summary>
    /// Re-enables the button so the user can try again.
    /// </summary>
    public void Fail(){
        txtMess.text = "Please Check Your Internet Connection and Try Again";
        watchBtn.interactable = true;
    }

    public void BackBtnClick(){
        AudioClick();
        SceneManager.LoadScene("GameScene");
    }

    public void WatchBtnClick(){
        AudioClick();

        // Disabled until Success or Fail reports, blocking a second request.
        watchBtn.interactable = false;

        RewardAds.instance.CallRewarded();
    }

    void AudioClick()
    {
        AudioPlay.instance.PlayClick();
    }
}
