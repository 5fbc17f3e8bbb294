/*
 * Binds one pet examination to a WPF view. The examination can be free text or one of nineteen
 * lab-test forms. Reading Title compares the stored title with localized resource strings and
 * raises the matching Is* flag. That flag's setter reloads the test object from the JSON in
 * Content and refreshes every section visibility. Field properties such as Creatinine or Color
 * edit the test objects; while their test is the active one, they call the Content setter, which
 * rewrites the record's Content as JSON of that object. With no flag raised, Content is stored as
 * text. The Examination object is the shared state, and Title, Content and Doctor all write into
 * it.
 */
namespace VetDesktop.crm.models {
    using System.ComponentModel;
    using System.Windows;
    using VetDesktop.crm.data;
    using VetDesktop.data;
    using VetDesktop.utils;

    /// <summary>
    /// Tied for its whole lifetime to the pet and client given to the constructor, since neither
    /// field is assigned anywhere else. The examination record can still be swapped through
    /// Examination, and a doctor can be attached later through AddDoctor.
    /// </summary>
    class ExaminationViewModel : INotifyPropertyChanged {

        /// <summary>
        /// Read on every access of Nickname, Weight and Age, so it must be non-null by the time a
        /// binding reads any of them.
        /// </summary>
        private Pet pet;
        private Examination examination;
        /// <summary>
        /// May be null when an existing examination is passed to the constructor; the Client
        /// property then returns an empty string.
        /// </summary>
        private Client client;
        /// <summary>
        /// Assigned only by AddDoctor. Until then Doctor returns an empty string and GetDoctor
        /// returns null.
        /// </summary>
        private User doctor;

        /// <summary>
        /// Raised only through NotifyPropertyChanged; with no subscriber attached, the raise is
        /// skipped.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// pet and client are dereferenced here only when examination is null. A caller passing an
        /// existing examination may therefore pass a null client without failing at construction.
        /// </summary>
        public ExaminationViewModel(Pet pet, Client client, Examination examination) {
            this.pet = pet;
            this.client = client;

            // A null examination means a new record built from pet.Id and client.ClientId. On this
            // path both pet and client must be non-null, or a NullReferenceException is thrown.
            if (examination == null) {
                this.examination = new Examination(pet.Id, client.ClientId);
            } else {
                this.examination = examination;
            }

            // Every test object starts empty. One is replaced from Content only when its Is* flag
            // is raised, which the Title getter does. For a stored examination, the loaded values
            // therefore appear only after something has read Title.
            BloodChemistry = new BloodChemistry();
            ClinicalBloodTest = new ClinicalBloodTest();
            UrineTest = new UrineTest();
            ElectolyteBloodCompositionTest = new ElectolyteBloodComposition();
            Leucoformula = new Leucoformula();
            Cortisol = new Cortisol();
            T4 = new T4();
            TTG = new TTG();
            EffusionFluid = new EffusionFluid();
            BloodTypeCat = new BloodTypeCat();
            BloodTypeDog = new BloodTypeDog();
            FeLV = new FeLV();
            FPV = new FPV();
            GIARDIA = new GIARDIA();
            HW = new HW();
            GIA = new GIA();
            CCV = new CCV();
            CPV = new CPV();
            HematologicalAnalysis = new HematologicalAnalysis();
        }

        /// <summary>
        /// Swapping the record keeps the flags, test objects and cached field texts left from the
        /// previous one. Only FilesVisibility is raised; Title, Content and the sections show the
        /// new record only when a binding reads them again.
        /// </summary>
        public Examination Examination {
            get { return examination; }
            set {
                examination = value;
                NotifyPropertyChanged("FilesVisibility");
            }
        }

        /// <summary>
        /// Replacing a test object here raises nothing. The field properties read whichever
        /// instance is current on their next access, and the matching Is* setter may replace it
        /// again from Content.
        /// </summary>
        public BloodChemistry BloodChemistry { get; set; }
        public ClinicalBloodTest ClinicalBloodTest { get; set; }
        public UrineTest UrineTest { get; set; }
        public ElectolyteBloodComposition ElectolyteBloodCompositionTest { get; set; }
        public Leucoformula Leucoformula { get; set; }
        public Cortisol Cortisol { get; set; }
        public T4 T4 { get; set; }
        public TTG TTG { get; set; }
        public EffusionFluid EffusionFluid { get; set; }
        public BloodTypeCat BloodTypeCat { get; set; }
        public BloodTypeDog BloodTypeDog { get; set; }
        public FeLV FeLV { get; set; }
        public FPV FPV { get; set; }
        public GIARDIA GIARDIA { get; set; }
        public HW HW { get; set; }
        public GIA GIA { get; set; }
        public CCV CCV { get; set; }
        public CPV CPV { get; set; }
        public HematologicalAnalysis HematologicalAnalysis { get; set; }

        /// <summary>
        /// These flags are set through the Is* properties, which the Title getter drives. The Title
        /// getter only ever sets a flag to true; setting Title lowers them all.
        /// </summary>
        private bool isBloodChemistry;
        private bool isClinicalBloodTest;
        private bool isUrineTest;
        private bool isElectolyteBloodCompositionTest;
        private bool isLeucoformulaTest;
        private bool isCortisolTest;
        private bool isT4Test;
        private bool isTTGTest;
        private bool isEffusionFluidTest;
        private bool isBloodTypeCatTest;
        private bool isBloodTypeDogTest;
        private bool isFeLVTest;
        private bool isFPVTest;
        private bool isGIARDIATest;
        private bool isHWTest;
        private bool isGIATest;
        private bool isCCVTest;
        private bool isCPVTest;
        private bool isHematologicalAnalysisTest;

