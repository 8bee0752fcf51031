/*
 * Pressing the confirm button shows an alert with the serialized title and message, fixed button
 * titles, and callbacks that only log.
 */
using UnityEngine;

public class ConfirmButtonTest : MonoBehaviour
{
    [SerializeField] string Title = "Are You Sure?";

    [Multiline]
    [SerializeField] string message = string.Empty;
    
    public void OnPressConfirmButton()
    {
        AlertViewOptions options = new AlertViewOptions();

        options.cancelButtonTitle = "きゃんせる";
        options.okButtonTitle = "おーけー";

        options.cancelButtonDelegate = () => {
            Debug.Log("やめた"); return;
        };

        options.okButtonDelegate = () => {
            Debug.Log("きめた"); return;
        };

        AlertViewController.Show(Title, message, options);
    }
}
