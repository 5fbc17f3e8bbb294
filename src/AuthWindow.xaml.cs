using System.Windows.Navigation;

namespace VetDesktop
{
    /// <summary>
    /// Окно входа: AuthPage, с переходами на регистрацию и восстановление пароля.
    /// </summary>
    public partial class AuthWindow : NavigationWindow
    {
        public AuthWindow()
        {
            InitializeComponent();
        }
    }
}
