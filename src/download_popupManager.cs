/*
 * Slides a download prompt on and off screen and opens a download link chosen by betting mode. The
 * quit button stays disabled while a slide runs. The background collider is switched on before the
 * slide in and switched off only after the slide out has finished.
 */
using UnityEngine;
using System.Collections;

public class download_popupManager : MonoBehaviour 
{
	public GameObject bgObj;
	public UILabel label_msg;
	public GameObject btn_quit;
	private ss_user user;

	public string url_download_sim_android;
	public string url_download_bet_android;
	
	public string url_download_sim_ios;
	public string url_download_bet_ios;
	
	
	
	public IEnumerator IEnum_show()
	{
		btn_quit.GetComponent<UIButtonMessage>().enabled = false;
		bgObj.GetComponent<BoxCollider>().enabled = true;
		LeanTweenJ.Move_local_x(gameObject,0f,0.55f,LeanTweenType.easeOutSine);
		yield return new WaitForSeconds(0.55f);
		btn_quit.GetComponent<UIButtonMessage>().enabled = true;
	}
	
	public IEnumerator IEnum_unshow()
	{
		btn_quit.GetComponent<UIButtonMessage>().enabled = false;
		LeanTweenJ.Move_local_x(gameObject,-850f,0.4f,LeanTweenType.easeInSine);
		yield return new WaitForSeconds(0.4f);
		bgObj.GetComponent<BoxCollider>().enabled = false;
	}
	
	public void onClick_donwload()
	{
		// The hide animation runs alongside opening the URL, and the link is picked from the
		// persistent user's betting flag.
		StartCoroutine(IEnum_unshow());
	
		user = GameObject.Find("0_user").GetComponent<ss_user>();
		string url = string.Empty;
		if(user.is_betting_mode)
		{
			url = url_download_bet_android;
		}
		else
		{
			url = url_download_sim_android;
		}
		
		Application.OpenURL(url);
	}
}
