/*
 * Runs the feedback form. Start finds the send button, the message label and the email, subject
 * and message inputs by name, and UpdateUI keeps a character counter and the button's enabled
 * state in step with the inputs. Pressing send escapes the subject and body into a mailto link and
 * opens it with Application.OpenURL. SendEmail returns true in every case, so a press always
 * clears the subject and message afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeedbackScreenView : ViewBase
{
    public override void Start ()
    {
        base.Start ();

        btnSendFeedback = gameObject.FindInTree<Button> ("BTN_SendFeedback");
        imgSendFeedback = btnSendFeedback.GetComponent<Image> ();
        txtFeedbackMessage = gameObject.FindInTree<Text> ("TXT_FeedbackMessage");
        inptFeedbackEmail = gameObject.FindInTree<InputField> ("INPT_FeedbackEmail");
        inptFeedbackSubject = gameObject.FindInTree<InputField> ("INPT_FeedbackSubject");
        inptFeedbackMessage = gameObject.FindInTree<InputField> ("INPT_FeedbackMessage");

        // Sets the counter and the button state once, before any input change has arrived.
        UpdateUI ();
    }

    public override void OnProcessUI (GameObject go)
    {
        base.OnProcessUI (go);

        // Buttons are told apart by GameObject name, compared against the button found in Start.
        if (go.name == btnSendFeedback.name)
        {
            bool emailSent = SendEmail (inptFeedbackEmail.text, inptFeedbackSubject.text, inptFeedbackMessage.text);

            if (emailSent == true)
            {
                // Only subject and message are cleared; the email address stays filled in for the
                // next send.
                inptFeedbackSubject.text = string.Empty;
                inptFeedbackMessage.text = string.Empty;
            }
        }
    }

    private void UpdateUI ()
    {
        // Example: with a limit of 500 and 120 typed characters the label reads MESSAGE (380 chars
        // left).
        txtFeedbackMessage.text = "MESSAGE (" + (inptFeedbackMessage.characterLimit - inptFeedbackMessage.text.Length) + " chars left)";

        // Sending is enabled only when all three inputs hold something besides whitespace.
        btnSendFeedback.interactable = IsTextValid(inptFeedbackEmail.text) && IsTextValid (inptFeedbackSubject.text) && IsTextValid (inptFeedbackMessage.text);
    }

    private bool IsTextValid (string text)
    {
        // A string of only spaces trims to length zero and counts as empty.
        return !string.IsNullOrEmpty (text) && (text.Trim ().Length > 0);
    }
    /// <summary>
    /// Send the email passed as an argument.
    /// </summary>
    /// <param name="email">Email.</param>
    /// <param name="subject">Subject.</param>
    /// <param name="body">Body.</param>
    private bool SendEmail (string email, string subject, string body)
    {
        subject = EscapeURL (subject);
        body = EscapeURL (body);
        // The email address is put into the link as typed, without escaping.
        Application.OpenURL ("mailto:" + email + "?subject=" + subject + "&body=" + body);
        return true;
    }

    private string EscapeURL (string url)
    {
        return WWW.EscapeURL (url).Replace ("+", "%20");
    }

    /// <summary>
    /// Reruns UpdateUI, so the counter and the button follow each edit when this is hooked to the
    /// inputs' change events.
    /// </summary>
    public void OnInputValueChanged ()
    {
        UpdateUI ();
    }

    private Button btnSendFeedback;
    private Image imgSendFeedback;
    private Text txtFeedbackMessage;
    private InputField inptFeedbackEmail;
    private InputField inptFeedbackSubject;
    private InputField inptFeedbackMessage;
}
