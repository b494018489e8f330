/*
 * Checks the three boxes of a password-change dialog in a fixed order and stops at the first
 * failure, showing that failure's message key through MessageNotify and leaving the dialog open.
 * Only when every check passes is the new password stored in the user settings and the dialog
 * closed with true.
 */
using System.Text.RegularExpressions;
using System.Windows;
using PRISATRO.EVAC.ViewModels;

namespace PRISATRO.EVAC.dialogboxes
{
    /// <summary>
    /// 修改登录密码：原密码须与保存的密码一致，新密码须输入两次相同
    /// </summary>
    public partial class ChangePassword : Window
    {
        public ChangePassword()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // Empty boxes are rejected first, so the later checks never see an empty new password.
            if (oldPassword.Password == "" || newPassword.Password == "" || repeatPassword.Password == "")
            {
                MessageNotify.MessageShow("Note2");
                return;
            }
            if (oldPassword.Password != Properties.Settings.Default.Password)
            {
                MessageNotify.MessageShow("Note5");
                return;
            }
            // The login's password box takes letters and digits only.
            if (!Regex.IsMatch(newPassword.Password, "^[A-Za-z0-9]+$"))
            {
                MessageNotify.MessageShow("PasswordCharacters");
                return;
            }
            // This check comes after the character check, so a repeat that differs and a new
            // password with other characters reports the character error.
            if (newPassword.Password != repeatPassword.Password)
            {
                MessageNotify.MessageShow("PasswordMismatch");
                return;
            }
            Properties.Settings.Default.Password = newPassword.Password;
            // Save writes the user-scoped setting to disk; without it the new password would last
            // only until the program exits.
            Properties.Settings.Default.Save();
            MessageNotify.MessageShow("PasswordChanged");
            // Setting DialogResult closes a window opened with ShowDialog and becomes its return
            // value.
            DialogResult = true;
        }
    }
}
