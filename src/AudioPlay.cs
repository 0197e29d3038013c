/*
 * Keeps one click-sound player alive across scene loads: Awake claims the static instance and
 * destroys later duplicates, and Start caches the AudioSource.
 */
using UnityEngine;
[RequireComponent(typeof(AudioSource))]
public class AudioPlay : MonoBehaviour {
	public static AudioPlay instance = null;
	public AudioClip clickClip;
	public AudioSource audio;
	void Awake()
	{
		if(instance==null)
		{
			instance =this;
			DontDestroyOnLoad(gameObject);
		}else if(instance!=this){
			Destroy(gameObject);
		}
	}
	// Use this for initialization
	void Start () {
		if(instance==null)
		{
			instance =this;
		}else if(instance!=this){
			Destroy(gameObject);
		}
		audio = GetComponent<AudioSource> ();

	}

	public void PlayClick(){
		// audio is set in Start, so this needs Start to have run first.
		audio.PlayOneShot(clickClip);
	}
}
