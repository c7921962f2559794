using UnityEngine;
using System.Collections;

/// <summary>
/// Shows an alert with three extra buttons and tag 10, and logs which button was pressed.
/// </summary>
public class TestScript : MonoBehaviour
{
    void Start ()
    {
        string[] buttonTitles = new string[] { "Button1", "Button2", "Button3" };
        KTAlertView.sharedInstance.ShowAlertViewCS(
            "Title CS",
            "Message CS", 
            "Cancel", 
            buttonTitles,  10);
    }
    //*****************************************
    void OnEnable ()
    {
        StartCoroutine (RegisterForAlertView ());    
    }
    //*****************************************
    void OnDisable ()
    {
        // Removes the handler that RegisterForAlertView added, and stops a registration still
        // waiting, so re-enabling doesn't add a second one.
        StopAllCoroutines ();
        KTAlertView.sharedInstance.AlertViewReturned -= AlertViewDelegate;    
    }
    // to protect against nullref in KTAlertView.sharedInstance.AlertViewReturned
    //*****************************************
    IEnumerator RegisterForAlertView ()
    {
        yield return new WaitForSeconds (0.5f);
        KTAlertView.sharedInstance.AlertViewReturned += AlertViewDelegate;     
    }
    //*****************************************
    void AlertViewDelegate (int tag, int clickedIndex)
    {
        print ("CS Alertview tag= " + tag + " clicked= " + clickedIndex);        
    }
}
