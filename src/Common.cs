/*
 * Static menu helpers: integer settings kept in PlayerPrefs, returning to the start scene, opening
 * the store page and playing the click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Common : MonoBehaviour {

	public static string FIRST_PLAY = "FIRST_PLAY";
	public static string RMISSING_NUM_ANS = "RMISSING_NUM_ANS";

	private static string iosUrl=string.Empty;
	private static string androidUrl="https://play.google.com/store/apps/details?id=com.example.puzzlegame";

	public static float UP_LETTER_SCALE = 0.5f;

	public static void SetVal(string str, int val){
		// Saves right after each write rather than waiting for a later save.
		PlayerPrefs.SetInt (str, val);
		PlayerPrefs.Save ();
	}

	public static int GetVal(string str){
		int ret = 0;

		if (PlayerPrefs.HasKey (str)) {
			ret = PlayerPrefs.GetInt (str);
		}

		return ret;
	}

    /// <summary>
    /// Same as GetVal, but a missing key gives 5 instead of 0.
    /// </summary>
    public static int GetAnsVal(string str)
    {
        int ret = 0;

        if (PlayerPrefs.HasKey(str))
        {
            ret = PlayerPrefs.GetInt(str);
        }
        else
        {
            ret = 5;
        }

        return ret;
    }

    public static void Home(){
        SceneManager.LoadScene("StartScene");
	}

	public static void Rate(){
		Application.OpenURL(androidUrl);
	}

	public static void ClickSound(){
		// Needs an AudioPlay already created, since it goes through the static instance.
		AudioPlay.instance.PlayClick ();
	}
}
