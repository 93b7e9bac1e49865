using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Networking;

/// <summary>
/// Collects the user's name, email, team number and team name, keeps them in PlayerPrefs and posts
/// them to the sign-up form.
/// </summary>
public class SignUpScript : MonoBehaviour
{

    public GameObject openCurrent;
    public GameObject openDesired;

    public string teamNumber;
    public string teamName;

    public GameObject current;
    public GameObject desired;

    public Button viewData;
    public Button signUpButton;

    public string usersName;
    public string usersEmail;
    public string usersTeamNumber;
    public string usersTeamName;

    public Button next;

    public static string URL = "https://docs.google.com/forms/u/0/d/e/YOUR_SIGN_UP_FORM_ID/formResponse";
    void Awake()
    {
        string tempUsersName = PlayerPrefs.GetString("UsersName");
        string tempUsersEmail = PlayerPrefs.GetString("UsersEmail");
        string tempUsersTeam = PlayerPrefs.GetString("UsersTeamName");
        string tempUsersTeamNumber = PlayerPrefs.GetString("UsersTeamNumber");

        // Any single stored field counts as signed up here, though this only logs.
        if (tempUsersName != "" || tempUsersEmail != "" || tempUsersTeam != "" || tempUsersTeamNumber != "")
        {
            Debug.Log("Signed Up");
        }
    }
    void Start()
    {
        next.onClick.AddListener(() =>
        {
            // Each field must be stored and non-empty before moving on. Values set in an earlier
            // session count too, and the stored values are the ones posted.
            if (PlayerPrefs.GetString("UsersName") == "" || PlayerPrefs.GetString("UsersEmail") == "" || PlayerPrefs.GetString("UsersTeamName") == "" || PlayerPrefs.GetString("UsersTeamNumber") == "")
            {
                Debug.Log("Error : A text box does not have a value");
                return;
            }
            else
            {
                current.SetActive(false);
                desired.SetActive(true);
                // The screen switches before the post finishes, and its result is not checked.
                StartCoroutine(PostUsersInfo(PlayerPrefs.GetString("UsersName"), PlayerPrefs.GetString("UsersEmail"), PlayerPrefs.GetString("UsersTeamNumber"), PlayerPrefs.GetString("UsersTeamName")));
            }
        });

        signUpButton.onClick.AddListener(() =>
        {
            openCurrent.SetActive(false);
            openDesired.SetActive(true);
        });
    }

    /// <summary>
    /// Polled every frame, so viewData follows PlayerPrefs changes without events.
    /// </summary>
    void Update()
    {
        teamNumber = PlayerPrefs.GetString("UsersTeamNumber");

        string tempUsersName = PlayerPrefs.GetString("UsersName");
        string tempUsersTeam = PlayerPrefs.GetString("UsersTeamName");
        string tempUsersTeamNumber = PlayerPrefs.GetString("UsersTeamNumber");

        // One non-empty field is enough to enable viewData.
        if (tempUsersName != "" || tempUsersTeam != "" || tempUsersTeamNumber != "")
        {
            viewData.interactable = true;
        }
        else
        {
            viewData.interactable = false;
        }
    }

    IEnumerator PostUsersInfo(string UsersName, string UsersEmail, string UsersTeamNumber, string UsersTeamName)
    {
        WWWForm form = new WWWForm();
        form.AddField("entry.94499822", UsersName);
        form.AddField("entry.1033857107", UsersEmail);
        form.AddField("entry.1126099846", UsersTeamNumber);
        form.AddField("entry.826237377", UsersTeamName);

        using UnityWebRequest www = UnityWebRequest.Post(URL, form);
        yield return www.SendWebRequest();
    }
    /// <summary>
    /// Each setter saves right away, so a partly filled form persists across restarts and can
    /// satisfy the check on next.
    /// </summary>
    public void getUsersName(string s)
    {
        usersName = s;
        PlayerPrefs.SetString("UsersName", s);
        PlayerPrefs.Save();
    }
    public void getUsersEmail(string s)
    {
        usersEmail = s;
        PlayerPrefs.SetString("UsersEmail", s);
        PlayerPrefs.Save();
    }
    public void getUsersTeamNumber(string s)
    {
        usersTeamNumber = s;
        PlayerPrefs.SetString("UsersTeamNumber", s);
        PlayerPrefs.Save();
    }
    public void getUsersTeamName(string s)
    {
        usersTeamName = s;
        PlayerPrefs.SetString("UsersTeamName", s);
        PlayerPrefs.Save();
    }
}
