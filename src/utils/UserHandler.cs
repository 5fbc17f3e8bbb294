/*
 * Declares a single callback, UserUpdated, which takes no arguments and returns nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace VetDesktop.utils
{
    interface UserHandler
    {
        void UserUpdated();
    }
}
