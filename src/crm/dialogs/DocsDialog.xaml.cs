/*
 * Fills Word templates with the client's and pet's data and opens the result. Each button starts a
 * new thread that runs WorkerMethod with the template's relative path, then disables itself, so
 * each template can be generated once per dialog. WorkerMethod loads the template with Spire.Doc,
 * replaces the angle-bracket placeholder tags, saves a .docx and opens it with the shell's default
 * application.
 */
using Spire.Doc;
using System;
using System.Threading;
using System.Windows;

namespace VetDesktop.crm.dialogs
{
    /// <summary>
    /// Interaction logic for DocsDialog.xaml
    /// </summary>
    public partial class DocsDialog : Window
    {

        crm.data.Client Client;
        crm.data.Pet Pet;

        public DocsDialog(crm.data.Client client, crm.data.Pet pet)
        {
            InitializeComponent();
            Pet = pet;
            Client = client;
        }

        private void OnDoc1Click(object sender, EventArgs e)
        {
            // Runs the work off the UI thread so loading and saving do not freeze the dialog; the
            // template path is passed as the thread's parameter object.
            Thread worker = new Thread(WorkerMethod);
            worker.Start("res/doc1.docx");
            // The button is never re-enabled while the dialog is open.
            Doc1.IsEnabled = false;
        }

        private void OnDoc2Click(object sender, EventArgs e)
        {
            Thread worker = new Thread(WorkerMethod);
            worker.Start("res/doc2.docx");
            Doc2.IsEnabled = false;

        }

        private void OnDoc3Click(object sender, EventArgs e)
        {
            Thread worker = new Thread(WorkerMethod);
            worker.Start("res/doc3.doc");
            Doc3.IsEnabled = false;

        }

        private void OnDoc4Click(object sender, EventArgs e)
        {
            Thread worker = new Thread(WorkerMethod);
            worker.Start("res/doc4.doc");
            Doc4.IsEnabled = false;

        }

        private void OnDoc5Click(object sender, EventArgs e)
        {
            Thread worker = new Thread(WorkerMethod);
            worker.Start("res/doc5.doc");
            Doc5.IsEnabled = false;
        }

        private void OnDoc6Click(object sender, EventArgs e)
        {
            Thread worker = new Thread(WorkerMethod);
            worker.Start("res/doc6.docx");
            Doc6.IsEnabled = false;
        }

        public void WorkerMethod(object parameterObj)
        {
            string path = (string)parameterObj;

            Document document = new Document();
            try
            {
                // The path is relative to the working directory, where the output file is also
                // saved.
                document.LoadFromFile(path);

                crm.data.Address address = Client.Address;

                // Each Replace call is case-sensitive and matches whole words only, and it
                // replaces every occurrence of the tag.
                document.Replace("<CONTRACT_NUMBER>", Client.ClientId.ToString(), true, true);
                document.Replace("<FULL_NAME>", Client.Fullname, true, true);
                // When the client has no address, all address tags become empty strings.
                document.Replace("<REGION>", address == null ? "" : address.Region, true, true);
                document.Replace("<CITY>", address == null ? "" : address.City, true, true);
                document.Replace("<STREET>", address == null ? "" : address.Street, true, true);
                document.Replace("<HOUSE>", address == null ? "" : address.House, true, true);
                document.Replace("<APARTMENT>", address == null ? "" : address.Apartment.ToString(), true, true);

                document.Replace("<PHONE_NUMBER>", Client.PhoneStr, true, true);

                // Pet
                document.Replace("<PET_KIND>", Pet.Kind, true, true);
                document.Replace("<PET_SEX>", Pet.SexStr, true, true);
                document.Replace("<PET_BREED>", Pet.Breed, true, true);
                document.Replace("<PET_NICKNAME>", Pet.Nickname, true, true);
                document.Replace("<PET_AGE>", Pet.Age, true, true);
                // The weight is written with its unit appended, e.g. 4.5 becomes "4.5 кг.".
                document.Replace("<PET_WEIGHT>", Pet.Weight + " кг.", true, true);

                // Date
                document.Replace("<DATE>", DateTime.Now.ToString("dd.MM.yyyy"), true, true);

                // Colons are dropped because Windows does not allow them in file names, and spaces
                // become underscores. The template's name keeps two documents made in the same
                // second apart. The output is always saved as .docx in the working directory, even
                // when the template is .doc.
                string newFile = $"Consent_{System.IO.Path.GetFileNameWithoutExtension(path)}_{DateTime.Now.ToLocalTime().ToString() + ".docx"}".Replace(" ", "_").Replace(":", "");
                document.SaveToFile(newFile, FileFormat.Docx);

                // Opens the saved document with the application the shell associates with .docx.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(newFile) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing template or a null pet or client field, ends up
                // here, and the exception message is shown alongside the prompt.
                MessageBox.Show("Недостаточно данных о клиенте или питомце! Пожалуйста, заполните все данные! (имя, адрес, телефон, питомец)" + " (" + ex.Message + ")");
            }
            finally
            {
                // The document is closed whether or not generation succeeded.
                document.Close();
            }
        }

    }
}