        /// <summary>
        /// Raising the flag reloads BloodChemistry from Content and replaces the in-memory object.
        /// Lowering it keeps both the object and Content. Every set, even to the same value, raises
        /// all section visibilities. Content that holds no test, such as free text typed before a
        /// test title was chosen, keeps the object as it is (see ContentAs).
        /// </summary>
        public bool IsBloodChemistry {
            get { return isBloodChemistry; }
            set {
                isBloodChemistry = value;
                // The && order keeps TextUtils.IsEmpty from ever being called with null. Edits
                // made while this flag was false never reached Content, so a later raise replaces
                // the object and drops them whenever Content holds JSON.
                if (Content != null && !TextUtils.IsEmpty(Content) && isBloodChemistry) {
                    // Raising the flag when it is already true reloads again. Every edit of the
                    // active test rewrites Content from the object first, so this repeated reload
                    // yields the same values rather than an older state.
                    BloodChemistry = ContentAs(BloodChemistry);
                }
                // Notified on every set, because a change in any flag also flips
                // CommonExaminationVisibility. The field properties of a reloaded object, such as
                // Creatinine, are not raised here.
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Content read as the test T, or current when Content holds no test, such as free text
        /// typed before a test title was chosen. The text then stays in Content until a field of
        /// the test is edited.
        /// </summary>
        private T ContentAs<T>(T current) where T : class {
            // T is inferred from the argument, so each Is* setter reads Content as the type of its
            // own test property without naming the type.
            try {
                // The JSON text null deserializes to null, and ?? then keeps current. Members the
                // JSON lacks stay at their defaults, and members T lacks are ignored under the
                // default settings. JSON written for another test therefore still yields a T with
                // default values rather than falling back to current.
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(Content) ?? current;
            } catch (Newtonsoft.Json.JsonException) {
                return current;
            }
        }

        /// <summary>
        /// Same rule as IsBloodChemistry, applied to ClinicalBloodTest. A raise with non-empty
        /// Content replaces the object with Content read as ClinicalBloodTest, a lower keeps it,
        /// and each set raises all twenty visibility names.
        /// </summary>
        public bool IsClinicalBloodTest {
            get { return isClinicalBloodTest; }
            set {
                isClinicalBloodTest = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isClinicalBloodTest) {
                    ClinicalBloodTest = ContentAs(ClinicalBloodTest);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Raised by the Title getter when the stored title equals the EUT resource. A raise
        /// replaces UrineTest, so text typed into urine fields while this flag was false is lost
        /// whenever Content holds JSON.
        /// </summary>
        public bool IsUrineTest {
            get { return isUrineTest; }
            set {
                isUrineTest = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isUrineTest) {
                    UrineTest = ContentAs(UrineTest);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Reloads the object behind Na, K, Cl and Ca. A raise while Content holds plain text makes
        /// ContentAs fail to parse, so those four values stay as they were.
        /// </summary>
        public bool IsElectolyteBloodCompositionTest {
            get { return isElectolyteBloodCompositionTest; }
            set {
                isElectolyteBloodCompositionTest = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isElectolyteBloodCompositionTest) {
                    ElectolyteBloodCompositionTest = ContentAs(ElectolyteBloodCompositionTest);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// The flag is named IsLeucoformulaTest while the object property is Leucoformula. The
        /// Leucoformula field properties test this flag before writing Content.
        /// </summary>
        public bool IsLeucoformulaTest {
            get { return isLeucoformulaTest; }
            set {
                isLeucoformulaTest = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isLeucoformulaTest) {
                    Leucoformula = ContentAs(Leucoformula);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Single-value test: after a raise, CortValue reads Cortisol.Value from the reloaded
        /// object on its next access.
        /// </summary>
        public bool IsCortisolTest {
            get { return isCortisolTest; }
            set {
                isCortisolTest = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isCortisolTest) {
                    Cortisol = ContentAs(Cortisol);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Same single-value pattern; after a raise, T4Value reads the Value of the reloaded T4
        /// object.
        /// </summary>
        public bool IsT4Test {
            get { return isT4Test; }
            set {
                isT4Test = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isT4Test) {
                    T4 = ContentAs(T4);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Like the other single-value tests, only TTGValue depends on this reload.
        /// </summary>
        public bool IsTTGTest {
            get { return isTTGTest; }
            set {
                isTTGTest = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isTTGTest) {
                    TTG = ContentAs(TTG);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// A raise replaces EffusionFluid, the object behind the five EF-prefixed field properties.
        /// </summary>
        public bool IsEffusionFluidTest {
            get { return isEffusionFluidTest; }
            set {
                isEffusionFluidTest = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isEffusionFluidTest) {
                    EffusionFluid = ContentAs(EffusionFluid);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Cat and dog blood typing use separate flags and objects, and the title alone decides
        /// which is raised. This one replaces BloodTypeCat, which BTCA, BTCB and BTCAB read.
        /// </summary>
        public bool IsBloodTypeCatTest {
            get { return isBloodTypeCatTest; }
            set {
                isBloodTypeCatTest = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isBloodTypeCatTest) {
                    BloodTypeCat = ContentAs(BloodTypeCat);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Replaces BloodTypeDog, which BTDDEA11, BTDDEA12 and BTDDEA1 read on their next access.
        /// </summary>
        public bool IsBloodTypeDogTest {
            get { return isBloodTypeDogTest; }
            set {
                isBloodTypeDogTest = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isBloodTypeDogTest) {
                    BloodTypeDog = ContentAs(BloodTypeDog);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Replaces FeLV, the single object behind both Felv and FIV.
        /// </summary>
        public bool IsFeLVTest {
            get { return isFeLVTest; }
            set {
                isFeLVTest = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isFeLVTest) {
                    FeLV = ContentAs(FeLV);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Replaces FPV, which FPVVal reads.
        /// </summary>
        public bool IsFPVTest {
            get { return isFPVTest; }
            set {
                isFPVTest = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isFPVTest) {
                    FPV = ContentAs(FPV);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Replaces GIARDIA, which GIARDIAVal reads.
        /// </summary>
        public bool IsGIARDIATest {
            get { return isGIARDIATest; }
            set {
                isGIARDIATest = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isGIARDIATest) {
                    GIARDIA = ContentAs(GIARDIA);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Replaces HW, which HWVal reads.
        /// </summary>
        public bool IsHWTest {
            get { return isHWTest; }
            set {
                isHWTest = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isHWTest) {
                    HW = ContentAs(HW);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Replaces GIA. Its GIACPV and GIACCV fields belong to this object, not to the separate
        /// CCV and CPV tests.
        /// </summary>
        public bool IsGIATest {
            get { return isGIATest; }
            set {
                isGIATest = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isGIATest) {
                    GIA = ContentAs(GIA);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Replaces CCV, the object behind CCVCPV and CCVccv.
        /// </summary>
        public bool IsCCVTest {
            get { return isCCVTest; }
            set {
                isCCVTest = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isCCVTest) {
                    CCV = ContentAs(CCV);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Replaces CPV, which CPVVal reads.
        /// </summary>
        public bool IsCPVTest {
            get { return isCPVTest; }
            set {
                isCPVTest = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isCPVTest) {
                    CPV = ContentAs(CPV);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Last in every check order: the Title getter, the Content setter and
        /// CommonExaminationVisibility all test this flag after the other eighteen.
        /// </summary>
        public bool IsHematologicalAnalysisTest {
            get { return isHematologicalAnalysisTest; }
            set {
                isHematologicalAnalysisTest = value;
                if (Content != null && !TextUtils.IsEmpty(Content) && isHematologicalAnalysisTest) {
                    HematologicalAnalysis = ContentAs(HematologicalAnalysis);
                }
                NotifyAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Raises twenty names: the common visibility plus one per test. Each string must match its
        /// Visibility property exactly, or that section does not refresh. The Is* flags themselves
        /// are not raised, so a binding to an Is* property sees a change only when it reads again.
        /// </summary>
        private void NotifyAllPropertiesChanged() {
            NotifyPropertyChanged("CommonExaminationVisibility");
            NotifyPropertyChanged("BloodChemistryVisibility");
            NotifyPropertyChanged("ClinicalBloodTestVisibility");
            NotifyPropertyChanged("UrineTestVisibility");
            NotifyPropertyChanged("ElectolyteBloodCompositionTestVisibility");
            NotifyPropertyChanged("LeucoformulaVisibility");
            NotifyPropertyChanged("CortisolVisibility");
            NotifyPropertyChanged("T4Visibility");
            NotifyPropertyChanged("TTGVisibility");
            NotifyPropertyChanged("EffusionFluidVisibility");
            NotifyPropertyChanged("BloodTypeCatVisibility");
            NotifyPropertyChanged("BloodTypeDogVisibility");
            NotifyPropertyChanged("FeLVVisibility");
            NotifyPropertyChanged("FPVVisibility");
            NotifyPropertyChanged("GIARDIAVisibility");
            NotifyPropertyChanged("HWVisibility");
            NotifyPropertyChanged("GIAVisibility");
            NotifyPropertyChanged("CCVVisibility");
            NotifyPropertyChanged("CPVVisibility");
            NotifyPropertyChanged("HematologicalAnalysisVisibility");
        }

        public bool EditingEnabled { get; set; } = true;

        /// <summary>
        /// These strings are read once, when the class is first used, from the running WPF
        /// application. A missing key makes FindResource throw, and any failure surfaces as a
        /// TypeInitializationException on that first use. A resource that is not a string becomes
        /// null through as, and Equals(null) is false, so that test could never be selected.
        /// </summary>
        private static readonly string EBC = Application.Current.FindResource("examinationBloodChemistry") as string;
        /// <summary>
        /// The Title getter compares the stored title with these values through string.Equals,
        /// which is ordinal and case-sensitive. A title that differs only in case or in surrounding
        /// spaces selects no test and leaves the record as free text.
        /// </summary>
        private static readonly string ECBT = Application.Current.FindResource("examinationClinicalBloodTest") as string;
        private static readonly string EEBC = Application.Current.FindResource("examinationElectolyteBloodComposition") as string;
        private static readonly string EUT = Application.Current.FindResource("examinationUrineTest") as string;
        private static readonly string ELF = Application.Current.FindResource("examinationLeucoformula") as string;
        private static readonly string DENTISTRY_VISIT = Application.Current.FindResource("visitDentistry") as string;
        private static readonly string EC = Application.Current.FindResource("examinationCortisol") as string;
        private static readonly string ET4 = Application.Current.FindResource("examinationT4") as string;
        private static readonly string ETTG = Application.Current.FindResource("examinationTTG") as string;
        private static readonly string EFF = Application.Current.FindResource("examinationEffusionFluid") as string;
        private static readonly string EBTC = Application.Current.FindResource("examinationBloodTypeCat") as string;
        private static readonly string EBTD = Application.Current.FindResource("examinationBloodTypeDog") as string;
        private static readonly string EFLV = Application.Current.FindResource("examinationFeLV") as string;
        private static readonly string EFPV = Application.Current.FindResource("examinationFPV") as string;
        private static readonly string EG = Application.Current.FindResource("examinationGIARDIA") as string;
        private static readonly string EHW = Application.Current.FindResource("examinationHW") as string;
        private static readonly string EGIA = Application.Current.FindResource("examinationGIA") as string;
        private static readonly string ECCV = Application.Current.FindResource("examinationCCV") as string;
        private static readonly string ECPV = Application.Current.FindResource("examinationCPV") as string;
        private static readonly string EHA = Application.Current.FindResource("examinationHematologicalAnalysis") as string;

        /// <summary>
        /// Copies doctor.Id into the record and keeps the user for display, so doctor must be
        /// non-null. Raising Doctor refreshes the name shown for this user.
        /// </summary>
        public void AddDoctor(User doctor) {
            this.doctor = doctor;
            examination.Doctor = doctor.Id;
            NotifyPropertyChanged("Doctor");
        }

        /// <summary>
        /// Returns null until AddDoctor has run.
        /// </summary>
        public User GetDoctor() {
            return doctor;
        }

        /// <summary>
        /// Returns the live record that this view model writes Title, Content and Doctor into. It
        /// is the same object the Examination property exposes.
        /// </summary>
        public Examination GetExamination() {
            return examination;
        }

        public Pet GetPet() {
            return pet;
        }

        public Client GetClient() {
            return client;
        }

        /// <summary>
        /// Nickname, Weight and Age read through pet on each access and are never raised. A later
        /// change to the pet shows only when a binding reads them again.
        /// </summary>
        public string Nickname {
            get { return pet.Nickname; }
        }

        public float Weight {
            get { return pet.Weight; }
        }

        public string Age {
            get { return pet.Age; }
        }

        /// <summary>
        /// An empty string until AddDoctor sets a user. AddDoctor is the only member that raises
        /// this name.
        /// </summary>
        public string Doctor {
            get {
                if (doctor != null) {
                    return doctor.FullFullname;
                } else return "";
            }
        }

        /// <summary>
        /// Never raised. It only guards against a null client, which the constructor allows when an
        /// existing examination is passed.
        /// </summary>
        public string Client {
            get {
                if (client != null) {
                    return client.Fullname;
                } else return "";
            }
        }

        /// <summary>
        /// Reading this property has side effects. A title equal to a test resource raises that
        /// test's flag, which reloads the test from Content and raises all visibilities. Bindings
        /// read Title when first attached and after each Title notification, so test detection runs
        /// at both points.
        /// </summary>
        public string Title {
            get {
                // No title means no test and no capitalization. The flags keep whatever values
                // they already had, and an empty string is shown.
                if (examination.Title == null) {
                    return "";
                }

                // Only the first matching branch runs, so at most one flag is raised per read.
                // Flags raised earlier are not lowered here; only the setter lowers them.
                if (examination.Title.Equals(EBC)) {
                    // Example: with a stored title equal to EBC, each read sets IsBloodChemistry
                    // to true. Each read therefore reads Content into a new BloodChemistry and
                    // raises the twenty visibility names again.
                    IsBloodChemistry = true;
                }

                else if (examination.Title.Equals(ECBT)) {
                    IsClinicalBloodTest = true;
                }

                else if (examination.Title.Equals(EUT)) {
                    IsUrineTest = true;
                }

                else if (examination.Title.Equals(EEBC)) {
                    IsElectolyteBloodCompositionTest = true;
                }

                else if (examination.Title.Equals(ELF)) {
                    IsLeucoformulaTest = true;
                }

                else if (examination.Title.Equals(EC)) {
                    IsCortisolTest = true;
                }

                else if (examination.Title.Equals(ET4)) {
                    IsT4Test = true;
                }

                else if (examination.Title.Equals(ETTG)) {
                    IsTTGTest = true;
                }

                else if (examination.Title.Equals(EFF)) {
                    IsEffusionFluidTest = true;
                }

                else if (examination.Title.Equals(EBTC)) {
                    // Cat and dog typing are told apart only by their distinct resource strings;
                    // nothing in this getter looks at the pet.
                    IsBloodTypeCatTest = true;
                }

                else if (examination.Title.Equals(EBTD)) {
                    IsBloodTypeDogTest = true;
                }

                else if (examination.Title.Equals(EFLV)) {
                    IsFeLVTest = true;
                }

                else if (examination.Title.Equals(EFPV)) {
                    IsFPVTest = true;
                }

                else if (examination.Title.Equals(EG)) {
                    IsGIARDIATest = true;
                }

                else if (examination.Title.Equals(EHW)) {
                    IsHWTest = true;
                }

                else if (examination.Title.Equals(EGIA)) {
                    IsGIATest = true;
                }

                else if (examination.Title.Equals(ECCV)) {
                    IsCCVTest = true;
                }

                else if (examination.Title.Equals(ECPV)) {
                    IsCPVTest = true;
                }

                else if (examination.Title.Equals(EHA)) {
                    // The branch order matches the Content setter and CommonExaminationVisibility,
                    // so the raised flag and the serialized object always refer to the same test.
                    IsHematologicalAnalysisTest = true;
                }

                // The returned text is capitalized, but the matching above uses the stored title
                // as is. A stored title starting in lowercase that equals a resource still
                // matches, and it is shown with an uppercase first letter.
                return TextUtils.FirstCharToUpper(examination.Title);
            }
            // The title is capitalized before it is stored. A resource title starting with a
            // lowercase letter can therefore never match a title entered here. The flags of the
            // previous title are lowered, so a title changed to another test shows and writes
            // that test alone. Raising "Title" makes the binding read the getter again, which
            // runs test detection right away.
            set {
                // The backing fields are cleared directly, not through the Is* setters. No reload
                // from Content runs and no per-flag notification is raised.
                isBloodChemistry = isClinicalBloodTest = isUrineTest = isElectolyteBloodCompositionTest =
                    isLeucoformulaTest = isCortisolTest = isT4Test = isTTGTest = isEffusionFluidTest =
                    isBloodTypeCatTest = isBloodTypeDogTest = isFeLVTest = isFPVTest = isGIARDIATest =
                    isHWTest = isGIATest = isCCVTest = isCPVTest = isHematologicalAnalysisTest = false;
                examination.Title = TextUtils.FirstCharToUpper(value);
                // Raised while every flag is false, so each section reports Collapsed and
                // CommonExaminationVisibility reports Visible. This holds until the following
                // Title notification makes the binding read the getter, which raises the new
                // test's flag.
                NotifyAllPropertiesChanged();
                NotifyPropertyChanged("Title");
            }
        }
        /// <summary>
        /// Returns the stored text as is: JSON of a test object, free text, or null for a record
        /// that has none.
        /// </summary>
        public string Content {
            get {
                return examination.Content;
            }
            // The value is used only when no flag is raised. With a test active the argument is
            // ignored and the active object is serialized instead, so field setters pass
            // string.Empty just to trigger a rewrite. Example: with IsCortisolTest true, setting
            // CortValue to "5" stores "5" in Cortisol.Value, then this setter stores the JSON of
            // Cortisol in the record.
            set {
                // Checks follow the same order as the Title getter. If several flags were raised
                // through the public Is* setters, the first in this order decides what is written.
                if (IsBloodChemistry) {
                    // The JSON branches raise no Content notification, so a view bound to Content
                    // shows the new JSON only on its next read.
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(BloodChemistry);
                }

                else if (IsClinicalBloodTest) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(ClinicalBloodTest);
                }

                else if (IsUrineTest) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(UrineTest);
                }

                else if (IsElectolyteBloodCompositionTest) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(ElectolyteBloodCompositionTest);
                }

                else if (IsLeucoformulaTest) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(Leucoformula);
                }

                else if (IsCortisolTest) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(Cortisol);
                }

                else if (IsT4Test) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(T4);
                }

                else if (IsTTGTest) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(TTG);
                }

                else if (IsEffusionFluidTest) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(EffusionFluid);
                }

                else if (IsBloodTypeCatTest) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(BloodTypeCat);
                }

                else if (IsBloodTypeDogTest) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(BloodTypeDog);
                }

                else if (IsFeLVTest) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(FeLV);
                }

                else if (IsFPVTest) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(FPV);
                }

                else if (IsGIARDIATest) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(GIARDIA);
                }

                else if (IsHWTest) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(HW);
                }

                else if (IsGIATest) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(GIA);
                }

                else if (IsCCVTest) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(CCV);
                }

                else if (IsCPVTest) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(CPV);
                }

                else if (IsHematologicalAnalysisTest) {
                    examination.Content = Newtonsoft.Json.JsonConvert.SerializeObject(HematologicalAnalysis);
                }
                
                else {
                    // Free-text path: any value, including null or an empty string, is stored
                    // unchanged. This is the only branch that raises Content.
                    examination.Content = value;
                    NotifyPropertyChanged("Content");
                }
            }
        }

        #region Blood Chemistry
        /// <summary>
        /// Text cache for Creatinine. Once a parsable value is typed, the getter returns that exact
        /// text, so "1.50" stays "1.50" rather than the float's own formatting. Only an empty or
        /// null entry clears it. Reloading BloodChemistry through IsBloodChemistry leaves the
        /// cache, so typed text takes precedence over reloaded values.
        /// </summary>
        private string creatinine = null;
        /// <summary>
        /// With no cache, the stored float? is formatted. A null value formats as an empty string,
        /// as Nullable&lt;T&gt;.ToString does, so a cleared field shows as empty.
        /// </summary>
        public string Creatinine {
            get {
                if (creatinine != null) {
                    return creatinine;
                }

                else return BloodChemistry.Creatinine.ToString();
            }
            set {
                // double.TryParse uses the current culture, so the accepted decimal separator
                // follows the user's settings. Text that neither parses nor is empty, such as
                // "abc", matches neither branch: the object, cache and Content stay and nothing is
                // raised.
                if (double.TryParse(value, out double TargetValue)) {
                    creatinine = value;
                    // The stored float is compared as a double. Typing "0.1" stores 0.1f, which
                    // widens to about 0.10000000149 and is not equal to 0.1, so retyping "0.1"
                    // rewrites the float and Content and raises again. "1.5" is exact in float, so
                    // retyping it only refreshes the cache.
                    if (BloodChemistry.Creatinine != TargetValue) {
                        BloodChemistry.Creatinine = (float)TargetValue;
                        // Only while Blood Chemistry is the active test does an edit reach the
                        // record. The guard also keeps the empty trigger from replacing free text
                        // in Content when no flag is raised.
                        if (IsBloodChemistry) Content = string.Empty;
                        NotifyPropertyChanged("Creatinine");
                    }
                }

                else if (value == null || value.Length == 0) {
                    // An empty or null entry clears both the value and the cache, rewrites Content
                    // when Blood Chemistry is active, and always raises, even when the value was
                    // already null.
                    BloodChemistry.Creatinine = null;
                    creatinine = null;
                    if (IsBloodChemistry) Content = string.Empty;
                    NotifyPropertyChanged("Creatinine");
                }
            }
        }

        private string urea = null;
        /// <summary>
        /// Same cache, parse and compare steps as Creatinine, applied to BloodChemistry.Urea, with
        /// "Urea" as the raised name.
        /// </summary>
        public string Urea {
            get {
                if (urea != null) {
                    return urea;
                }

                else return BloodChemistry.Urea.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    urea = value;
                    if (BloodChemistry.Urea != TargetValue) {
                        BloodChemistry.Urea = (float)TargetValue;
                        if (IsBloodChemistry) Content = string.Empty;
                        NotifyPropertyChanged("Urea");
                    }
                }

                else if (value == null || value.Length == 0) {
                    BloodChemistry.Urea = null;
                    urea = null;
                    if (IsBloodChemistry) Content = string.Empty;
                    NotifyPropertyChanged("Urea");
                }
            }
        }

        private string bilirubin = null;
        /// <summary>
        /// Applies to BloodChemistry.Bilirubin. It is distinct from BilirubinUrine, which writes
        /// the urine test's Bilirubin as unparsed text.
        /// </summary>
        public string Bilirubin {
            get {
                if (bilirubin != null) {
                    return bilirubin;
                }

                else return BloodChemistry.Bilirubin.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    bilirubin = value;
                    if (BloodChemistry.Bilirubin != TargetValue) {
                        BloodChemistry.Bilirubin = (float)TargetValue;
                        if (IsBloodChemistry) Content = string.Empty;
                        NotifyPropertyChanged("Bilirubin");
                    }
                }

                else if (value == null || value.Length == 0) {
                    BloodChemistry.Bilirubin = null;
                    bilirubin = null;
                    if (IsBloodChemistry) Content = string.Empty;
                    NotifyPropertyChanged("Bilirubin");
                }
            }
        }

        private string acat = null;
        /// <summary>
        /// Applies to BloodChemistry.AcAT with the acat cache. The raised string must equal the
        /// property name exactly, including its mixed case.
        /// </summary>
        public string AcAT {
            get {
                if (acat != null) {
                    return acat;
                }

                else return BloodChemistry.AcAT.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    acat = value;
                    if (BloodChemistry.AcAT != TargetValue) {
                        BloodChemistry.AcAT = (float)TargetValue;
                        if (IsBloodChemistry) Content = string.Empty;
                        NotifyPropertyChanged("AcAT");
                    }
                }

                else if (value == null || value.Length == 0) {
                    BloodChemistry.AcAT = null;
                    acat = null;
                    if (IsBloodChemistry) Content = string.Empty;
                    NotifyPropertyChanged("AcAT");
                }
            }
        }

        private string alat = null;
        /// <summary>
        /// Applies to BloodChemistry.AlAT. Example: entering an empty string after "40" sets the
        /// value to null and clears alat, so the getter falls through to the null float? and shows
        /// an empty string.
        /// </summary>
        public string AlAT {
            get {
                if (alat != null) {
                    return alat;
                }

                else return BloodChemistry.AlAT.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    alat = value;
                    if (BloodChemistry.AlAT != TargetValue) {
                        BloodChemistry.AlAT = (float)TargetValue;
                        if (IsBloodChemistry) Content = string.Empty;
                        NotifyPropertyChanged("AlAT");
                    }
                }

                else if (value == null || value.Length == 0) {
                    BloodChemistry.AlAT = null;
                    alat = null;
                    if (IsBloodChemistry) Content = string.Empty;
                    NotifyPropertyChanged("AlAT");
                }
            }
        }

        private string ggt = null;
        /// <summary>
        /// Applies to BloodChemistry.GGT. The parsed double is narrowed to float, so a number
        /// beyond float range such as "1e39" is stored as positive infinity, while the cache keeps
        /// the typed text.
        /// </summary>
        public string GGT {
            get {
                if (ggt != null) {
                    return ggt;
                }

                else return BloodChemistry.GGT.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    ggt = value;
                    if (BloodChemistry.GGT != TargetValue) {
                        BloodChemistry.GGT = (float)TargetValue;
                        if (IsBloodChemistry) Content = string.Empty;
                        NotifyPropertyChanged("GGT");
                    }
                }

                else if (value == null || value.Length == 0) {
                    BloodChemistry.GGT = null;
                    ggt = null;
                    if (IsBloodChemistry) Content = string.Empty;
                    NotifyPropertyChanged("GGT");
                }
            }
        }

        private string protein = null;
        /// <summary>
        /// Applies to BloodChemistry.Protein. Its urine counterpart is ProteinUrine, which stores
        /// plain text on another object.
        /// </summary>
        public string Protein {
            get {
                if (protein != null) {
                    return protein;
                }

                else return BloodChemistry.Protein.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    protein = value;
                    if (BloodChemistry.Protein != TargetValue) {
                        BloodChemistry.Protein = (float)TargetValue;
                        if (IsBloodChemistry) Content = string.Empty;
                        NotifyPropertyChanged("Protein");
                    }
                }

                else if (value == null || value.Length == 0) {
                    BloodChemistry.Protein = null;
                    protein = null;
                    if (IsBloodChemistry) Content = string.Empty;
                    NotifyPropertyChanged("Protein");
                }
            }
        }

        private string albumen = null;
        /// <summary>
        /// Applies to BloodChemistry.Albumen. The effusion-fluid value with a similar name is
        /// EFAlbumin, on EffusionFluid.
        /// </summary>
        public string Albumen {
            get {
                if (albumen != null) {
                    return albumen;
                }

                else return BloodChemistry.Albumen.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    albumen = value;
                    if (BloodChemistry.Albumen != TargetValue) {
                        BloodChemistry.Albumen = (float)TargetValue;
                        if (IsBloodChemistry) Content = string.Empty;
                        NotifyPropertyChanged("Albumen");
                    }
                }

                else if (value == null || value.Length == 0) {
                    BloodChemistry.Albumen = null;
                    albumen = null;
                    if (IsBloodChemistry) Content = string.Empty;
                    NotifyPropertyChanged("Albumen");
                }
            }
        }

        private string glucose = null;
        /// <summary>
        /// Applies to BloodChemistry.Glucose. GlucoseUrine and EFGlucose are separate properties
        /// that write other test objects.
        /// </summary>
        public string Glucose {
            get {
                if (glucose != null) {
                    return glucose;
                }

                else return BloodChemistry.Glucose.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    glucose = value;
                    if (BloodChemistry.Glucose != TargetValue) {
                        BloodChemistry.Glucose = (float)TargetValue;
                        if (IsBloodChemistry) Content = string.Empty;
                        NotifyPropertyChanged("Glucose");
                    }
                }

                else if (value == null || value.Length == 0) {
                    BloodChemistry.Glucose = null;
                    glucose = null;
                    if (IsBloodChemistry) Content = string.Empty;
                    NotifyPropertyChanged("Glucose");
                }
            }
        }

        private string alkalinePhoshatase = null;
        /// <summary>
        /// The backing field is spelled alkalinePhoshatase, while the property and the object
        /// member are AlkalinePhosphatase. Only the property name is raised, so the field's
        /// spelling has no effect on bindings.
        /// </summary>
        public string AlkalinePhosphatase {
            get {
                if (alkalinePhoshatase != null) {
                    return alkalinePhoshatase;
                }

                else return BloodChemistry.AlkalinePhosphatase.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    alkalinePhoshatase = value;
                    if (BloodChemistry.AlkalinePhosphatase != TargetValue) {
                        BloodChemistry.AlkalinePhosphatase = (float)TargetValue;
                        if (IsBloodChemistry) Content = string.Empty;
                        NotifyPropertyChanged("AlkalinePhosphatase");
                    }
                }

                else if (value == null || value.Length == 0) {
                    BloodChemistry.AlkalinePhosphatase = null;
                    alkalinePhoshatase = null;
                    if (IsBloodChemistry) Content = string.Empty;
                    NotifyPropertyChanged("AlkalinePhosphatase");
                }
            }
        }

        private string phosphorus = null;
        /// <summary>
        /// Last Blood Chemistry field, with the same pattern applied to BloodChemistry.Phosphorus.
        /// </summary>
        public string Phosphorus {
            get {
                if (phosphorus != null) {
                    return phosphorus;
                }

                else return BloodChemistry.Phosphorus.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    phosphorus = value;
                    if (BloodChemistry.Phosphorus != TargetValue) {
                        BloodChemistry.Phosphorus = (float)TargetValue;
                        if (IsBloodChemistry) Content = string.Empty;
                        NotifyPropertyChanged("Phosphorus");
                    }
                }

                else if (value == null || value.Length == 0) {
                    BloodChemistry.Phosphorus = null;
                    phosphorus = null;
                    if (IsBloodChemistry) Content = string.Empty;
                    NotifyPropertyChanged("Phosphorus");
                }
            }
        }
        #endregion

        #region Clinical Blood Test
        private string rbc = null;
        /// <summary>
        /// Clinical-blood fields follow the Creatinine pattern on ClinicalBloodTest and write
        /// Content only while IsClinicalBloodTest is raised. This name looks like the urine test's
        /// RBC but is a distinct identifier, so the string passed to NotifyPropertyChanged must be
        /// copied character for character from this declaration.
        /// </summary>
        public string RВС {
            get {
                if (rbc != null) {
                    return rbc;
                }

                else return ClinicalBloodTest.RВС.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    rbc = value;
                    if (ClinicalBloodTest.RВС != TargetValue) {
                        ClinicalBloodTest.RВС = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("RВС");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.RВС = null;
                    rbc = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("RВС");
                }
            }
        }

        private string hgb = null;
        /// <summary>
        /// Applies to the ClinicalBloodTest member of the same name. As with the other look-alike
        /// names here, the raised string must match the declared name exactly, or the bound field
        /// is not refreshed.
        /// </summary>
        public string НGВ {
            get {
                if (hgb != null) {
                    return hgb;
                }

                else return ClinicalBloodTest.НGВ.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    hgb = value;
                    if (ClinicalBloodTest.НGВ != TargetValue) {
                        ClinicalBloodTest.НGВ = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("НGВ");
                    }
                }
                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.НGВ = null;
                    hgb = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("НGВ");
                }
            }
        }

        private string hct = null;
        /// <summary>
        /// Same pattern for the clinical-blood member of this name, cached in hct.
        /// </summary>
        public string НСТ {
            get {
                if (hct != null) {
                    return hct;
                }

                else return ClinicalBloodTest.НСТ.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    hct = value;
                    if (ClinicalBloodTest.НСТ != TargetValue) {
                        ClinicalBloodTest.НСТ = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("НСТ");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.НСТ = null;
                    hct = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("НСТ");
                }
            }
        }

        private string mcv = null;
        /// <summary>
        /// Cached in mcv. An empty entry clears both the cache and the stored value, and it
        /// rewrites Content only while the clinical blood test is active.
        /// </summary>
        public string МСV {
            get {
                if (mcv != null) {
                    return mcv;
                }

                else return ClinicalBloodTest.МСV.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    mcv = value;
                    if (ClinicalBloodTest.МСV != TargetValue) {
                        ClinicalBloodTest.МСV = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("МСV");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.МСV = null;
                    mcv = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("МСV");
                }
            }
        }

        private string mch = null;
        /// <summary>
        /// Cached in mch. A parsed value equal to the stored one, compared as double, only
        /// refreshes the cache: there is no write and no notification.
        /// </summary>
        public string МСН {
            get {
                if (mch != null) {
                    return mch;
                }

                else return ClinicalBloodTest.МСН.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    mch = value;
                    if (ClinicalBloodTest.МСН != TargetValue) {
                        ClinicalBloodTest.МСН = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("МСН");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.МСН = null;
                    mch = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("МСН");
                }
            }
        }

        private string mchc = null;
        /// <summary>
        /// Cached in mchc. Example: with 32 stored, typing "32.0" parses to 32, which equals the
        /// stored float. The cache becomes "32.0" and the getter returns it, but nothing is written
        /// or raised.
        /// </summary>
        public string МСНС {
            get {
                if (mchc != null) {
                    return mchc;
                }

                else return ClinicalBloodTest.МСНС.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    mchc = value;
                    if (ClinicalBloodTest.МСНС != TargetValue) {
                        ClinicalBloodTest.МСНС = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("МСНС");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.МСНС = null;
                    mchc = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("МСНС");
                }
            }
        }

        private string rdw = null;
        /// <summary>
        /// Cached in rdw, with the same parse, compare and write steps as the other clinical-blood
        /// numbers.
        /// </summary>
        public string RDW {
            get {
                if (rdw != null) {
                    return rdw;
                }

                else return ClinicalBloodTest.RDW.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    rdw = value;
                    if (ClinicalBloodTest.RDW != TargetValue) {
                        ClinicalBloodTest.RDW = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("RDW");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.RDW = null;
                    rdw = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("RDW");
                }
            }
        }

        private string wbc = null;
        /// <summary>
        /// Looks like the urine test's WBC but is a distinct name bound to ClinicalBloodTest. The
        /// raised string is taken from this declaration.
        /// </summary>
        public string WВС {
            get {
                if (wbc != null) {
                    return wbc;
                }

                else return ClinicalBloodTest.WВС.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    wbc = value;
                    if (ClinicalBloodTest.WВС != TargetValue) {
                        ClinicalBloodTest.WВС = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("WВС");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.WВС = null;
                    wbc = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("WВС");
                }
            }
        }

        private string lymph = null;
        /// <summary>
        /// Lymph and Lymphocyte are separate ClinicalBloodTest members with separate caches;
        /// setting one leaves the other as it was.
        /// </summary>
        public string Lymph {
            get {
                if (lymph != null) {
                    return lymph;
                }

                else return ClinicalBloodTest.Lymph.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    lymph = value;
                    if (ClinicalBloodTest.Lymph != TargetValue) {
                        ClinicalBloodTest.Lymph = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("Lymph");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.Lymph = null;
                    lymph = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("Lymph");
                }
            }
        }

        private string mon = null;
        /// <summary>
        /// Mon here writes ClinicalBloodTest.Mon. HA_Mon writes a member of HematologicalAnalysis
        /// instead.
        /// </summary>
        public string Mon {
            get {
                if (mon != null) {
                    return mon;
                }

                else return ClinicalBloodTest.Mon.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    mon = value;
                    if (ClinicalBloodTest.Mon != TargetValue) {
                        ClinicalBloodTest.Mon = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("Mon");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.Mon = null;
                    mon = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("Mon");
                }
            }
        }

        private string gran = null;
        /// <summary>
        /// Gran and Granulocytes are separate members, each with its own cache and its own
        /// notification.
        /// </summary>
        public string Gran {
            get {
                if (gran != null) {
                    return gran;
                }

                else return ClinicalBloodTest.Gran.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    gran = value;
                    if (ClinicalBloodTest.Gran != TargetValue) {
                        ClinicalBloodTest.Gran = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("Gran");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.Gran = null;
                    gran = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("Gran");
                }
            }
        }

        private string lymphocyte = null;
        /// <summary>
        /// Lymphocyte, singular, is the clinical-blood member. Lymphocytes, plural, belongs to
        /// Leucoformula and stores text without parsing.
        /// </summary>
        public string Lymphocyte {
            get {
                if (lymphocyte != null) {
                    return lymphocyte;
                }

                else return ClinicalBloodTest.Lymphocyte.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    lymphocyte = value;
                    if (ClinicalBloodTest.Lymphocyte != TargetValue) {
                        ClinicalBloodTest.Lymphocyte = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("Lymphocyte");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.Lymphocyte = null;
                    lymphocyte = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("Lymphocyte");
                }
            }
        }

        private string monocyte = null;
        /// <summary>
        /// Monocyte is the clinical-blood member. Monocytes and MonocytesPercent belong to
        /// Leucoformula.
        /// </summary>
        public string Monocyte {
            get {
                if (monocyte != null) {
                    return monocyte;
                }

                else return ClinicalBloodTest.Monocyte.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    monocyte = value;
                    if (ClinicalBloodTest.Monocyte != TargetValue) {
                        ClinicalBloodTest.Monocyte = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("Monocyte");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.Monocyte = null;
                    monocyte = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("Monocyte");
                }
            }
        }

        private string granulocytes = null;
        /// <summary>
        /// Same pattern. An entry that does not parse and is not empty leaves the last valid value
        /// and its cached text in place.
        /// </summary>
        public string Granulocytes {
            get {
                if (granulocytes != null) {
                    return granulocytes;
                }

                else return ClinicalBloodTest.Granulocytes.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    granulocytes = value;
                    if (ClinicalBloodTest.Granulocytes != TargetValue) {
                        ClinicalBloodTest.Granulocytes = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("Granulocytes");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.Granulocytes = null;
                    granulocytes = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("Granulocytes");
                }
            }
        }

        private string plt = null;
        /// <summary>
        /// PLT here parses to a float on ClinicalBloodTest. HA_PLT stores the hematological
        /// analysis value as unparsed text.
        /// </summary>
        public string PLT {
            get {
                if (plt != null) {
                    return plt;
                }

                else return ClinicalBloodTest.PLT.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    plt = value;
                    if (ClinicalBloodTest.PLT != TargetValue) {
                        ClinicalBloodTest.PLT = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("PLT");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.PLT = null;
                    plt = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("PLT");
                }
            }
        }

        private string mpv = null;
        /// <summary>
        /// Cached in mpv. Its counterpart HA_MPV belongs to HematologicalAnalysis and takes any
        /// text.
        /// </summary>
        public string MPV {
            get {
                if (mpv != null) {
                    return mpv;
                }

                else return ClinicalBloodTest.MPV.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    mpv = value;
                    if (ClinicalBloodTest.MPV != TargetValue) {
                        ClinicalBloodTest.MPV = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("MPV");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.MPV = null;
                    mpv = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("MPV");
                }
            }
        }

        private string pdv = null;
        /// <summary>
        /// Cached in pdv, with the same steps as the other clinical-blood numbers.
        /// </summary>
        public string PDV {
            get {
                if (pdv != null) {
                    return pdv;
                }

                else return ClinicalBloodTest.PDV.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    pdv = value;
                    if (ClinicalBloodTest.PDV != TargetValue) {
                        ClinicalBloodTest.PDV = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("PDV");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.PDV = null;
                    pdv = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("PDV");
                }
            }
        }

        private string pct = null;
        /// <summary>
        /// PCT here is a float on ClinicalBloodTest, separate from HA_PCT.
        /// </summary>
        public string PCT {
            get {
                if (pct != null) {
                    return pct;
                }

                else return ClinicalBloodTest.PCT.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    pct = value;
                    if (ClinicalBloodTest.PCT != TargetValue) {
                        ClinicalBloodTest.PCT = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("PCT");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.PCT = null;
                    pct = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("PCT");
                }
            }
        }

        private string eos = null;
        /// <summary>
        /// Last clinical-blood field. Eos here is separate from both HA_Eos and Leucoformula's
        /// Eosinophils.
        /// </summary>
        public string Eos {
            get {
                if (eos != null) {
                    return eos;
                }

                else return ClinicalBloodTest.Eos.ToString();
            }
            set {
                if (double.TryParse(value, out double TargetValue)) {
                    eos = value;
                    if (ClinicalBloodTest.Eos != TargetValue) {
                        ClinicalBloodTest.Eos = (float)TargetValue;
                        if (IsClinicalBloodTest) Content = string.Empty;
                        NotifyPropertyChanged("Eos");
                    }
                }

                else if (value == null || value.Length == 0) {
                    ClinicalBloodTest.Eos = null;
                    eos = null;
                    if (IsClinicalBloodTest) Content = string.Empty;
                    NotifyPropertyChanged("Eos");
                }
            }
        }
        #endregion

        #region Urine Test
        /// <summary>
        /// Urine fields store text with no parsing and no cache. Any value, null included, is
        /// written to UrineTest, and Content is rewritten while IsUrineTest is raised. The property
        /// is raised on every set, even when the value is unchanged.
        /// </summary>
        public string Color {
            get {
                return UrineTest.Color;
            }
            set {
                UrineTest.Color = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("Color");
            }
        }

        /// <summary>
        /// Passes text straight through to UrineTest.Transparency, with the same Content rule as
        /// Color.
        /// </summary>
        public string Transparency
        {
            get
            {
                return UrineTest.Transparency;
            }
            set
            {
                UrineTest.Transparency = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("Transparency");
            }
        }

        /// <summary>
        /// Stored as text, so a value such as "6.5" is neither checked nor normalized before it is
        /// serialized.
        /// </summary>
        public string pH
        {
            get
            {
                return UrineTest.pH;
            }
            set
            {
                UrineTest.pH = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("pH");
            }
        }

        /// <summary>
        /// Also plain text; no numeric rule applies before it reaches UrineTest.SpGravity.
        /// </summary>
        public string SpGravity
        {
            get
            {
                return UrineTest.SpGravity;
            }
            set
            {
                UrineTest.SpGravity = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("SpGravity");
            }
        }

        /// <summary>
        /// Named ProteinUrine to stay apart from Blood Chemistry's Protein, while it writes the
        /// urine object's Protein member. The raised string is the property name, not the member
        /// name.
        /// </summary>
        public string ProteinUrine
        {
            get
            {
                return UrineTest.Protein;
            }
            set
            {
                UrineTest.Protein = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("ProteinUrine");
            }
        }

        /// <summary>
        /// Same naming rule as ProteinUrine, writing UrineTest.Glucose.
        /// </summary>
        public string GlucoseUrine
        {
            get
            {
                return UrineTest.Glucose;
            }
            set
            {
                UrineTest.Glucose = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("GlucoseUrine");
            }
        }

        /// <summary>
        /// Passes text through to UrineTest.Ketones.
        /// </summary>
        public string Ketones
        {
            get
            {
                return UrineTest.Ketones;
            }
            set
            {
                UrineTest.Ketones = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("Ketones");
            }
        }

        /// <summary>
        /// Passes text through to UrineTest.Urobili, with the member name used as it stands.
        /// </summary>
        public string Urobili
        {
            get
            {
                return UrineTest.Urobili;
            }
            set
            {
                UrineTest.Urobili = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("Urobili");
            }
        }

        /// <summary>
        /// This Hgb is the urine test's text value. It is separate from the clinical-blood property
        /// with a look-alike name and from HA_HGB.
        /// </summary>
        public string Hgb
        {
            get
            {
                return UrineTest.Hgb;
            }
            set
            {
                UrineTest.Hgb = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("Hgb");
            }
        }

        /// <summary>
        /// Writes UrineTest.Bilirubin; the suffix keeps it apart from Blood Chemistry's numeric
        /// Bilirubin.
        /// </summary>
        public string BilirubinUrine
        {
            get
            {
                return UrineTest.Bilirubin;
            }
            set
            {
                UrineTest.Bilirubin = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("BilirubinUrine");
            }
        }

        /// <summary>
        /// Each of the four epithelium properties passes text to the UrineTest member of the same
        /// name.
        /// </summary>
        public string FlatEpithelium
        {
            get
            {
                return UrineTest.FlatEpithelium;
            }
            set
            {
                UrineTest.FlatEpithelium = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("FlatEpithelium");
            }
        }

        public string TransitionalEpithelium
        {
            get
            {
                return UrineTest.TransitionalEpithelium;
            }
            set
            {
                UrineTest.TransitionalEpithelium = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("TransitionalEpithelium");
            }
        }

        public string RenalEpithelium
        {
            get
            {
                return UrineTest.RenalEpithelium;
            }
            set
            {
                UrineTest.RenalEpithelium = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("RenalEpithelium");
            }
        }

        public string AtypicalEpithelium
        {
            get
            {
                return UrineTest.AtypicalEpithelium;
            }
            set
            {
                UrineTest.AtypicalEpithelium = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("AtypicalEpithelium");
            }
        }

        /// <summary>
        /// The urine RBC takes text and is not parsed. It is a distinct name from the
        /// clinical-blood property that looks the same.
        /// </summary>
        public string RBC
        {
            get
            {
                return UrineTest.RBC;
            }
            set
            {
                UrineTest.RBC = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("RBC");
            }
        }

        /// <summary>
        /// The urine WBC takes text. It is separate from the clinical-blood property with a
        /// look-alike name and from HA_WBC.
        /// </summary>
        public string WBC
        {
            get
            {
                return UrineTest.WBC;
            }
            set
            {
                UrineTest.WBC = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("WBC");
            }
        }

        /// <summary>
        /// Passes text through to UrineTest.Casts.
        /// </summary>
        public string Casts
        {
            get
            {
                return UrineTest.Casts;
            }
            set
            {
                UrineTest.Casts = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("Casts");
            }
        }

        public string Bacteria
        {
            get
            {
                return UrineTest.Bacteria;
            }
            set
            {
                UrineTest.Bacteria = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("Bacteria");
            }
        }

        public string Crystals
        {
            get
            {
                return UrineTest.Crystals;
            }
            set
            {
                UrineTest.Crystals = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("Crystals");
            }
        }

        public string Mucus
        {
            get
            {
                return UrineTest.Mucus;
            }
            set
            {
                UrineTest.Mucus = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("Mucus");
            }
        }

        /// <summary>
        /// Last urine field. Like the rest, a set while another test is active changes UrineTest
        /// only in memory, and a later raise of IsUrineTest may replace it from Content.
        /// </summary>
        public string Sperm
        {
            get
            {
                return UrineTest.Sperm;
            }
            set
            {
                UrineTest.Sperm = value;
                if (IsUrineTest) Content = string.Empty;
                NotifyPropertyChanged("Sperm");
            }
        }
        #endregion

        #region Electolyte Blood Composition
        /// <summary>
        /// Electrolyte values are text on ElectolyteBloodCompositionTest and are written to Content
        /// only while IsElectolyteBloodCompositionTest is raised. Each set raises its own name.
        /// </summary>
        public string Na
        {
            get
            {
                return ElectolyteBloodCompositionTest.Na;
            }
            set
            {
                ElectolyteBloodCompositionTest.Na = value;
                if (IsElectolyteBloodCompositionTest) Content = string.Empty;
                NotifyPropertyChanged("Na");
            }
        }

        /// <summary>
        /// Passes text through to the member of the same name, with the same Content rule as Na.
        /// </summary>
        public string K
        {
            get
            {
                return ElectolyteBloodCompositionTest.K;
            }
            set
            {
                ElectolyteBloodCompositionTest.K = value;
                if (IsElectolyteBloodCompositionTest) Content = string.Empty;
                NotifyPropertyChanged("K");
            }
        }

        public string Cl
        {
            get
            {
                return ElectolyteBloodCompositionTest.Cl;
            }
            set
            {
                ElectolyteBloodCompositionTest.Cl = value;
                if (IsElectolyteBloodCompositionTest) Content = string.Empty;
                NotifyPropertyChanged("Cl");
            }
        }

        public string Ca
        {
            get
            {
                return ElectolyteBloodCompositionTest.Ca;
            }
            set
            {
                ElectolyteBloodCompositionTest.Ca = value;
                if (IsElectolyteBloodCompositionTest) Content = string.Empty;
                NotifyPropertyChanged("Ca");
            }
        }
        #endregion

        #region Leucoformula
        /// <summary>
        /// Leucoformula values come in pairs, a ...Percent text and a count text, each stored
        /// separately. Setting one never recomputes the other.
        /// </summary>
        public string RodShapedNeutrophilsPercent
        {
            get
            {
                return Leucoformula.RodShapedNeutrophilsPercent;
            }
            set
            {
                Leucoformula.RodShapedNeutrophilsPercent = value;
                if (IsLeucoformulaTest) Content = string.Empty;
                NotifyPropertyChanged("RodShapedNeutrophilsPercent");
            }
        }

        public string RodShapedNeutrophils
        {
            get
            {
                return Leucoformula.RodShapedNeutrophils;
            }
            set
            {
                Leucoformula.RodShapedNeutrophils = value;
                if (IsLeucoformulaTest) Content = string.Empty;
                NotifyPropertyChanged("RodShapedNeutrophils");
            }
        }

        public string SegmentedNeutrophilsPercent
        {
            get
            {
                return Leucoformula.SegmentedNeutrophilsPercent;
            }
            set
            {
                Leucoformula.SegmentedNeutrophilsPercent = value;
                if (IsLeucoformulaTest) Content = string.Empty;
                NotifyPropertyChanged("SegmentedNeutrophilsPercent");
            }
        }

        public string SegmentedNeutrophils
        {
            get
            {
                return Leucoformula.SegmentedNeutrophils;
            }
            set
            {
                Leucoformula.SegmentedNeutrophils = value;
                if (IsLeucoformulaTest) Content = string.Empty;
                NotifyPropertyChanged("SegmentedNeutrophils");
            }
        }

        public string EosinophilsPercent
        {
            get
            {
                return Leucoformula.EosinophilsPercent;
            }
            set
            {
                Leucoformula.EosinophilsPercent = value;
                if (IsLeucoformulaTest) Content = string.Empty;
                NotifyPropertyChanged("EosinophilsPercent");
            }
        }

        public string Eosinophils
        {
            get
            {
                return Leucoformula.Eosinophils;
            }
            set
            {
                Leucoformula.Eosinophils = value;
                if (IsLeucoformulaTest) Content = string.Empty;
                NotifyPropertyChanged("Eosinophils");
            }
        }

        public string BasophilsPercent
        {
            get
            {
                return Leucoformula.BasophilsPercent;
            }
            set
            {
                Leucoformula.BasophilsPercent = value;
                if (IsLeucoformulaTest) Content = string.Empty;
                NotifyPropertyChanged("BasophilsPercent");
            }
        }

        public string Basophils
        {
            get
            {
                return Leucoformula.Basophils;
            }
            set
            {
                Leucoformula.Basophils = value;
                if (IsLeucoformulaTest) Content = string.Empty;
                NotifyPropertyChanged("Basophils");
            }
        }

        public string MonocytesPercent
        {
            get
            {
                return Leucoformula.MonocytesPercent;
            }
            set
            {
                Leucoformula.MonocytesPercent = value;
                if (IsLeucoformulaTest) Content = string.Empty;
                NotifyPropertyChanged("MonocytesPercent");
            }
        }

        public string Monocytes
        {
            get
            {
                return Leucoformula.Monocytes;
            }
            set
            {
                Leucoformula.Monocytes = value;
                if (IsLeucoformulaTest) Content = string.Empty;
                NotifyPropertyChanged("Monocytes");
            }
        }

        public string LymphocytesPercent
        {
            get
            {
                return Leucoformula.LymphocytesPercent;
            }
            set
            {
                Leucoformula.LymphocytesPercent = value;
                if (IsLeucoformulaTest) Content = string.Empty;
                NotifyPropertyChanged("LymphocytesPercent");
            }
        }

        public string Lymphocytes
        {
            get
            {
                return Leucoformula.Lymphocytes;
            }
            set
            {
                Leucoformula.Lymphocytes = value;
                if (IsLeucoformulaTest) Content = string.Empty;
                NotifyPropertyChanged("Lymphocytes");
            }
        }

        /// <summary>
        /// Comment text stored on the Leucoformula object and serialized into Content with the rest
        /// of that test.
        /// </summary>
        public string Comment
        {
            get
            {
                return Leucoformula.Comment;
            }
            set
            {
                Leucoformula.Comment = value;
                if (IsLeucoformulaTest) Content = string.Empty;
                NotifyPropertyChanged("Comment");
            }
        }
        #endregion

        #region Cortisol
        /// <summary>
        /// The single value of Cortisol, as text. It reaches Content only while IsCortisolTest is
        /// raised.
        /// </summary>
        public string CortValue
        {
            get
            {
                return Cortisol.Value;
            }
            set
            {
                Cortisol.Value = value;
                if (IsCortisolTest) Content = string.Empty;
                NotifyPropertyChanged("CortValue");
            }
        }
        #endregion

        #region T4
        /// <summary>
        /// The single Value of the T4 object, as text, written to Content only while IsT4Test is
        /// raised.
        /// </summary>
        public string T4Value
        {
            get
            {
                return T4.Value;
            }
            set
            {
                T4.Value = value;
                if (IsT4Test) Content = string.Empty;
                NotifyPropertyChanged("T4Value");
            }
        }
        #endregion

        #region TTG
        /// <summary>
        /// The single Value of the TTG object, with the same rule under IsTTGTest.
        /// </summary>
        public string TTGValue
        {
            get
            {
                return TTG.Value;
            }
            set
            {
                TTG.Value = value;
                if (IsTTGTest) Content = string.Empty;
                NotifyPropertyChanged("TTGValue");
            }
        }
        #endregion

        #region Effusion Fluid
        /// <summary>
        /// Effusion-fluid values are text on EffusionFluid. The EF prefix keeps them apart from
        /// Blood Chemistry's parsed fields with similar names.
        /// </summary>
        public string EFCreatinine
        {
            get
            {
                return EffusionFluid.Creatinine;
            }
            set
            {
                EffusionFluid.Creatinine = value;
                if (IsEffusionFluidTest) Content = string.Empty;
                NotifyPropertyChanged("EFCreatinine");
            }
        }

        public string EFProtein
        {
            get
            {
                return EffusionFluid.Protein;
            }
            set
            {
                EffusionFluid.Protein = value;
                if (IsEffusionFluidTest) Content = string.Empty;
                NotifyPropertyChanged("EFProtein");
            }
        }

        public string EFAlbumin
        {
            get
            {
                return EffusionFluid.Albumin;
            }
            set
            {
                EffusionFluid.Albumin = value;
                if (IsEffusionFluidTest) Content = string.Empty;
                NotifyPropertyChanged("EFAlbumin");
            }
        }

        public string EFGlucose
        {
            get
            {
                return EffusionFluid.Glucose;
            }
            set
            {
                EffusionFluid.Glucose = value;
                if (IsEffusionFluidTest) Content = string.Empty;
                NotifyPropertyChanged("EFGlucose");
            }
        }

        public string EFBilirubin
        {
            get
            {
                return EffusionFluid.Bilirubin;
            }
            set
            {
                EffusionFluid.Bilirubin = value;
                if (IsEffusionFluidTest) Content = string.Empty;
                NotifyPropertyChanged("EFBilirubin");
            }
        }
        #endregion

        #region Blood Type Cat
        /// <summary>
        /// Cat blood type values, prefixed BTC, stored as text on BloodTypeCat and serialized only
        /// while IsBloodTypeCatTest is raised.
        /// </summary>
        public string BTCA
        {
            get
            {
                return BloodTypeCat.A;
            }
            set
            {
                BloodTypeCat.A = value;
                if (IsBloodTypeCatTest) Content = string.Empty;
                NotifyPropertyChanged("BTCA");
            }
        }

        public string BTCB
        {
            get
            {
                return BloodTypeCat.B;
            }
            set
            {
                BloodTypeCat.B = value;
                if (IsBloodTypeCatTest) Content = string.Empty;
                NotifyPropertyChanged("BTCB");
            }
        }

        public string BTCAB
        {
            get
            {
                return BloodTypeCat.AB;
            }
            set
            {
                BloodTypeCat.AB = value;
                if (IsBloodTypeCatTest) Content = string.Empty;
                NotifyPropertyChanged("BTCAB");
            }
        }
        #endregion

        #region Blood Type Dog
        /// <summary>
        /// Dog blood type values, prefixed BTD, stored as text on BloodTypeDog and serialized only
        /// while IsBloodTypeDogTest is raised.
        /// </summary>
        public string BTDDEA11
        {
            get
            {
                return BloodTypeDog.DEA11;
            }
            set
            {
                BloodTypeDog.DEA11 = value;
                if (IsBloodTypeDogTest) Content = string.Empty;
                NotifyPropertyChanged("BTDDEA11");
            }
        }

        public string BTDDEA12
        {
            get
            {
                return BloodTypeDog.DEA12;
            }
            set
            {
                BloodTypeDog.DEA12 = value;
                if (IsBloodTypeDogTest) Content = string.Empty;
                NotifyPropertyChanged("BTDDEA12");
            }
        }

        public string BTDDEA1
        {
            get
            {
                return BloodTypeDog.DEA1;
            }
            set
            {
                BloodTypeDog.DEA1 = value;
                if (IsBloodTypeDogTest) Content = string.Empty;
                NotifyPropertyChanged("BTDDEA1");
            }
        }
        #endregion

        #region FeLV
        /// <summary>
        /// Felv and FIV both live on the FeLV object and reach Content only while IsFeLVTest is
        /// raised.
        /// </summary>
        public string Felv
        {
            get
            {
                return FeLV.Felv;
            }
            set
            {
                FeLV.Felv = value;
                if (IsFeLVTest) Content = string.Empty;
                NotifyPropertyChanged("Felv");
            }
        }

        public string FIV
        {
            get
            {
                return FeLV.FIV;
            }
            set
            {
                FeLV.FIV = value;
                if (IsFeLVTest) Content = string.Empty;
                NotifyPropertyChanged("FIV");
            }
        }
        #endregion

        #region FPV
        /// <summary>
        /// The single Value of FPV, as text.
        /// </summary>
        public string FPVVal
        {
            get
            {
                return FPV.Value;
            }
            set
            {
                FPV.Value = value;
                if (IsFPVTest) Content = string.Empty;
                NotifyPropertyChanged("FPVVal");
            }
        }
        #endregion

        #region GIARDIA
        /// <summary>
        /// The single Value of GIARDIA, as text.
        /// </summary>
        public string GIARDIAVal
        {
            get
            {
                return GIARDIA.Value;
            }
            set
            {
                GIARDIA.Value = value;
                if (IsGIARDIATest) Content = string.Empty;
                NotifyPropertyChanged("GIARDIAVal");
            }
        }
        #endregion

        #region HW
        /// <summary>
        /// The single Value of HW, as text.
        /// </summary>
        public string HWVal
        {
            get
            {
                return HW.Value;
            }
            set
            {
                HW.Value = value;
                if (IsHWTest) Content = string.Empty;
                NotifyPropertyChanged("HWVal");
            }
        }
        #endregion

        #region GIA
        /// <summary>
        /// GIA carries its own CPV and CCV members. These properties write GIA, not the separate
        /// CPV and CCV tests, and only IsGIATest lets them reach Content.
        /// </summary>
        public string GIACPV
        {
            get
            {
                return GIA.CPV;
            }
            set
            {
                GIA.CPV = value;
                if (IsGIATest) Content = string.Empty;
                NotifyPropertyChanged("GIACPV");
            }
        }

        public string GIACCV
        {
            get
            {
                return GIA.CCV;
            }
            set
            {
                GIA.CCV = value;
                if (IsGIATest) Content = string.Empty;
                NotifyPropertyChanged("GIACCV");
            }
        }

        public string GIAGia
        {
            get
            {
                return GIA.Gia;
            }
            set
            {
                GIA.Gia = value;
                if (IsGIATest) Content = string.Empty;
                NotifyPropertyChanged("GIAGia");
            }
        }
        #endregion

        #region CCV
        /// <summary>
        /// The CCV object also has a CPV member, which only this property writes. CPVVal writes the
        /// separate CPV test.
        /// </summary>
        public string CCVCPV
        {
            get
            {
                return CCV.CPV;
            }
            set
            {
                CCV.CPV = value;
                if (IsCCVTest) Content = string.Empty;
                NotifyPropertyChanged("CCVCPV");
            }
        }

        /// <summary>
        /// Writes the lowercase ccv member of CCV, with the name used as it stands.
        /// </summary>
        public string CCVccv
        {
            get
            {
                return CCV.ccv;
            }
            set
            {
                CCV.ccv = value;
                if (IsCCVTest) Content = string.Empty;
                NotifyPropertyChanged("CCVccv");
            }
        }
        #endregion

        #region CPV
        /// <summary>
        /// The single Value of the CPV test, as text.
        /// </summary>
        public string CPVVal
        {
            get
            {
                return CPV.Value;
            }
            set
            {
                CPV.Value = value;
                if (IsCPVTest) Content = string.Empty;
                NotifyPropertyChanged("CPVVal");
            }
        }
        #endregion

        #region Hematological Analysis
        /// <summary>
        /// Hematological-analysis values are text on HematologicalAnalysis. The HA_ prefix keeps
        /// them from clashing with the clinical-blood and urine names, and each writes Content only
        /// while IsHematologicalAnalysisTest is raised.
        /// </summary>
        public string HA_WBC
        {
            get
            {
                return HematologicalAnalysis.WBC;
            }
            set
            {
                HematologicalAnalysis.WBC = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_WBC");
            }
        }

        public string HA_Neu
        {
            get
            {
                return HematologicalAnalysis.Neu;
            }
            set
            {
                HematologicalAnalysis.Neu = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_Neu");
            }
        }

        public string HA_Lym
        {
            get
            {
                return HematologicalAnalysis.Lym;
            }
            set
            {
                HematologicalAnalysis.Lym = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_Lym");
            }
        }

        public string HA_Mon
        {
            get
            {
                return HematologicalAnalysis.Mon;
            }
            set
            {
                HematologicalAnalysis.Mon = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_Mon");
            }
        }

        public string HA_Eos
        {
            get
            {
                return HematologicalAnalysis.Eos;
            }
            set
            {
                HematologicalAnalysis.Eos = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_Eos");
            }
        }

        public string HA_Bas
        {
            get
            {
                return HematologicalAnalysis.Bas;
            }
            set
            {
                HematologicalAnalysis.Bas = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_Bas");
            }
        }

        /// <summary>
        /// The _proc properties are separate members beside the counts; nothing here derives one
        /// from the other.
        /// </summary>
        public string HA_Neu_proc
        {
            get
            {
                return HematologicalAnalysis.Neu_proc;
            }
            set
            {
                HematologicalAnalysis.Neu_proc = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_Neu_proc");
            }
        }

        public string HA_Lym_proc
        {
            get
            {
                return HematologicalAnalysis.Lym_proc;
            }
            set
            {
                HematologicalAnalysis.Lym_proc = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_Lym_proc");
            }
        }

        public string HA_Mon_proc
        {
            get
            {
                return HematologicalAnalysis.Mon_proc;
            }
            set
            {
                HematologicalAnalysis.Mon_proc = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_Mon_proc");
            }
        }

        public string HA_Eos_proc
        {
            get
            {
                return HematologicalAnalysis.Eos_proc;
            }
            set
            {
                HematologicalAnalysis.Eos_proc = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_Eos_proc");
            }
        }

        public string HA_Bas_proc
        {
            get
            {
                return HematologicalAnalysis.Bas_proc;
            }
            set
            {
                HematologicalAnalysis.Bas_proc = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_Bas_proc");
            }
        }

        public string HA_RBC
        {
            get
            {
                return HematologicalAnalysis.RBC;
            }
            set
            {
                HematologicalAnalysis.RBC = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_RBC");
            }
        }

        public string HA_HGB
        {
            get
            {
                return HematologicalAnalysis.HGB;
            }
            set
            {
                HematologicalAnalysis.HGB = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_HGB");
            }
        }

        public string HA_HCT
        {
            get
            {
                return HematologicalAnalysis.HCT;
            }
            set
            {
                HematologicalAnalysis.HCT = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_HCT");
            }
        }

        public string HA_MCV
        {
            get
            {
                return HematologicalAnalysis.MCV;
            }
            set
            {
                HematologicalAnalysis.MCV = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_MCV");
            }
        }

        public string HA_MCH
        {
            get
            {
                return HematologicalAnalysis.MCH;
            }
            set
            {
                HematologicalAnalysis.MCH = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_MCH");
            }
        }

        public string HA_MCHC
        {
            get
            {
                return HematologicalAnalysis.MCHC;
            }
            set
            {
                HematologicalAnalysis.MCHC = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_MCHC");
            }
        }

        /// <summary>
        /// RDW_CV and RDW_SD are two separate members, each set through its own property.
        /// </summary>
        public string HA_RDW_CV
        {
            get
            {
                return HematologicalAnalysis.RDW_CV;
            }
            set
            {
                HematologicalAnalysis.RDW_CV = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_RDW_CV");
            }
        }

        public string HA_RDW_SD
        {
            get
            {
                return HematologicalAnalysis.RDW_SD;
            }
            set
            {
                HematologicalAnalysis.RDW_SD = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_RDW_SD");
            }
        }

        public string HA_PLT
        {
            get
            {
                return HematologicalAnalysis.PLT;
            }
            set
            {
                HematologicalAnalysis.PLT = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_PLT");
            }
        }

        public string HA_MPV
        {
            get
            {
                return HematologicalAnalysis.MPV;
            }
            set
            {
                HematologicalAnalysis.MPV = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_MPV");
            }
        }

        public string HA_PDW
        {
            get
            {
                return HematologicalAnalysis.PDW;
            }
            set
            {
                HematologicalAnalysis.PDW = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_PDW");
            }
        }

        public string HA_PCT
        {
            get
            {
                return HematologicalAnalysis.PCT;
            }
            set
            {
                HematologicalAnalysis.PCT = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_PCT");
            }
        }

        /// <summary>
        /// Passes text through to HematologicalAnalysis.P_LCC; P_LCR follows with the same rule.
        /// </summary>
        public string HA_P_LCC
        {
            get
            {
                return HematologicalAnalysis.P_LCC;
            }
            set
            {
                HematologicalAnalysis.P_LCC = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_P_LCC");
            }
        }

        public string HA_P_LCR
        {
            get
            {
                return HematologicalAnalysis.P_LCR;
            }
            set
            {
                HematologicalAnalysis.P_LCR = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_P_LCR");
            }
        }

        public string HA_IPF
        {
            get
            {
                return HematologicalAnalysis.IPF;
            }
            set
            {
                HematologicalAnalysis.IPF = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_IPF");
            }
        }

        public string HA_RET
        {
            get
            {
                return HematologicalAnalysis.RET;
            }
            set
            {
                HematologicalAnalysis.RET = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_RET");
            }
        }

        /// <summary>
        /// RET and RET_proc are stored separately; neither is computed from the other.
        /// </summary>
        public string HA_RET_proc
        {
            get
            {
                return HematologicalAnalysis.RET_proc;
            }
            set
            {
                HematologicalAnalysis.RET_proc = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_RET_proc");
            }
        }

        public string HA_IRF
        {
            get
            {
                return HematologicalAnalysis.IRF;
            }
            set
            {
                HematologicalAnalysis.IRF = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_IRF");
            }
        }

        public string HA_LFR
        {
            get
            {
                return HematologicalAnalysis.LFR;
            }
            set
            {
                HematologicalAnalysis.LFR = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_LFR");
            }
        }

        public string HA_MFR
        {
            get
            {
                return HematologicalAnalysis.MFR;
            }
            set
            {
                HematologicalAnalysis.MFR = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_MFR");
            }
        }

        public string HA_HFR
        {
            get
            {
                return HematologicalAnalysis.HFR;
            }
            set
            {
                HematologicalAnalysis.HFR = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_HFR");
            }
        }

        /// <summary>
        /// Last hematological field, with the same pass-through and Content rule as the rest.
        /// </summary>
        public string HA_RHE
        {
            get
            {
                return HematologicalAnalysis.RHE;
            }
            set
            {
                HematologicalAnalysis.RHE = value;
                if (IsHematologicalAnalysisTest) Content = string.Empty;
                NotifyPropertyChanged("HA_RHE");
            }
        }
        #endregion

        #region Visibilities
        /// <summary>
        /// Visible only while no test flag is raised, which is also when the Content setter stores
        /// text as given. Any raised flag collapses it, so it is the complement of the nineteen
        /// section visibilities combined.
        /// </summary>
        public Visibility CommonExaminationVisibility {
            get {
                if (IsBloodChemistry || 
                    IsClinicalBloodTest ||
                    IsUrineTest || 
                    IsElectolyteBloodCompositionTest || 
                    IsLeucoformulaTest || 
                    IsCortisolTest || 
                    IsT4Test || 
                    IsTTGTest || 
                    IsEffusionFluidTest || 
                    IsBloodTypeCatTest ||
                    IsBloodTypeDogTest || 
                    IsFeLVTest || 
                    IsFPVTest || 
                    IsGIARDIATest || 
                    IsHWTest || 
                    IsGIATest || 
                    IsCCVTest || 
                    IsCPVTest ||
                    IsHematologicalAnalysisTest)
                {
                    return Visibility.Collapsed;
                } else {
                    return Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Each section visibility mirrors one flag: Visible when raised, otherwise Collapsed,
        /// never Hidden. A collapsed section takes no layout space.
        /// </summary>
        public Visibility BloodChemistryVisibility {
            get {
                if (IsBloodChemistry) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility ClinicalBloodTestVisibility {
            get {
                if (IsClinicalBloodTest) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility UrineTestVisibility {
            get {
                if (IsUrineTest) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility ElectolyteBloodCompositionTestVisibility {
            get {
                if (IsElectolyteBloodCompositionTest) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility LeucoformulaVisibility {
            get {
                if (IsLeucoformulaTest) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility CortisolVisibility {
            get {
                if (IsCortisolTest) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility T4Visibility {
            get {
                if (IsT4Test) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility TTGVisibility {
            get {
                if (IsTTGTest) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility EffusionFluidVisibility {
            get {
                if (IsEffusionFluidTest) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Cat and dog sections are driven by separate flags, so both would show if both flags were
        /// raised through their public setters.
        /// </summary>
        public Visibility BloodTypeCatVisibility {
            get {
                if (IsBloodTypeCatTest) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility BloodTypeDogVisibility {
            get {
                if (IsBloodTypeDogTest) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility FeLVVisibility {
            get {
                if (IsFeLVTest) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility FPVVisibility {
            get {
                if (IsFPVTest) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility GIARDIAVisibility {
            get {
                if (IsGIARDIATest) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility HWVisibility {
            get {
                if (IsHWTest) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility GIAVisibility {
            get {
                if (IsGIATest) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility CCVVisibility {
            get {
                if (IsCCVTest) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility CPVVisibility {
            get {
                if (IsCPVTest) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility HematologicalAnalysisVisibility {
            get {
                if (IsHematologicalAnalysisTest) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Starts false, so on construction EditVisibility or ReadVisibility decides what is shown.
        /// </summary>
        private bool isEdit = false;
        public bool IsEdit {
            get { return isEdit; }
            // Raises the four edit-related visibilities; the section visibilities are not
            // affected.
            set {
                isEdit = value;
                NotifyPropertyChanged("EditVisibility");
                NotifyPropertyChanged("SaveVisibility");
                NotifyPropertyChanged("WriteVisibility");
                NotifyPropertyChanged("ReadVisibility");
            }
        }

        /// <summary>
        /// Read from the record on each access and never raised here. A change in the record's
        /// value shows only after IsEdit is set again or the view reads it anew.
        /// </summary>
        public bool IsCanBeUpdated { get { return examination.IsCanBeUpdated; } }

        /// <summary>
        /// Truth table: an updatable record not in edit mode shows Edit; an updatable record in
        /// edit mode shows Save and Write and hides Read; a record that is not updatable shows only
        /// Read, whatever IsEdit is.
        /// </summary>
        public Visibility EditVisibility { 
            get {
                if (IsCanBeUpdated && !IsEdit) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Uses the same condition as WriteVisibility, so both show and hide together.
        /// </summary>
        public Visibility SaveVisibility {
            get {
                if (IsCanBeUpdated && IsEdit) {
                    return Visibility.Visible;
                } else {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility WriteVisibility
        {
            get
            {
                if (IsCanBeUpdated && IsEdit)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// The inverse of WriteVisibility: Read is Visible whenever Write is Collapsed. Example:
        /// with IsCanBeUpdated false and IsEdit true, Read is Visible and Save is Collapsed.
        /// </summary>
        public Visibility ReadVisibility
        {
            get
            {
                if (IsCanBeUpdated && IsEdit)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Collapsed for a null record or one whose Id is 0. It is raised only by the Examination
        /// setter, so assigning an Id to the same record object does not refresh it.
        /// </summary>
        public Visibility FilesVisibility {
            get {
                if (examination == null || examination.Id == 0) {
                    return Visibility.Collapsed;
                } else {
                    return Visibility.Visible;
                }
            }
        }
        #endregion

        /// <summary>
        /// Public, so code outside the class can refresh a property. With the default null name,
        /// PropertyChangedEventArgs tells WPF bindings that every property changed.
        /// </summary>
        public void NotifyPropertyChanged(string prop = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }
    }
}
