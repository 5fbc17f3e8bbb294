using System;
using System.Windows;
using Refit;

namespace VetDesktop.utils
{
    /// <summary>
    /// Показывает ошибки пользователю. Вызывается в потоке интерфейса.
    /// </summary>
    public static class ErrorsUtils
    {
        public static void HandleError(Exception exception, Window owner)
        {
            // A request waited on with Result arrives wrapped in an AggregateException.
            if (exception is AggregateException) exception = exception.GetBaseException();

            string message = exception is ApiException apiException
                ? string.Format("Ошибка запроса к серверу: {0} {1}", (int)apiException.StatusCode, apiException.ReasonPhrase)
                : "Ошибка: " + exception.Message;

            if (owner != null)
                MessageBox.Show(owner, message, "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            else
                MessageBox.Show(message, "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
