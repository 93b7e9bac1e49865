using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picks a competition region, stores it in PlayerPrefs and shows the matching access panel on the
/// sign-up screen.
/// </summary>
public class Settings : MonoBehaviour
{
    public Button countryYes;
    public Button countryNo;
    public string countrySelected;
    public GameObject worldAccess;
    public GameObject australiaAccess;
    public GameObject setupCanvas;
    public GameObject signupCanvas;
    public Button next; 
    public Material uiBase;

    private void Awake()
    {
        // A stored region skips setup on later launches. It does not set which access panel is
        // active, so both keep their scene state.
        if (PlayerPrefs.GetString("CompCountry") != "") 
        {
            countrySelected = PlayerPrefs.GetString("CompCountry");
            setupCanvas.SetActive(false);
            signupCanvas.SetActive(true);
        }
        else
        {
            Debug.Log("Country selected on awake");
        }
    }

    void Start()
    {
        countryYes.onClick.AddListener(() =>
        {
            countryYes.interactable = false;
            countryNo.interactable = true;
            countrySelected = "AUS";
        });

        countryNo.onClick.AddListener(() =>
        {
            countryYes.interactable = true;
            countryNo.interactable = false;
            countrySelected = "WRD";
        });

        next.onClick.AddListener(() =>
        {
            // Next does nothing until a region button has been pressed.
            if(countrySelected == "WRD")
            {
                setupCanvas.SetActive(false);
                signupCanvas.SetActive(true);
                worldAccess.SetActive(true);
                australiaAccess.SetActive(false);
            }
            else if(countrySelected == "AUS")
            {
                setupCanvas.SetActive(false);
                signupCanvas.SetActive(true);
                worldAccess.SetActive(false);
                australiaAccess.SetActive(true);
            }
            else
            {
                Debug.Log("Country not selected");
            }            
        });


    }
    private void Update()
    {
        // Runs every frame, so the stored value always matches countrySelected, including an empty
        // value before any choice.
        PlayerPrefs.SetString("CompCountry", countrySelected);
        PlayerPrefs.Save();
    }
}
