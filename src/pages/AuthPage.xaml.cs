/*
 * Signs a user in without blocking the UI thread. The click disables the button and starts a
 * background thread, which reads the form and awaits the auth call. For a live session with a
 * token, it stores the user and session on VetService and replaces this window with MainWindow.
 * Refusals go to AuthError and exceptions to ErrorsUtils, and both paths re-enable the button.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using VetDesktop.api;
using VetDesktop.utils;

namespace VetDesktop.pages;

/// <summary>
/// Логика взаимодействия для AuthPage.xaml
/// </summary>
public partial class AuthPage : Page
{
    public AuthPage()
    {
        InitializeComponent();
    }
    
    private void OnSignInClick(object sender, RoutedEventArgs e)
    {
        EnterBtn.IsEnabled = false;
        // Disabling the button first stops a second click from starting another sign-in while one
        // is running. As a background thread, it does not keep the process alive if the window
        // closes.
        new Thread(StartWorker){IsBackground = true}.Start();
    }
    
    private async void StartWorker(object state)
    {
        try
        {
            var login = String.Empty;
            var password = String.Empty;
            
            // Controls can only be read on the UI thread, so Invoke blocks until the values are
            // copied into the locals. Continuations after the await run off the UI thread as well,
            // which is why every later UI step also goes through the dispatcher.
            this.Dispatcher.Invoke(new Action(() =>
            {
                login = Email.Text;
                password = Password.Password;
            }));

            var session = await VetService.Instance.Auth(login, password);
            if (session != null)
            {
                // A session that is not alive or has an empty token counts as a refused login, the
                // same as a null result.
                if (session.Alive && session.Token.Length > 0)
                {
                    // A user already loaded for this account is kept. The session is stored only
                    // after the user lookup returns, and a failure there goes to the catch.
                    if (VetService.User?.Id != session.Owner)
                    {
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
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        AuthError();
                    }));
                }
            }
            else
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    AuthError();
                }));
            }
        }
        catch (Exception e)
        {
            this.Dispatcher.Invoke(new Action(() =>
                {
                    ErrorsUtils.HandleError(e, Window.GetWindow(this));
                    EnterBtn.IsEnabled = true;
                }));
        }
    }

    /// <summary>
    /// Runs on the UI thread and clears both fields, so the user retypes the whole login.
    /// </summary>
    private void AuthError()
    {
        MessageBox.Show("Ошибка авторизации! Попробуйте ещё раз...");
        Email.Text = "";
        Password.Password = "";
        EnterBtn.IsEnabled = true;
    }
    
    private void OnRegistrationClick(object sender, RoutedEventArgs e)
    {
        this.NavigationService.Navigate(new RegistrationPage(), UriKind.Relative);
    }
    
    private void OnRestoreClick(object sender, RoutedEventArgs e)
    {
        this.NavigationService.Navigate(new RestorePasswordPage(), UriKind.Relative);
    }
}
