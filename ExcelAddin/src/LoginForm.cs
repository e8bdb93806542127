/*
 * A dialog built in code whose only action, Sign In or Enter, passes the typed email and password
 * to DataService.Login.
 */
namespace ExcelAddin
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using BLL.Services;

    /// <summary>
    /// Signs the user in through DataService.Login and closes; a failed sign-in shows its message
    /// and the form stays open.
    /// </summary>
    public class LoginForm : Form
    {
        private readonly TextBox emailTextBox = new TextBox { Name = "emailTextBox", Location = new Point(90, 12), Width = 220 };
        private readonly TextBox passwordTextBox = new TextBox { Name = "passwordTextBox", Location = new Point(90, 42), Width = 220, UseSystemPasswordChar = true };
        private readonly Button signInButton = new Button { Name = "signInButton", Text = "Sign In", Location = new Point(235, 72) };
        private readonly Label messageLabel = new Label { Name = "messageLabel", Location = new Point(12, 104), Size = new Size(298, 40), ForeColor = Color.Firebrick };

        public LoginForm()
        {
            Text = "Sign In to Tellazo";
            ClientSize = new Size(322, 150);
            StartPosition = FormStartPosition.CenterScreen;
            // AcceptButton makes Enter in either box act as a click on Sign In.
            AcceptButton = signInButton;
            signInButton.Click += signInButton_Click;
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Email", Location = new Point(12, 15), AutoSize = true }, emailTextBox,
                new Label { Text = "Password", Location = new Point(12, 45), AutoSize = true }, passwordTextBox,
                signInButton, messageLabel
            });
        }

        private void signInButton_Click(object sender, EventArgs e)
        {
            try
            {
                DataService.Login(emailTextBox.Text, passwordTextBox.Text);
                // Close is reached only when Login returns without throwing.
                Close();
            }
            catch (Exception ex)
            {
                // The form stays open with both boxes kept, so the user can correct them and try
                // again.
                messageLabel.Text = ex.Message;
            }
        }
    }
}
