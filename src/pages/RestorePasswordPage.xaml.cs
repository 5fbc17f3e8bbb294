/*
 * Restores access in two steps: a code is requested for a valid e-mail, then the e-mail, the code
 * and a new password typed twice are sent, and a live session in reply signs the user in. Each
 * click checks its input, disables its button and runs the server call on a background thread.
 * That thread returns through the Dispatcher to show the result and enable the button again.
 * Success sets VetService.User and VetService.Session and swaps this window for the main window.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using VetDesktop.api;
using VetDesktop.utils;

namespace VetDesktop.pages;

/// <summary>
/// Восстановление пароля: код приходит на e-mail, затем код подтверждает новый пароль.
/// </summary>
public partial class RestorePasswordPage : Page
{
    public RestorePasswordPage()
    {
        InitializeComponent();
    }

    private void OnSecretBtnClick(object sender, RoutedEventArgs e)
    {
        var email = Email.Text;
        if (!TextUtils.IsValidEmailAddress(email))
        {
            MessageBox.Show("Неверный E-mail, введите ещё раз.");
            return;
        }
        SecretBtn.IsEnabled = false;
        // The button stays disabled until the worker enables it again, so this button cannot start
        // a second request while one is pending.
        new Thread(() => SecretWorker(email)) { IsBackground = true }.Start();
    }

    private async void SecretWorker(string email)
    {
        try
        {
            await VetService.Instance.RestoreUserSecret(email);
            // Controls belong to the UI thread, so message boxes and button state go through
            // Dispatcher.Invoke; touching them directly from the worker would throw.
            this.Dispatcher.Invoke(new Action(() =>
            {
                MessageBox.Show("Код для смены пароля отправлен на " + email);
                SecretBtn.IsEnabled = true;
            }));
        }
        catch (Exception e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                ErrorsUtils.HandleError(e, Window.GetWindow(this));
                SecretBtn.IsEnabled = true;
            }));
        }
    }

    private void OnRestoreBtnClick(object sender, RoutedEventArgs e)
    {
        var email = Email.Text;
        var secret = Secret.Text;
        var password = Password.Password;
        // The same password rule as at registration: 8 to 16 characters, typed twice.
        if (!TextUtils.IsValidEmailAddress(email) ||
            secret.Length == 0 ||
            password.Length is < 8 or > 16 ||
            !password.Equals(RepeatPassword.Password))
        {
            RestoreError();
            return;
        }
        RestoreBtn.IsEnabled = false;
        new Thread(() => RestoreWorker(email, password, secret)) { IsBackground = true }.Start();
    }

    private async void RestoreWorker(string email, string password, string secret)
    {
        try
        {
            var session = await VetService.Instance.RestoreUserPassword(email, password, secret);
            // A null session, a dead one or one with an empty token is handled like a wrong code
            // or password.
            if (session != null && session.Alive && session.Token.Length > 0)
            {
                // From here on the same as signing in.
                if (VetService.User?.Id != session.Owner)
                {
                    // The user is fetched with the new token before Session is set, and only when
                    // the stored user is not the session's owner.
                    VetService.User = await VetService.Instance.GetUserByID(session.Owner, session.Token);
                }

                VetService.Session = session;
                this.Dispatcher.Invoke(new Action(() =>
                {
                    new MainWindow().Show();
                    Window.GetWindow(this).Close();
                }));
            }
            else
            {
                this.Dispatcher.Invoke(new Action(RestoreError));
            }
        }
        catch (Exception e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                ErrorsUtils.HandleError(e, Window.GetWindow(this));
                RestoreBtn.IsEnabled = true;
            }));
        }
    }

    private void RestoreError()
    {
        MessageBox.Show("Ошибка восстановления пароля! Проверьте код и пароль (от 8 до 16 символов)...");
        Password.Password = "";
        RepeatPassword.Password = "";
        RestoreBtn.IsEnabled = true;
    }
}
