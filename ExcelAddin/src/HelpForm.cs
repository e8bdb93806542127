/*
 * Builds its controls in code at fixed positions. On Send it checks the three boxes, calls
 * DataService.SendContactUsEmail on the UI thread, and writes the outcome into statusLabel.
 */
namespace ExcelAddin
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using BLL.Models;
    using BLL.Services;

    /// <summary>
    /// Sends a message to support through DataService.SendContactUsEmail and tells whether it
    /// went; an empty field is asked for before anything is sent.
    /// </summary>
    public class HelpForm : Form
    {
        private readonly TextBox nameTextBox = new TextBox { Name = "nameTextBox", Location = new Point(90, 12), Width = 300 };
        private readonly TextBox emailTextBox = new TextBox { Name = "emailTextBox", Location = new Point(90, 42), Width = 300 };
        private readonly TextBox messageTextBox = new TextBox { Name = "messageTextBox", Location = new Point(90, 72), Size = new Size(300, 120), Multiline = true };
        private readonly Button sendButton = new Button { Name = "sendButton", Text = "Send", Location = new Point(315, 200) };
        private readonly Label statusLabel = new Label { Name = "statusLabel", Location = new Point(12, 232), Size = new Size(378, 40) };

        public HelpForm()
        {
            Text = "Contact Tellazo support";
            ClientSize = new Size(402, 278);
            StartPosition = FormStartPosition.CenterScreen;
            sendButton.Click += sendButton_Click;
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Name", Location = new Point(12, 15), AutoSize = true }, nameTextBox,
                new Label { Text = "Email", Location = new Point(12, 45), AutoSize = true }, emailTextBox,
                new Label { Text = "Message", Location = new Point(12, 75), AutoSize = true }, messageTextBox,
                sendButton, statusLabel
            });
        }

        private void sendButton_Click(object sender, EventArgs e)
        {
            // The boxes are checked in order: name, email, then message, and the first one that is
            // empty or only whitespace is chosen; for example, a filled name with an email of "  "
            // picks the email box.
            var empty = new[] { nameTextBox, emailTextBox, messageTextBox }.FirstOrDefault(t => string.IsNullOrWhiteSpace(t.Text));
            if (empty != null)
            {
                // The prompt comes from the control's Name with "TextBox" removed, so
                // "emailTextBox" gives "Please enter your email."; renaming a box changes the
                // prompt.
                statusLabel.Text = $"Please enter your {empty.Name.Replace("TextBox", string.Empty)}.";
                empty.Focus();
                return;
            }

            try
            {
                // The texts go out as typed, untrimmed. A false return shows a plain failure,
                // while an exception adds its message in the catch below.
                statusLabel.Text = DataService.SendContactUsEmail(new EmailSupportModel
                {
                    Email = emailTextBox.Text,
                    Name = nameTextBox.Text,
                    Message = messageTextBox.Text
                }) ? "Your message has been sent." : "Your message could not be sent.";
            }
            catch (Exception ex)
            {
                statusLabel.Text = $"Your message could not be sent: {ex.Message}";
            }
        }
    }
}
