/*
 * Pauses or resumes the background colour animation by turning its TweenColor on or off.
 */
using UnityEngine;

public class bgManager : MonoBehaviour {
	public GameObject bgObj;
	
	public void bgAni_pause(){
		bgObj.GetComponent<TweenColor>().enabled = false;
	}
	public void bgAni_resume(){
		bgObj.GetComponent<TweenColor>().enabled = true;
	}
}
