/*
 * Holds one team's strength rating teamPW, its Team_record and its group, which Start takes from
 * the Group_Manager on the parent object; Start also replaces teamRecord with an empty record.
 */
using UnityEngine;

public class Team_manager : MonoBehaviour
{
    public string team_name;
    public string team_code;

    public int teamPW;

    [HideInInspector]
    public Group_Manager myGroup;

    public Team_record teamRecord;

    public int win_count;

    public float winner_odd = 9.99f;
    public float semiFinal_odd = 1.11f;
    public float firstGorup_odd = 1f;
    public float qualify_odd = 1.03f;

    private void Start()
    {
        refresh_teamRecord();
        search_myGroup();
    }

    public void refresh_teamRecord()
    {
        teamRecord = new Team_record();
    }

    private void search_myGroup()
    {
        myGroup = gameObject.transform.parent.gameObject.GetComponent<Group_Manager>();
    }
}
