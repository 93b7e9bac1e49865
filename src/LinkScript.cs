using UnityEngine;

/// <summary>
/// Opens the URL set in the inspector with the platform's default handler.
/// </summary>
public class LinkScript : MonoBehaviour
{
    public string URL;
    public void openURL()
    {
        Application.OpenURL(URL);
    }
}
