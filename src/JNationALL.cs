using UnityEngine;

[System.Serializable]
public class NationName
{
    public string eng;
}

[System.Serializable]
public class JNation
{
    public NationName NationName;

    public bool is_no_need;
}

/// <summary>
/// Every nation a player can pick; entries marked is_no_need stay out of the list.
/// </summary>
public class JNationALL : MonoBehaviour
{
    public JNation[] allNations;
}
