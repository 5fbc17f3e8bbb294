/*
 * Registers a new account with the same background-thread flow as the login page. The click
 * disables the button, and the worker copies every field through the dispatcher and checks them
 * locally. Only then does it call CreateUser with the secret and a new User. A live session with a
 * token loads its owner, is stored on VetService and opens MainWindow. Any other result goes to
 * RegError, and exceptions go to ErrorsUtils.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using VetDesktop.api;
using VetDesktop.data;
using VetDesktop.utils;

namespace VetDesktop.pages;

/// <summary>
/// Логика взаимодействия для RegistrationPage.xaml
/// </summary>
public partial class RegistrationPage : Page
{
    public RegistrationPage()
    {
        InitializeComponent();
    }
    
    private void OnRegBtnClick(object sender, RoutedEventArgs e)
    {
        RegBtn.IsEnabled = false;
        new Thread(StartWorker){IsBackground = true}.Start();
    }
    
    private async void StartWorker(object state)
    {
        try
        {
            var name = String.Empty;
            var surname = String.Empty;
            var patronymic = String.Empty;
            var email = String.Empty;
            var password = String.Empty;
            var repeatPassword = String.Empty;
            var secret = String.Empty;
            
            this.Dispatcher.Invoke(new Action(() =>
            {
                name = Name.Text;
                surname = Surname.Text;
                patronymic = Patronymic.Text;
                email = Email.Text;
                password = Password.Password;
                repeatPassword = RepeatPassword.Password;
                secret = Secret.Text;
            }));

            // Validation happens before any network call, and a failure here shows the same
            // message as a refused registration. Patronymic is the only field allowed to be empty.
            // The password must be 8 to 16 characters inclusive, so a 7-character password is
            // rejected and a 16-character one passes, and only if it equals the repeat.
            if (name.Length > 0 && 
                surname.Length > 0 && 
                TextUtils.IsValidEmailAddress(email) && 
                password.Length is >= 8 and <= 16 &&
                password.Equals(repeatPassword) &&
                secret.Length > 0)
            {
                var user = new User(name, surname, patronymic, email, password);
                var session = await VetService.Instance.CreateUser(secret, user);
                if (session != null)
                {
                    if (session.Alive && session.Token.Length > 0)
                    {
                        // The user is fetched with the new token before anything is stored, so a
                        // failing lookup goes to the catch and leaves VetService.Session
                        // unchanged.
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
                            RegError();
                        }));
                    }
                }
                else
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        RegError();
                    }));
                }
            }
            else
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    RegError();
                }));
            }
        }
        catch (Exception e)
        {
            this.Dispatcher.Invoke(new Action(() =>
                {
                    ErrorsUtils.HandleError(e, Window.GetWindow(this));
                    RegBtn.IsEnabled = true;
                }));
        }
    }

    /// <summary>
    /// Clears only the password fields and the secret, keeping name, surname, patronymic and email
    /// so the user need not retype them.
    /// </summary>
    private void RegError()
    {
        MessageBox.Show("Ошибка регистрации! Попробуйте ещё раз...");
        Password.Password = "";
        RepeatPassword.Password = "";
        Secret.Text = "";
        RegBtn.IsEnabled = true;
    }
}
