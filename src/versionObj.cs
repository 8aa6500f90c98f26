/*
 * Lists the simulation objects that a build version makes available.
 */
using UnityEngine;

public class versionObj : MonoBehaviour {
	public GameObject [] available_simulations;
}
