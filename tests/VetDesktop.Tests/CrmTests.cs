/*
 * Runs the client-record features against the server that TestServer.SignIn prepares, calling
 * VetService.Instance with the session token and blocking on each task through Result or Wait.
 * Clients and pets come from two helpers that send a new record and rebuild it from the reply
 * body, so every id the tests compare is the server's own. Most tests sign in, create fresh
 * records, change them through the service or a dialog view model, then read them back. The last
 * two tests do not sign in and check view models on objects built in memory.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using VetDesktop.api;
using VetDesktop.crm.data;
using VetDesktop.crm.models;
using VetDesktop.monitoring.data;
using Xunit;

namespace VetDesktop.Tests
{
    public class CrmTests
    {
        /// <summary>
        /// A property, not a field, so each use reads the token of the latest sign-in; a static
        /// field would keep whatever the session held when the class was first used.
        /// </summary>
        static string Token => VetService.Session.Token;

        /// <summary>A client made as AddClientDialog makes it, read back from the server's event.</summary>
        static Client NewClient(string surname, long phone)
        {
            // The sixth argument is the email, left empty here. The reply body is parsed instead
            // of keeping the sent object, so ClientId is the server's.
            var client = new Client("Анна", surname, "Павловна", phone, "", "", 0, 2);
            return JsonConvert.DeserializeObject<Client>(VetService.Instance.ClientCreate(Token, client).Result.Content);
        }

        static Pet NewPet(Client client, string nickname)
        {
            return JsonConvert.DeserializeObject<Pet>(VetService.Instance.PetCreate(Token, client.ClientId, new Pet(nickname, "Кот", "Сфинкс", 0, false, 1)).Result.Content);
        }

        static bool Found(ObservableCollection<Client> clients, Client client)
        {
            // Matches on ClientId because each list is built from a server reply and holds new
            // objects, not the ones the test made.
            return clients.Any(c => c.ClientId == client.ClientId);
        }

        [Fact]
        public void ClientIsCreatedAndFoundByEachSearch()
        {
            var doctor = TestServer.SignIn();
            // The two clients differ in surname, phone and pets, so each single-filter search
            // below can tell them apart. The other client is made second, which the page check
            // relies on.
            var client = NewClient("Кузнецова", 9161234567);
            var other = NewClient("Орлова", 9030000000);
            var pet = NewPet(client, "Барсик");
            // A visit of this doctor with a diagnosis.
            VetService.Instance.VisitCreate(Token, new Visit(pet.Id, client.ClientId) { ClinicalDiagnosis = "Гастрит острый" }).Wait();

            Assert.Equal("", client.Email);
            Assert.Empty(client.Pets);
            Assert.Empty(client.Confidants);
            // The client made last is expected at the head of the first page, so the list runs
            // newest first. A request with 1 and 1 must give exactly one client.
            var page = VetService.Instance.ClientsList(Token, 50, 0).Result;
            Assert.Equal(other.ClientId, page[0].ClientId);
            Assert.True(Found(page, client));
            Assert.Single(VetService.Instance.ClientsList(Token, 1, 1).Result);

            // Each row fills one filter and leaves the rest empty, with phone 0 and doctor -1
            // meaning no filter. The text is lower-case fragments, and 916123 starts the first
            // client's 9161234567 but not the other's 9030000000. So the search is expected to
            // match partially and ignore case.
            var searches = new (string id, string name, string surname, string pet, long phone, string diagnosis, long doctor)[]
            {
                (client.ClientId.ToString(), "", "", "", 0, "", -1),
                ("", "", "кузнец", "", 0, "", -1),
                ("", "", "", "барс", 0, "", -1),
                ("", "", "", "", 916123, "", -1),
                ("", "", "", "", 0, "гастрит", -1),
                ("", "", "", "", 0, "", doctor.Id),
            };
            foreach (var q in searches)
            {
                // The doctor row finds only the first client because only that client's pet has a
                // visit by the signed-in doctor.
                var found = VetService.Instance.ClientsList(Token, q.id, q.name, q.surname, q.pet, q.phone, q.diagnosis, q.doctor).Result;
                Assert.True(Found(found, client));
                Assert.False(Found(found, other));
            }
            // Both clients share the first name, so that filter alone finds both. Adding the other
            // client's surname and the first client's pet name finds neither, so every filter
            // given must match.
            var byName = VetService.Instance.ClientsList(Token, "", "анна", "", "", 0, "", -1).Result;
            Assert.True(Found(byName, client) && Found(byName, other));
            Assert.Empty(VetService.Instance.ClientsList(Token, "", "анна", "орлова", "барсик", 0, "", -1).Result);
        }

        [Fact]
        public void ClientAddressAndPassportAreUpdated()
        {
            TestServer.SignIn();
            var client = NewClient("Соколова", 9160000001);
            NewPet(client, "Мурка");
            client.Surname = "Соколова-Белова";
            client.Email = "anna@mail.ru";
            // Pets is emptied before the update, yet one pet is expected back, so ClientUpdate
            // must leave the stored pets alone.
            client.Pets.Clear();
            Assert.NotNull(VetService.Instance.ClientUpdate(Token, client.ClientId, client).Result);
            Assert.NotNull(VetService.Instance.ClientAddressUpdate(Token, client.ClientId, new Address("Московская обл.", "Химки", "", "Ленина", "5", 12)).Result);
            Assert.NotNull(VetService.Instance.ClientPassportUpdate(Token, client.ClientId, new Passport { Series = "0412", Number = "012345", Code = 500001, Place = "ОВД Химки" }).Result);

            var stored = VetService.Instance.ClientInfo(Token, client.ClientId).Result;
            Assert.Equal("Соколова-Белова Анна Павловна", stored.Fullname);
            Assert.Equal("anna@mail.ru", stored.Email);
            Assert.Single(stored.Pets);
            Assert.Equal(12, stored.Address.Apartment);
            Assert.Equal("0412", stored.Passport.Series);
        }

        [Fact]
        public void PetIsAddedEditedAndMarkedDead()
        {
            TestServer.SignIn();
            var client = NewClient("Волкова", 9160000002);
            var pet = NewPet(client, "Рыжик");
            Assert.True(pet.Alive);
            Assert.Equal(client.ClientId, pet.Owner);

            var model = new PetViewModel(pet) { Breed = "Мейн-кун", AgeYear = 3 };
            Assert.NotNull(VetService.Instance.PetUpdate(Token, pet.Id, model.GetPet()).Result);
            // Deleting is expected to keep the pet in its owner's list, with Alive false, rather
            // than remove it.
            Assert.NotNull(VetService.Instance.DeletePet(Token, pet.Id).Result);

            var stored = VetService.Instance.ClientInfo(Token, client.ClientId).Result.Pets.Single();
            Assert.Equal("Мейн-кун", stored.Breed);
            Assert.Equal(3, stored.AgeYear);
            Assert.False(stored.Alive);
        }

        [Fact]
        public void ConfidantIsAddedAndEdited()
        {
            TestServer.SignIn();
            var client = NewClient("Зайцева", 9160000003);
            // A model made from null starts a new confidant. The surname is typed in lower case
            // and comes back with a capital.
            var model = new ConfidantViewModel(null) { Surname = "петров", Name = "Пётр", Patronymic = "Ильич", Phone = 9051112233, Sex = 1 };
            var confidant = JsonConvert.DeserializeObject<Confidant>(VetService.Instance.ConfidantCreate(Token, client.ClientId, model.GetConfidant()).Result.Content);
            Assert.Equal("Петров", confidant.Surname);

            var edit = new ConfidantViewModel(confidant) { Phone = 9059998877 };
            Assert.NotNull(VetService.Instance.ConfidantUpdate(Token, confidant.Id, edit.GetConfidant()).Result);
            // The original keeps its old phone, so the view model edits a copy and only the
            // server's record holds the new number.
            Assert.Equal(9051112233, confidant.Phone);
            Assert.Equal(9059998877, VetService.Instance.ClientInfo(Token, client.ClientId).Result.Confidants.Single().Phone);
        }

        [Fact]
        public void PetIsAdmittedAndDischarged()
        {
            TestServer.SignIn();
            var client = NewClient("Медведева", 9160000004);
            var pet = NewPet(client, "Шарик");

            // Admission answers with the pet's id. The hospital entry carries the owner's id and
            // full name, and the pet's Hospital flag stays set until discharge clears it.
            Assert.Equal(pet.Id, VetService.Instance.HospitalAdd(Token, new HospitalPatient(pet, client)).Result.Pet);
            var patient = VetService.Instance.HospitalList(Token).Result.Single(p => p.Pet == pet.Id);
            Assert.Equal(client.ClientId, patient.Owner);
            Assert.Equal("Медведева Анна Павловна", patient.ClientName);
            Assert.True(VetService.Instance.ClientInfo(Token, client.ClientId).Result.Pets[0].Hospital);

            Assert.Equal(pet.Id, VetService.Instance.HospitalDelete(Token, pet.Id).Result.Pet);
            Assert.DoesNotContain(VetService.Instance.HospitalList(Token).Result, p => p.Pet == pet.Id);
            Assert.False(VetService.Instance.ClientInfo(Token, client.ClientId).Result.Pets[0].Hospital);
        }

        [Fact]
        public void PetMovesToAnotherOwner()
        {
            TestServer.SignIn();
            var client = NewClient("Лебедева", 9160000005);
            var owner = NewClient("Гусева", 9160000006);
            var pet = NewPet(client, "Бобик");
            // The pet is admitted first so the hospital entry can show that its owner follows the
            // change too.
            VetService.Instance.HospitalAdd(Token, new HospitalPatient(pet, client)).Wait();

            Assert.Equal(owner.ClientId, VetService.Instance.ChangePetOwner(Token, pet.Id, owner.ClientId).Result.Owner);
            Assert.Empty(VetService.Instance.ClientInfo(Token, client.ClientId).Result.Pets);
            Assert.Equal(pet.Id, VetService.Instance.ClientInfo(Token, owner.ClientId).Result.Pets.Single().Id);
            Assert.Equal(owner.ClientId, VetService.Instance.HospitalList(Token).Result.Single(p => p.Pet == pet.Id).Owner);
        }

        [Fact]
        public void TabsOpenOncePerClientAndClose()
        {
            TestServer.SignIn();
            var client = NewClient("Белова", 9160000007);
            var other = NewClient("Чернова", 9160000008);
            var model = new CRMTabsViewModel();

            // The answer is the tab's index: 0 and 1 for the two new clients, and 0 again for a
            // repeated client, so no second tab opens. An id with no client gives -1 and adds no
            // tab.
            Assert.Equal(0, model.AddTabItemAsync(client.ClientId).Result);
            Assert.Equal(1, model.AddTabItemAsync(other.ClientId).Result);
            Assert.Equal(0, model.AddTabItemAsync(client.ClientId).Result);
            Assert.Equal(-1, model.AddTabItemAsync(-5).Result);
            Assert.Equal(2, model.Items.Count);
            Assert.Empty(model.Items[0].Payments);
            Assert.Equal("Чернова Анна Павловна", model.GetClientById(other.ClientId).Fullname);

            model.RemoveTabItem(client.ClientId.ToString());
            Assert.Null(model.GetClientById(client.ClientId));
            Assert.Equal(other.ClientId, model.Items.Single().Id);
        }

        [Fact]
        public void TabItemFollowsItsClient()
        {
            var client = new Client { ClientId = 7, Pets = new ObservableCollection<Pet> { new Pet { Nickname = "Рекс" } } };
            var item = new CRMTabsViewModel.Item(client, new ObservableCollection<VetDesktop.payment.data.Payment>());
            // Starts non-null so that the null check below proves an event came with a null
            // property name, which WPF reads as every property changed.
            string changed = "none";
            item.PropertyChanged += (s, e) => changed = e.PropertyName;

            // The item keeps its own pet list, so this pet shows only after UpdateClient, and the
            // first pet is then selected.
            client.Pets.Add(new Pet { Nickname = "Мурка" });
            Assert.Single(item.Pets);
            item.UpdateClient(client);
            Assert.Null(changed);
            Assert.Equal(new[] { "Рекс", "Мурка" }, item.Pets.Select(p => p.Nickname));
            Assert.Equal("Рекс", item.SelectedPet.Nickname);
            item.PetsSelectedTabIndex = 1;
            Assert.Equal("Мурка", item.SelectedPet.Nickname);
            item.PetsSelectedTabIndex = -1;
            Assert.Null(item.SelectedPet);
        }

        [Fact]
        public void DialogModelsEditCopies()
        {
            // Each model is built from an object and then edited. The original must stay unchanged
            // while the Get method returns the edited record.
            var pet = new Pet { Id = 3, Owner = 7, Nickname = "Рекс", Alive = true, Hospital = true, Weight = 4.5f, Visits = new ObservableCollection<Visit>() };
            var petModel = new PetViewModel(pet) { Breed = "Такса", AgeYear = 2, AgeMonth = 5 };
            Assert.Null(pet.Breed);
            Assert.False(pet.Equals(petModel.GetPet()));
            var edited = petModel.GetPet();
            Assert.True(edited.Id == 3 && edited.Owner == 7 && edited.Alive && edited.Hospital && edited.Weight == 4.5f);
            // Fields the dialog does not edit are carried over, and Visits is the same collection,
            // not a copy.
            Assert.Same(pet.Visits, edited.Visits);
            Assert.Equal((2, 5), (edited.AgeYear, edited.AgeMonth));
            // A model made from null gives a living pet, with the nickname's first letter raised
            // to a capital.
            Assert.True(new PetViewModel(null) { Nickname = "барсик" }.GetPet() is { Alive: true, Nickname: "Барсик" });

            var client = new Client("Анна", "Иванова", "Павловна", 9161234567, "", "a@b.ru", 0, 2) { ClientId = 5, Pets = new ObservableCollection<Pet> { pet } };
            var clientModel = new ClientViewModel(client) { Surname = "петрова", Phone = 9037654321 };
            Assert.Equal("Иванова", client.Surname);
            // The client model likewise capitalises the surname, keeps id and email, and passes
            // the same Pets collection on.
            Assert.True(clientModel.GetClient() is { ClientId: 5, Surname: "Петрова", Phone: 9037654321, Email: "a@b.ru" });
            Assert.Same(client.Pets, clientModel.GetClient().Pets);

            var address = new Address("Область", "Город", "", "Улица", "1", 2);
            var addressModel = new AddressViewModel(address) { Apartment = 3 };
            Assert.Equal(2, address.Apartment);
            Assert.Equal(("Город", 3), (addressModel.GetAddress().City, addressModel.GetAddress().Apartment));
            Assert.NotNull(new AddressViewModel(null).GetAddress());

            var passport = new Passport { Series = "0412", Number = "123456", Code = 500001, Place = "ОВД", Date = 86400000 };
            var passportModel = new PassportViewModel(passport);
            // Equals holds for an untouched model and fails once Place changes, so the edit does
            // not reach the original passport.
            Assert.True(passport.Equals(passportModel.GetPassport()));
            passportModel.Place = "УФМС";
            Assert.False(passport.Equals(passportModel.GetPassport()));
        }
    }
}
