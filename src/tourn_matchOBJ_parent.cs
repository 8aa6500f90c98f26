/*
 * Holds the match boards, indexed like the current round's matches.
 */
using UnityEngine;

public class tourn_matchOBJ_parent : MonoBehaviour {

	public GameObject[] tourn_matchOBJs;
}
