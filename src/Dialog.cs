/*
 * Gives the game one yes/no dialog and one timed warning line. Its static methods use the instance
 * that Awake stores, so they need a Dialog to have woken first. ShowDialog fills in the message,
 * keeps the callback and opens the panel, and both buttons call CloseDialog. Update counts the
 * warning down by Time.deltaTime and hides it once the count reaches zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's yes/no dialog and its warning line. The yes callback runs only when the dialog is closed
/// through yesButton.
/// </summary>
public class Dialog : MonoBehaviour
{
    public GameObject panel;
    public Text messageText;
    public Button yesButton;
    public Button noButton;
    public Text warningText;
    public float warningMessageDuration = 2f;
    float warningLeftTime;
    Action<Button> onYes;

    static Dialog _dialog;
    public static Dialog GetDialog()
    {
        return _dialog;
    }

    void Awake()
    {
        _dialog = this;
    }

    void Update()
    {
        if (warningLeftTime > 0)
        {
            warningLeftTime -= Time.deltaTime;
            if (warningLeftTime <= 0)
            {
                warningText.gameObject.SetActive(false);
            }
        }
    }

    public static void ShowDialog(string message, Action<Button> onYesClick)
    {
        _dialog.messageText.text = message;
        _dialog.onYes = onYesClick;
        _dialog.panel.SetActive(true);
    }

    public void CloseDialog(Button evt)
    {
        panel.SetActive(false);
        if (evt == yesButton && onYes != null)
        {
            onYes(evt);
        }
    }

    public static void ShowWarningMessage(string message)
    {
        _dialog.warningText.text = message;
        _dialog.warningText.gameObject.SetActive(true);
        // A new warning restarts the full duration, even if one is already showing.
        _dialog.warningLeftTime = _dialog.warningMessageDuration;
    }
}
