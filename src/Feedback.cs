/*
 * Button handlers that open external web pages in the device's browser: a contact page and a store
 * search listing.
 */
using UnityEngine;

public class Feedback : MonoBehaviour {

    public void OpenFeedbackPage()
    {
        Application.OpenURL("http://studio.example/pages/contact/");
    }

    public void OnClick_MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/search?q=pub%3A%20Sample%20Studio&c=apps");
    }
}
