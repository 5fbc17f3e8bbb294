/*
 * Shows a client's files and lets the user upload more, open or copy a file's link, or email all
 * the links. The Files list is the shared state: the constructor binds it, an upload puts the new
 * files in front of it and rebinds it, and the email export builds its links from it. Every link
 * is VetService.fileWebPage plus the file's Path plus its URI-escaped Name. Label is sent along
 * with uploads.
 */
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Refit;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using VetDesktop.api;
using VetDesktop.files;
using VetDesktop.utils;

namespace VetDesktop.crm.dialogs
{
    /// <summary>
    /// Interaction logic for ClientFilesDialog.xaml
    /// </summary>
    public partial class ClientFilesDialog : Window
    {
        private crm.data.Client Client;
        private List<VetFile> Files;
        private string Label;

        public ClientFilesDialog(crm.data.Client client, List<VetFile> files, string label, string title)
        {
            InitializeComponent();
            Client = client;
            Title = title + " (" + client.ShortName + ")";
            Files = files;
            ListViewFiles.ItemsSource = Files;
            Label = label;

            // E-mail

            if (Client.Email == null || !TextUtils.IsValidEmailAddress(Client.Email))
            {
                ExportToEmailImage.Visibility = Visibility.Collapsed;
                ExportToEmailButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                ExportToEmailImage.Visibility = Visibility.Visible;
                ExportToEmailButton.Visibility = Visibility.Visible;
            }
        }

        private void OnUploadClick(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Multiselect = true;

                bool? result = dialog.ShowDialog();

                // Cancelling the file picker leaves the list unchanged.
                if (result == true)
                {
                    List<ByteArrayPart> fileArray = new List<ByteArrayPart>();

                    foreach (string filename in dialog.FileNames)
                    {
                        // Each chosen file is read fully into memory before upload.
                        byte[] data = System.IO.File.ReadAllBytes(filename);
                        fileArray.Add(new ByteArrayPart(data, Path.GetFileName(filename), null));
                    }

                    // Blocks on .Result, so the window does not respond until the upload finishes.
                    List<VetFile> uploaded = VetService.Instance.UploadFiles(fileArray, Label, VetService.Session.Token).Result;

                    // Newly uploaded files come first, followed by the existing ones. ItemsSource
                    // is reassigned because a plain List gives the ListView no change
                    // notification.
                    uploaded.AddRange(Files);
                    Files = uploaded;
                    ListViewFiles.ItemsSource = Files;
                }
            }
            catch (Exception ex)
            {
                ErrorsUtils.HandleError(ex, GetWindow(this));
            }
        }

        private void OnFileDownloadContextMenuClick(object sender, RoutedEventArgs e)
        {
            VetFile file = ListViewFiles.SelectedItem as VetFile;
            if (file != null)
            {
                // UseShellExecute makes the URL open in the default browser rather than being run
                // as a program.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(VetService.fileWebPage + file.Path + Uri.EscapeUriString(file.Name)) { UseShellExecute = true });
            }
        }

        private void OnLinkCopyContextMenuClick(object sender, RoutedEventArgs e)
        {
            VetFile file = ListViewFiles.SelectedItem as VetFile;
            if (file != null)
            {
                Clipboard.SetText(VetService.fileWebPage + file.Path + Uri.EscapeUriString(file.Name));
                MessageBox.Show("Ссылка скопирована в буфер обмена.");
            }
        }

        private void OnExportToEmailClick(object sender, EventArgs e)
        {
            using (MemoryStream file = new MemoryStream())
            {
                string linkOfFiles = "";

                foreach (VetFile _File in Files)
                {
                    // The link text shows Filename, while the href is built from Path and Name.
                    linkOfFiles += $"<a href=\"{VetService.fileWebPage + _File.Path + Uri.EscapeUriString(_File.Name)}\">{_File.Filename}</a>";
                }

                // With no files there are no links, so no mail window is opened.
                if (!TextUtils.IsEmpty(linkOfFiles))
                {
                    string subject = $"Ветеринарная клиника Ромашка: файлы исследований ";
                    string body = $"{Client.Fullname}<br><br>Высылаем Вам файлы исследований.<br>Документы доступны по ссылкам в течении месяца: <br><br>{linkOfFiles}<br><br>Подписывайтесь на наши страницы в соц сетях:<br>ВКонтакте: https://vk.com/sampleclinic";
                    // Opens the default mail handler; the subject and body go into the mailto URI
                    // escaped, so ampersands, hashes and quotes in them stay part of the text.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo($"mailto:{Client.Email}?subject={Uri.EscapeDataString(subject)}&body={Uri.EscapeDataString(body)}") { UseShellExecute = true });
                }
            }
        }
    }
}
