/*
 * Tests visits and examinations in two ways. Server tests create, list and update records through
 * VetService with a signed-in session. The ExaminationViewModel tests run without the server: they
 * pass a model through JSON with Reopened and read the result back. Titles are looked up from
 * App.xaml through the Application shim, so each test uses the exact text the app shows. Most
 * model tests first read Title, because that read is what makes the model take its analysis kind.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using Newtonsoft.Json;
using VetDesktop.api;
using VetDesktop.crm.data;
using VetDesktop.crm.models;
using VetDesktop.crm.patterns;
using Xunit;

namespace VetDesktop.Tests
{
    public class VisitTests
    {
        /// <summary>
        /// These fixed ids serve the tests that never reach the server. The server tests use fresh
        /// ids from Db.NextId instead.
        /// </summary>
        static readonly Pet Pet = new Pet { Id = 1 };
        static readonly Client Client = new Client { ClientId = 2 };

        public VisitTests()
        {
            // xUnit builds a new instance for each test, so this runs before every test. It makes
            // strings such as "1.5" and "1e3" parse with a dot as the separator.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// This uses the shim's dictionary, which throws KeyNotFoundException for a key that
        /// App.xaml lacks.
        /// </summary>
        static string Resource(string key) => Application.Current.FindResource(key) as string;

        /// <summary>
        /// A new examination of that kind. The model takes the kind when its title is read, which
        /// the view's binding does once the title is set.
        /// </summary>
        static ExaminationViewModel NewExamination(string title, Pet pet = null)
        {
            var model = new ExaminationViewModel(pet ?? Pet, Client, null);
            model.Title = title;
            _ = model.Title;
            return model;
        }

        /// <summary>An examination as the server hands it back, in a new model, as the dialog opens it.</summary>
        static ExaminationViewModel Reopened(ExaminationViewModel model)
        {
            // The JSON round trip keeps only what Examination serializes, so the reopened model
            // sees only what would reach the server.
            var examination = JsonConvert.DeserializeObject<Examination>(JsonConvert.SerializeObject(model.GetExamination()));
            return new ExaminationViewModel(Pet, Client, examination);
        }

        [Fact]
        public void VisitIsCreatedListedAndEditedWithItsDentistry()
        {
            var doctor = TestServer.SignIn();
            string token = VetService.Session.Token;
            // An unused id for the pet means PetVisitsList returns only this test's visit, so
            // Single holds.
            long pet = TestServer.Db.NextId();

            var visit = new Visit(pet, 2) { ClinicalDiagnosis = "Гастрит", DentistryVisit = "РЕЗЦЫ: норма" };
            // The response Content is the created visit as JSON. The server fills in the id and
            // the doctor; the doctor comes from the session token, since the visit above never
            // sets it.
            var created = JsonConvert.DeserializeObject<Visit>(VetService.Instance.VisitCreate(token, visit).Result.Content);
            Assert.NotEqual(0, created.Id);
            Assert.Equal(doctor.Id, created.Doctor);

            // The dialog edits a copy of the listed visit.
            var edited = new Visit(VetService.Instance.PetVisitsList(token, pet).Result.Single());
            edited.ClinicalDiagnosis = "Гастроэнтерит";
            // Only a non-null reply is checked here; the listing below checks what was stored.
            Assert.NotNull(VetService.Instance.VisitUpdate(token, edited).Result);

            var listed = VetService.Instance.PetVisitsList(token, pet).Result.Single();
            Assert.Equal(created.Id, listed.Id);
            Assert.Equal("Гастроэнтерит", listed.ClinicalDiagnosis);
            // The dentistry text survives an update that changed only the diagnosis.
            Assert.Equal("РЕЗЦЫ: норма", listed.DentistryVisit);
        }

        [Fact]
        public void ExaminationIsCreatedListedAndEdited()
        {
            var doctor = TestServer.SignIn();
            string token = VetService.Session.Token;
            var pet = new Pet { Id = TestServer.Db.NextId() };

            var model = NewExamination(Resource("examinationUrineTest"), pet);
            // The doctor added here is checked at the end, through GetExamination().Doctor on the
            // listed record.
            model.AddDoctor(doctor);
            model.Color = "жёлтый";
            var created = JsonConvert.DeserializeObject<Examination>(VetService.Instance.ExaminationCreate(token, model.GetExamination()).Result.Content);
            Assert.NotEqual(0, created.Id);

            // A model opened from the listed record gets back the title and the colour.
            var opened = new ExaminationViewModel(pet, Client, VetService.Instance.PetExaminationsList(token, pet.Id).Result.Single());
            Assert.Equal(Resource("examinationUrineTest"), opened.Title);
            Assert.Equal("жёлтый", opened.Color);
            opened.pH = "6";
            Assert.NotNull(VetService.Instance.ExaminationUpdate(token, opened.GetExamination()).Result);

            var listed = new ExaminationViewModel(pet, Client, VetService.Instance.PetExaminationsList(token, pet.Id).Result.Single());
            // Reading Title loads the analysis fields before Color and pH are compared.
            _ = listed.Title;
            Assert.Equal(("жёлтый", "6"), (listed.Color, listed.pH));
            Assert.Equal(doctor.Id, listed.GetExamination().Doctor);
        }

        /// <summary>
        /// Each row gives a title resource key and the property names of that analysis, separated
        /// by spaces. Reflection matches the names letter for letter, so every character must stay
        /// exactly as it is.
        /// </summary>
        [Theory]
        [InlineData("examinationBloodChemistry", "Creatinine Urea Bilirubin AcAT AlAT GGT Protein Albumen Glucose AlkalinePhosphatase Phosphorus")]
        [InlineData("examinationClinicalBloodTest", "RВС НGВ НСТ МСV МСН МСНС RDW WВС Lymph Mon Gran Lymphocyte Monocyte Granulocytes PLT MPV PDV PCT Eos")]
        [InlineData("examinationUrineTest", "Color Transparency pH SpGravity ProteinUrine GlucoseUrine Ketones Urobili Hgb BilirubinUrine FlatEpithelium TransitionalEpithelium RenalEpithelium AtypicalEpithelium RBC WBC Casts Bacteria Crystals Mucus Sperm")]
        [InlineData("examinationElectolyteBloodComposition", "Na K Cl Ca")]
        [InlineData("examinationLeucoformula", "RodShapedNeutrophilsPercent RodShapedNeutrophils SegmentedNeutrophilsPercent SegmentedNeutrophils EosinophilsPercent Eosinophils BasophilsPercent Basophils MonocytesPercent Monocytes LymphocytesPercent Lymphocytes Comment")]
        [InlineData("examinationCortisol", "CortValue")]
        [InlineData("examinationT4", "T4Value")]
        [InlineData("examinationTTG", "TTGValue")]
        [InlineData("examinationEffusionFluid", "EFCreatinine EFProtein EFAlbumin EFGlucose EFBilirubin")]
        [InlineData("examinationBloodTypeCat", "BTCA BTCB BTCAB")]
        [InlineData("examinationBloodTypeDog", "BTDDEA11 BTDDEA12 BTDDEA1")]
        [InlineData("examinationFeLV", "Felv FIV")]
        [InlineData("examinationFPV", "FPVVal")]
        [InlineData("examinationGIARDIA", "GIARDIAVal")]
        [InlineData("examinationHW", "HWVal")]
        [InlineData("examinationGIA", "GIACPV GIACCV GIAGia")]
        [InlineData("examinationCCV", "CCVCPV CCVccv")]
        [InlineData("examinationCPV", "CPVVal")]
        [InlineData("examinationHematologicalAnalysis", "HA_WBC HA_Neu HA_Lym HA_Mon HA_Eos HA_Bas HA_Neu_proc HA_Lym_proc HA_Mon_proc HA_Eos_proc HA_Bas_proc HA_RBC HA_HGB HA_HCT HA_MCV HA_MCH HA_MCHC HA_RDW_CV HA_RDW_SD HA_PLT HA_MPV HA_PDW HA_PCT HA_P_LCC HA_P_LCR HA_IPF HA_RET HA_RET_proc HA_IRF HA_LFR HA_MFR HA_HFR HA_RHE")]
        public void EachAnalysisIsWrittenToContentAndReadBack(string titleKey, string fields)
        {
            // Each field gets its own value, "1.5", "2.5" and so on, so two fields that swap or
            // share storage fail. A misspelt name makes GetProperty return null and the test
            // throw.
            string[] names = fields.Split(' ');
            var model = NewExamination(Resource(titleKey));
            for (int i = 0; i < names.Length; i++)
                typeof(ExaminationViewModel).GetProperty(names[i]).SetValue(model, $"{i + 1}.5");

            var reopened = Reopened(model);
            Assert.Equal(Resource(titleKey), reopened.Title);
            // An analysis hides the common free-text block.
            Assert.Equal(Visibility.Collapsed, reopened.CommonExaminationVisibility);
            for (int i = 0; i < names.Length; i++)
                Assert.Equal($"{i + 1}.5", typeof(ExaminationViewModel).GetProperty(names[i]).GetValue(reopened));
        }

        [Fact]
        public void LabNumbersParseAndAClearedOneStaysCleared()
        {
            var model = NewExamination(Resource("examinationBloodChemistry"));
            // The test expects "abc" to leave the 1000 parsed from "1e3" in place, while an empty
            // string clears Urea.
            model.Creatinine = "1e3";
            model.Creatinine = "abc";
            model.Urea = "7";
            model.Urea = "";

            var reopened = Reopened(model);
            // Reading Title loads BloodChemistry from the content before it is inspected.
            _ = reopened.Title;
            Assert.Equal(1000f, reopened.BloodChemistry.Creatinine);
            // A cleared value is stored as null and shown as an empty string.
            Assert.Null(reopened.BloodChemistry.Urea);
            Assert.Equal("", reopened.Urea);
        }

        [Fact]
        public void ATitleChangedToAnotherAnalysisKeepsThatOneAlone()
        {
            var model = NewExamination(Resource("examinationBloodChemistry"));
            // The second title read switches the model to the clinical blood test. Only that panel
            // is then visible, and RВС lands in ClinicalBloodTest.
            model.Title = Resource("examinationClinicalBloodTest");
            _ = model.Title;
            model.RВС = "7";

            Assert.Equal((Visibility.Collapsed, Visibility.Visible), (model.BloodChemistryVisibility, model.ClinicalBloodTestVisibility));
            var reopened = Reopened(model);
            _ = reopened.Title;
            Assert.Equal(7f, reopened.ClinicalBloodTest.RВС);
        }

        [Fact]
        public void TextTypedBeforeAnAnalysisTitleGivesAnEmptyAnalysis()
        {
            var model = new ExaminationViewModel(Pet, Client, null);
            // Free text is set before any analysis title. Giving the title afterwards still shows
            // the analysis panel instead of the common text and yields an analysis that can be
            // filled in.
            model.Content = "Кровь взята утром";
            model.Title = Resource("examinationBloodChemistry");

            Assert.Equal(Resource("examinationBloodChemistry"), model.Title);
            Assert.Equal((Visibility.Visible, Visibility.Collapsed), (model.BloodChemistryVisibility, model.CommonExaminationVisibility));
            model.Creatinine = "5";
            var reopened = Reopened(model);
            _ = reopened.Title;
            Assert.Equal(5f, reopened.BloodChemistry.Creatinine);
        }

        [Fact]
        public void TextExaminationKeepsItsTemplateTextAndIgnoresAnalysisFields()
        {
            string title = Resource("examinationAbdomenUltrasound");
            var model = new ExaminationViewModel(Pet, Client, null);
            // Content comes from the template for this title. Analysis setters used afterwards
            // must leave it alone, and the common text stays visible.
            model.Content = ExaminationPatterns.GetContent(title);
            model.Title = title;
            _ = model.Title;
            model.Creatinine = "5";
            model.Color = "жёлтый";

            Assert.StartsWith("Наличие жидкости в брюшной полости", model.Content);
            Assert.Equal(Visibility.Visible, model.CommonExaminationVisibility);
            Assert.Equal(Visibility.Collapsed, model.BloodChemistryVisibility);
            // The same patterns supply the dentistry template used for visits.
            Assert.StartsWith("РЕЗЦЫ:", ExaminationPatterns.GetContent(Resource("visitDentistry")));
        }

        [Fact]
        public void EditingIsOfferedOnlyWithinTwoDaysAndFilesOnlyOnceSaved()
        {
            // A new model that is not being edited offers Edit and read mode. Setting IsEdit swaps
            // these for Save and write mode. Files stay hidden because the record has no id yet.
            var model = new ExaminationViewModel(Pet, Client, null);
            Assert.Equal((Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Visible),
                (model.EditVisibility, model.SaveVisibility, model.WriteVisibility, model.ReadVisibility));
            model.IsEdit = true;
            Assert.Equal((Visibility.Collapsed, Visibility.Visible, Visibility.Visible, Visibility.Collapsed),
                (model.EditVisibility, model.SaveVisibility, model.WriteVisibility, model.ReadVisibility));
            Assert.Equal(Visibility.Collapsed, model.FilesVisibility);

            // CreatedAt is three days ago in Unix milliseconds, past the two-day window. Even with
            // IsEdit set, every editing control is hidden and read mode shows. Id 5 marks the
            // record as saved, so files are visible.
            var old = new Examination(1, 2) { Id = 5, CreatedAt = DateTimeOffset.Now.AddDays(-3).ToUnixTimeMilliseconds() };
            var oldModel = new ExaminationViewModel(Pet, Client, old) { IsEdit = true };
            Assert.Equal((Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Visible),
                (oldModel.EditVisibility, oldModel.SaveVisibility, oldModel.WriteVisibility, oldModel.ReadVisibility));
            Assert.Equal(Visibility.Visible, oldModel.FilesVisibility);
        }
    }
}
