/*
 * Holds static server endpoint strings; RankingNetWorker posts form data to the record-update and
 * ranking-download endpoints.
 */
using UnityEngine;

public class STATICS : MonoBehaviour {
	public static string url_join = "http://ranking-server.example/phps/football_betting/join_member.php";
	public static string url_updateRecord = "http://ranking-server.example/phps/football_betting/update_record.php";
	public static string url_downloadRanking = "http://ranking-server.example/phps/football_betting/get_rich_ranking.php";
	
	public static string timeStamp = "http://ranking-server.example/phps/football_betting/timestamp.php";
}//end.
