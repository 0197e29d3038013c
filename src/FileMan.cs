/*
 * Word-list helpers over text assets. Lines are read and can be filtered by length. Compare2Str
 * then serves as the shared test for finding words that differ from others in only one position,
 * and for grouping them.
 */
using System.Collections.Generic;
using UnityEngine;

public class FileMan : MonoBehaviour {
	public TextAsset bigFile, messingFile;

	// Use this for initialization
	void Start () {
		
	}

	List<string> ReadAllLines(TextAsset textFile){
		List<string> lst = new List<string> ();
		string[] txt = textFile.text.Split ('\n');
		for (int i = 0; i < txt.Length; i++) {
			// Splitting on newline and then stripping carriage returns handles both line-ending
			// styles; blank lines are dropped.
			txt [i] = txt [i].Replace ("\n", string.Empty).Replace ("\r", string.Empty);
			if (txt [i].Length > 0) {
				lst.Add (txt [i]);
			}
		}
		return lst;
	}

	List<string> ReadAllLines(TextAsset textFile, int l){
		List<string> lst = new List<string> ();
		string[] txt = textFile.text.Split ('\n');
		for (int i = 0; i < txt.Length; i++) {
			txt [i] = txt [i].Replace ("\n", string.Empty).Replace ("\r", string.Empty);
			// Keeps only lines of exactly l characters.
			if (txt [i].Length == l) {
				lst.Add (txt [i]);
			}
		}
		return lst;
	}

	List<string> FindWordsWithOnePosDiff(List<string> lst){
		List<string> ret = new List<string>();
		// Each pair is checked once, since j starts after i. Position 0 is the ignored position,
		// and each word is added at most once.
		for (int i = 0; i < lst.Count-1; i++) {
			string str = lst [i];

			for (int j = i+1; j < lst.Count; j++) {
				if (j != i) {
					if (Compare2Str (str, lst [j], 0)) {
						if (!ret.Contains (str)) {
							ret.Add (str);
						}
						if (!ret.Contains (lst [j])) {
							ret.Add (lst [j]);
						}
					}
				}
			}
		}
		return ret;
	}

	List<string> FindWords(List<string> lst){
		List<string> ret = new List<string>();
		for (int i = 0; i < lst.Count; i++) {
			string str = lst [i];
			bool success = true;
			for (int j = 0; j < lst.Count; j++) {
				if (j != i) {
					// A word is kept only if no other word matches it everywhere except position
					// 1.
					if (Compare2Str (str, lst [j], 1)) {
						success = false;
						break;
					}
				}
			}
			if (success) {
				ret.Add (str);
			}
		}
		return ret;
	}

	/// <summary>
	/// True when the strings agree everywhere but exceptPos, for example "cat" and "bat" with
	/// exceptPos 0. Identical strings also match. s2 is read at s1's positions, so it must be at
	/// least as long.
	/// </summary>
	bool Compare2Str(string s1, string s2, int exceptPos){
		bool isEqual = true;
		for (int i = 0; i < s1.Length; i++) {
			if (i != exceptPos) {
				if (s1 [i] != s2 [i]) {
					isEqual = false;
					break;
				}
			}
		}

		return isEqual;
	}

	List<PairOneDiff> PairWordWithOneLetterDiff(List<string> lst, int pos){
		List<PairOneDiff> ret = new List<PairOneDiff> ();
		List<string> tempStrs = new  List<string>();
		for (int i = 0; i < lst.Count; i++) {
			tempStrs.Add (lst [i]);
		}

		// Takes the first remaining word, pulls all its matches out of the copy and stores the
		// group with that word last. For cat, bat, cot, hat at pos 0, the group is bat, hat, cat,
		// and cot is dropped.
		while (tempStrs.Count > 0) {
			string str = tempStrs [0];
			tempStrs.RemoveAt (0);

			bool success = false;
			List<string> pairstr = new List<string> ();
			int j = 0;
			while (j < tempStrs.Count) {
				if (Compare2Str (str, tempStrs [j], pos)) {
					success = true;
					pairstr.Add (tempStrs [j]);
					tempStrs.RemoveAt(j);
				}
				else {
					j++;
				}
			}

			if (success) {
				pairstr.Add (str);
				ret.Add(new PairOneDiff(pairstr, pos));
			}
		}
		return ret;
	}
}
