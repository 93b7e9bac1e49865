using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Networking;

/// <summary>
/// Records one human player entry: alliance colour, team number and scored and missed counts, then
/// posts them to the online form.
/// </summary>
public class HumanPlayer : MonoBehaviour
{
    public Button sendButtonHP;
    public GameObject startCanvas;
    public GameObject humanPlayerCanvas;

    public Button blue;
    public Button red;
    public string allianceColour;

    public string teamNumber;

    public Button scoredPlus;
    public Button scoredMinus;
    public TextMeshProUGUI scoredDisplay;
    public int amountScored;
    public string scored;

    public Button missedPlus;
    public Button missedMinus;
    public TextMeshProUGUI missedDisplay;
    public int amountMissed;
    public string missed;

    public static string URL = "https://docs.google.com/forms/u/0/d/e/YOUR_HUMAN_PLAYER_FORM_ID/formResponse"; 

    void Start()
    {
        // The post starts before the canvases switch, so the entry uses the values held at the
        // moment of the click; the counters are not reset afterwards.
        sendButtonHP.onClick.AddListener(() =>
        {
            StartCoroutine(PostHP(allianceColour, teamNumber, scored, missed));
            startCanvas.SetActive(true);
            humanPlayerCanvas.SetActive(false);
        });

        // Only one colour button is disabled at a time, so the disabled one shows the current
        // choice. Until one is pressed, allianceColour keeps its inspector value.
        blue.onClick.AddListener(() =>
        {
            blue.interactable = false;
            red.interactable = true;
            allianceColour = "Blue";
        });

        red.onClick.AddListener(() =>
        {
            blue.interactable = true;
            red.interactable = false;
            allianceColour = "Red";
        });

        scoredPlus.onClick.AddListener(() =>
        {
            // scored is only updated by these buttons, so if neither is pressed it keeps its
            // inspector value rather than "0".
            amountScored++;
            scoredDisplay.text = amountScored.ToString();
            scored = amountScored.ToString();
        });

        scoredMinus.onClick.AddListener(() =>
        {
            // There is no lower bound, so the count and the sent value can go below zero.
            amountScored--;
            scoredDisplay.text = amountScored.ToString();
            scored = amountScored.ToString();
        });

        missedPlus.onClick.AddListener(() =>
        {
            amountMissed++;
            missedDisplay.text = amountMissed.ToString();
            missed = amountMissed.ToString();
        });

        missedMinus.onClick.AddListener(() =>
        {
            amountMissed--;
            missedDisplay.text = amountMissed.ToString();
            missed = amountMissed.ToString();
        });
    }

    IEnumerator PostHP(string AllianceColour, string TeamNumber, string Scored, string Missed)
    {
        // Each field key must match an entry ID on the form that URL points to, or that answer is
        // not recorded.
        WWWForm form = new WWWForm();
        form.AddField("entry.171853171", AllianceColour);
        form.AddField("entry.452678950", TeamNumber);
        form.AddField("entry.105766033", Scored);
        form.AddField("entry.507019364", Missed);

        using UnityWebRequest www = UnityWebRequest.Post(URL, form);
        // The response is never checked, so a failed send leaves no trace and the screen has
        // already changed.
        yield return www.SendWebRequest();
    }
    
    /// <summary>
    /// Meant to be wired to an input field's text callback, which passes the current text.
    /// </summary>
    public void readTeamNumber(string s)
    {
        teamNumber = s;
    }
}
