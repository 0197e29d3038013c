/*
 * Serializable so Unity can show each game's store links, name and icon in the Inspector.
 */
using UnityEngine;
[System.Serializable]
public class GAMELINKS {
	public string iosLink;
	public string androidLink;
	public string gameName;

	public GameObject iconGO;

}
