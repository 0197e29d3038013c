/*
 * A group of words that match each other everywhere except at pos.
 */
using UnityEngine;
using System.Collections.Generic;

internal class PairOneDiff
{
		public List<string> lst = new List<string> ();
		public int pos;

		public PairOneDiff (List<string> _lst, int _pos)
		{
				lst = _lst;
				pos = _pos;
		}
}
