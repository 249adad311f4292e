/*
 * Shows a modeless window where the user picks one reduction factor (creep, installation damage,
 * deterioration or factor of safety) for a selected production. The constructor checks whether the
 * production is in the custom list for that factor type. If it is, the window loads a chart image
 * and citation keyed by the production name plus the factor type name, and registers clickable
 * regions through SetupHitboxes. Otherwise it shows a built-in grid, a fixed citation and the
 * regions from SetupDefaultHitboxes. Hovering over a region shows its value as a tooltip. Clicking
 * sets Factor, or for deterioration charts sets FactorCH and FactorFS from two images; their
 * product with FactorRFW becomes CalcFactor. DataContext is the window itself and every property
 * setter raises NotifyPropertyChanged, so the XAML can bind to all of these values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media.TextFormatting;
using LORRAVIA.UserInterface;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public partial class ReductionFactorsWindow : ModelessWindow
    {
        /// <summary>
        /// Backing field for Reference. It starts as null and stays null on the chart path when
        /// reference_dictionary has no entry for the key being looked up.
        /// </summary>
        private string _reference;
        /// <summary>
        /// Citation text for the values offered. The constructor assigns it once, from either the
        /// dictionary or a fixed fallback string, and the setter notifies so bound text picks up
        /// the change.
        /// </summary>
        public string Reference
        {
            get { return _reference; }
            set
            {
                _reference = value;
                this.NotifyPropertyChanged("Reference");
            }
        }

        private double _factor;
        /// <summary>
        /// The single chosen value for creep, installation, factor of safety and the default
        /// deterioration grid. Its setter only notifies. Unlike FactorCH, FactorRFW and FactorFS,
        /// it does not recompute CalcFactor, so clicks and handlers that set Factor leave
        /// CalcFactor unchanged.
        /// </summary>
        public double Factor
        {
            get { return _factor; }
            set
            {
                _factor = value;

                this.NotifyPropertyChanged("Factor");
            }
        }

        private double _factorCH;
        /// <summary>
        /// First of the three factors multiplied into CalcFactor. The constructor seeds it with the
        /// factor passed in. On the deterioration chart path, clicks on regions of the first image
        /// set it through FirstImage_MouseDown.
        /// </summary>
        public double FactorCH
        {
            get { return _factorCH; }
            set
            {
                _factorCH = value;

                this.NotifyPropertyChanged("FactorCH");

                // Recomputes the product of all three factors on every change. Example: FactorCH
                // 1.03, FactorFS 1.05 and FactorRFW 1.1 give 1.18965. While any one factor is
                // still 0, the product is 0; _factorRFW is 0 until FactorRFW is given a value.
                CalcFactor = this._factorCH * this.FactorFS * this._factorRFW;
                // Rounds to three decimals, so 1.18965 is stored as 1.19. Math.Round without a
                // MidpointRounding argument sends a value that lies exactly halfway to the even
                // last digit.
                CalcFactor = Math.Round(CalcFactor, 3);
                this.NotifyPropertyChanged("CalcFactor");
            }
        }

        private double _factorRFW;
        /// <summary>
        /// Third factor in the CalcFactor product. _factorRFW starts at 0, so CalcFactor remains 0
        /// until FactorRFW is assigned a nonzero value.
        /// </summary>
        public double FactorRFW
        {
            get { return _factorRFW; }
            set
            {
                _factorRFW = value;

                this.NotifyPropertyChanged("FactorRFW");

                // Uses the same product and rounding as the FactorCH setter, so CalcFactor always
                // reflects the three current factor values, whichever of them changed last.
                CalcFactor = this._factorCH * this.FactorFS * this._factorRFW;
                CalcFactor = Math.Round(CalcFactor, 3);
                this.NotifyPropertyChanged("CalcFactor");
            }
        }

        private double _factorFS;
        /// <summary>
        /// Second factor in the CalcFactor product. The constructor sets it to 1. On the
        /// deterioration chart path, clicks on regions of the second image set it through
        /// SecondImage_MouseDown.
        /// </summary>
        public double FactorFS
        {
            get { return _factorFS; }
            set
            {
                _factorFS = value;

                this.NotifyPropertyChanged("FactorFS");

                // Multiplies in a different order from the FactorCH setter. Multiplying two
                // doubles gives the same result in either order, so FS times CH equals CH times
                // FS, and both setters produce the same CalcFactor.
                CalcFactor = this._factorFS * this.FactorCH * this._factorRFW;
                CalcFactor = Math.Round(CalcFactor, 3);
                this.NotifyPropertyChanged("CalcFactor");
            }
        }

        private double _calcFactor;
        /// <summary>
        /// Rounded product shown to the user. The three factor setters write it. Assigning it
        /// directly replaces their result only until the next change to FactorCH, FactorRFW or
        /// FactorFS.
        /// </summary>
        public double CalcFactor
        {
            get { return _calcFactor; }
            set
            {
                _calcFactor = value;

                this.NotifyPropertyChanged("CalcFactor");
            }
        }

        /// <summary>
        /// Fixed factor values used both by the default regions in SetupDefaultHitboxes and by the
        /// MouseLeftButtonUp handlers at the end. A region's tooltip and the value its handler sets
        /// therefore come from the same field. The fields are static but not readonly, so a change
        /// made at run time would reach every window.
        /// </summary>
        private static double MINIMAL_VALUE = 1.3;
        private static double MEDIUM_VALUE = 1.5;
        private static double LARGE_VALUE = 2.0;
        private static double DETERIORATION_VALUE = 1.55;
        /// <summary>
        /// There are no installation fields numbered 2, 9 or 13. The regions and handlers for those
        /// positions reuse VALUE1, VALUE8 and VALUE12, which gives neighbouring positions the same
        /// value.
        /// </summary>
        private static double INSTALLATION_VALUE1 = 1.32;
        private static double INSTALLATION_VALUE3 = 1.57;
        private static double INSTALLATION_VALUE4 = 1.67;
        private static double INSTALLATION_VALUE5 = 1.80;
        private static double INSTALLATION_VALUE6 = 1.95;
        private static double INSTALLATION_VALUE7 = 2.30;
        private static double INSTALLATION_VALUE8 = 1.15;
        private static double INSTALLATION_VALUE10 = 1.20;
        private static double INSTALLATION_VALUE11 = 1.30;
        private static double INSTALLATION_VALUE12 = 1.25;
        private static double INSTALLATION_VALUE14 = 1.55;
        /// <summary>
        /// Used by the three default creep regions and by the three Creep handlers, in the order
        /// small, medium, large.
        /// </summary>
        private static double SMALL_CREEP_VALUE = 2.05;
        private static double MID_CREEP_VALUE = 4.50;
        private static double LARGE_CREEP_VALUE = 3.8;

        /// <summary>
        /// Production name passed to the constructor. It is compared against the
        /// CommonTypesDefinitions constants to choose hitbox branches, and it forms the prefix of
        /// every dictionary key built here.
        /// </summary>
        private string production_set;
        /// <summary>
        /// The factor type this window edits. DisplayImage reads it to decide whether to load a
        /// second image, and FirstImage_MouseDown reads it to choose between Factor and FactorCH.
        /// </summary>
        public CommonTypesDefinitions.ReductionFactor type;
        /// <summary>
        /// Maps a production name followed directly by a factor type name to an image file in the
        /// component's geotextiles icon folder. A key with a trailing b names the second image,
        /// which is used only for deterioration.
        /// </summary>
        private Dictionary<string, string> image_dictionary;
        // The following dictionary will hold reference text that doesn't look proper as a key
        private Dictionary<string, string> reference_dictionary;
        private bool single_image_deterioration;
        /// <summary>
        /// Holds the first image's regions on the chart path, or the default regions on the
        /// fallback path. The numbers given to AddHitbox are compared with positions from
        /// e.GetPosition(imageBox) in the image handlers and with positions from
        /// e.GetPosition(this) in Factor_MouseMove.
        /// </summary>
        private ImageHitboxes hitboxes;
        /// <summary>
        /// Regions for the second image. Only the deterioration branch of SetupHitboxes fills it,
        /// and only SecondImage_MouseMove and SecondImage_MouseDown query it.
        /// </summary>
        private ImageHitboxes hitboxes2;

        /// <summary>
        /// Productions that have their own chart for a factor type. Membership is tested with
        /// List.Contains using exact string comparison. A member takes the constructor down the
        /// chart path; any other production gets the built-in grid. Factor of safety has no list
        /// and always uses the grid.
        /// </summary>
        private List<string> custom_creep_reduction_factor_manufacturers;
        private List<string> custom_installation_reduction_factor_manufacturers;
        private List<string> custom_deterioration_reduction_factor_manufacturers;

        /// <summary>
        /// Builds the window for one factor type and one production. The factor argument seeds both
        /// Factor and FactorCH, so an existing value stays in place until the user clicks a region
        /// or a grid value.
        /// </summary>
        public ReductionFactorsWindow(CommonTypesDefinitions.ReductionFactor type, double factor, string selected_production)
        {
            // Must run first, because the lines below use imageBox, imageBox2, the grids,
            // FactorRow and factorSpin, and these named elements exist only after
            // InitializeComponent.
            InitializeComponent();
            // Makes the window its own binding source, so bindings in the XAML resolve against the
            // properties declared above.
            DataContext = this;
            this.type = type;
            Factor = factor;
            // FactorCH is assigned while _factorFS and _factorRFW are still 0, so CalcFactor is 0
            // for a moment. FactorFS = 1 then recomputes it as factor times 1 times FactorRFW.
            FactorCH = factor;
            FactorFS = 1;
            // Must be set before SetupHitboxes and the key concatenation in the switch, because
            // both read production_set.
            production_set = selected_production;
            // Both region sets have to exist before SetupHitboxes or SetupDefaultHitboxes adds
            // regions to them. Each is constructed with this window.
            hitboxes = new ImageHitboxes(this);
            hitboxes2 = new ImageHitboxes(this); // Add a second hitbox with the potential for dependent hitboxes
            // The image handlers are attached whatever the factor type. Each reads positions
            // relative to its own image, so the chart regions for an image are expressed in that
            // image's coordinates.
            imageBox.MouseMove += FirstImage_MouseMove;
            imageBox.MouseDown += FirstImage_MouseDown;
            imageBox2.MouseMove += SecondImage_MouseMove;
            imageBox2.MouseDown += SecondImage_MouseDown;
            single_image_deterioration = (production_set == CommonTypesDefinitions.HUESKER_FORTRAC_MDT);

            // The two dictionaries and the three custom lists must be built before the switch,
            // which reads all of them.
            image_dictionary = setupImageDictionary();
            reference_dictionary = setupReferenceDictionary();
            setupManufacturersForReductionFactors();
            // Each case chooses the chart path or the built-in grid, sets which rows are visible,
            // sets Reference and Title, and fills the regions. A type outside these four cases
            // gets no regions and no Title assignment.
            switch (type)
            {
                case CommonTypesDefinitions.ReductionFactor.CREEP:
                    FactorRow.Visibility = Visibility.Visible;
                    // Chart path. SetupHitboxes adds regions in image coordinates, and
                    // DisplayImage then loads the chart for the same key.
                    if (custom_creep_reduction_factor_manufacturers.Contains(selected_production))
                    {
                        SetupHitboxes(CommonTypesDefinitions.ReductionFactor.CREEP);
                        // Concatenating an enum value with a string uses the enum member's name. A
                        // production name P therefore gives P followed by CREEP, which matches the
                        // form of the dictionary keys.
                        string lookup_string = production_set + CommonTypesDefinitions.ReductionFactor.CREEP;
                        string reference;
                        // If the key is absent, Reference is not assigned and keeps its previous
                        // value, which is null on a newly built window.
                        if (reference_dictionary.TryGetValue(lookup_string, out reference))
                        {
                            Reference = reference;
                        }
                        // DisplayImage switches to the default image when the key has no image
                        // entry, so a listed production without a chart file still opens.
                        DisplayImage(lookup_string);
                    }
                    else
                    {
                        // Fallback citation. The same text is repeated verbatim in the
                        // deterioration and installation fallbacks, so a change to one copy has to
                        // be made in all three.
                        Reference = "Berg, R. R., Christopher, B. R., & Samtani, N. C. (2009). Design and construction of mechanically stabilized earth walls and reinforced soil slopes (Vol. 1). Washington, D.C.: U.S. Dept. of Transportation, Federal Highway Administration, National Highway Institute.";
                        CreepGrid.Visibility = Visibility.Visible;
                        // Default creep regions are expressed in window coordinates, because
                        // Factor_MouseMove, attached on the next line, tests positions relative to
                        // the whole window.
                        SetupDefaultHitboxes(CommonTypesDefinitions.ReductionFactor.CREEP);
                        // Window-wide hover handling is attached only on the fallback path. The
                        // chart path relies on the image handlers attached earlier in the
                        // constructor.
                        MouseMove += Factor_MouseMove;
                    }
                    // Set after both paths, so the caption does not depend on which path was
                    // taken.
                    Title = "Creep Factor";
                    break;
                case CommonTypesDefinitions.ReductionFactor.DETERIORATION:
                    // The deterioration chart path differs from the others: FactorRow is not made
                    // visible here, and DeteriorationFactor is shown instead, because clicks on
                    // the charts change FactorCH and FactorFS rather than Factor.
                    if (custom_deterioration_reduction_factor_manufacturers.Contains(selected_production))
                    {
                        SetupHitboxes(CommonTypesDefinitions.ReductionFactor.DETERIORATION);
                        DeteriorationFactor.Visibility = Visibility.Visible;
                        string lookup_string = production_set + CommonTypesDefinitions.ReductionFactor.DETERIORATION;
                        string reference;
                        if (reference_dictionary.TryGetValue(lookup_string, out reference))
                        {
                            Reference = reference;
                        }
                        DisplayImage(lookup_string);
                    }
                    else
                    {
                        // The default deterioration grid sets Factor, so FactorRow is shown, as it
                        // is for the other factor types.
                        FactorRow.Visibility = Visibility.Visible;
                        Reference = "Berg, R. R., Christopher, B. R., & Samtani, N. C. (2009). Design and construction of mechanically stabilized earth walls and reinforced soil slopes (Vol. 1). Washington, D.C.: U.S. Dept. of Transportation, Federal Highway Administration, National Highway Institute.";
                        DeteriorationGrid.Visibility = Visibility.Visible;
                        SetupDefaultHitboxes(CommonTypesDefinitions.ReductionFactor.DETERIORATION);
                        MouseMove += Factor_MouseMove;
                    }
                    Title = "Deterioration Factor";
                    break;
                case CommonTypesDefinitions.ReductionFactor.INSTALLATION:
                    // Installation shows FactorRow on both paths, because both the chart clicks
                    // and the grid handlers set Factor.
                    FactorRow.Visibility = Visibility.Visible;
                    if (custom_installation_reduction_factor_manufacturers.Contains(selected_production))
                    {
                        SetupHitboxes(CommonTypesDefinitions.ReductionFactor.INSTALLATION);
                        string lookup_string = production_set + CommonTypesDefinitions.ReductionFactor.INSTALLATION;
                        string reference;
                        if (reference_dictionary.TryGetValue(lookup_string, out reference))
                        {
                            Reference = reference;
                        }
                        DisplayImage(lookup_string);
                    }
                    else
                    {
                        Reference = "Berg, R. R., Christopher, B. R., & Samtani, N. C. (2009). Design and construction of mechanically stabilized earth walls and reinforced soil slopes (Vol. 1). Washington, D.C.: U.S. Dept. of Transportation, Federal Highway Administration, National Highway Institute.";
                        InstallationGrid.Visibility = Visibility.Visible;
                        SetupDefaultHitboxes(CommonTypesDefinitions.ReductionFactor.INSTALLATION);
                        MouseMove += Factor_MouseMove;
                    }
                    Title = "Installation Damage Factor";
                    break;
                case CommonTypesDefinitions.ReductionFactor.FACTOR_OF_SAFETY:
                    // Factor of safety has no custom list or chart. It always uses the built-in
                    // grid, the fixed citation and three default regions.
                    FactorRow.Visibility = Visibility.Visible;
                    Reference = "Duncan, J. M., Wright, S. G., & Brandon, T. L. (2014). Soil Strength and Slope Stability, 2nd Edition. Hoboken, NJ: John Wiley and Sons.";
                    FactorOfSafetyGrid.Visibility = Visibility.Visible;
                    Title = "Factor of Safety";
                    SetupDefaultHitboxes(CommonTypesDefinitions.ReductionFactor.FACTOR_OF_SAFETY);
                    MouseMove += Factor_MouseMove;
                    break;
            }

            // Applied after the switch for every factor type. The bounds come from
            // CommonTypesDefinitions constants.
            factorSpin.MinValue = CommonTypesDefinitions.MIN_FACTOR_VALUE;
            factorSpin.MaxValue = CommonTypesDefinitions.MAX_FACTOR_VALUE;
        }

        /// <summary>
        /// Returns a new map from key to image file name. A key is the production name directly
        /// followed by CREEP, INSTALLATION or DETERIORATION, with a trailing b for the second
        /// deterioration image. Several keys share one file: the two productions grouped in the
        /// hitbox branches share images, so one set of regions has to fit both. The default
        /// comparer is case-sensitive, so a key must match the production name exactly, including
        /// spaces. A production with no key here gets the default image from DisplayImage.
        /// </summary>
        private Dictionary<string, string> setupImageDictionary()
        {
            return new Dictionary<string, string>
            {
                {"ParalinkCREEP", "Paralink_Creep.png" },
                {"ParalinkINSTALLATION", "Paralink_RFID.png"},
                {"ParalinkDETERIORATION", "Paralink_RCH.png"},
                {"ParalinkDETERIORATIONb", "Paralink_FS.png"},
                {"ParagridCREEP", "Paragrid_Creep.png"},
                {"ParagridINSTALLATION", "Paragrid_RFID.png"},
                {"ParagridDETERIORATION", "Paragrid_RCH.png"},
                {"ParagridDETERIORATIONb", "Paragrid_FS.png"},
                {"ParawebCREEP", "Paraweb_Creep.png"},
                {"ParawebINSTALLATION", "Paraweb_RFID.png"},
                {"ParawebDETERIORATION", "Paraweb_RCH.png" },
                {"ParawebDETERIORATIONb", "Paraweb_FS.png"},
                {"TerrameshINSTALLATION", "Terramesh_RFID.png" },
                {"TerrameshDETERIORATION", "Terramesh_RCH.png" },
                {"TerrameshDETERIORATIONb", "Terramesh_FS.png" },
                {"BasetracINSTALLATION", "Basetrac_RFID.png" },
                {"Fortrac MDTCREEP","Fortrac_MPT_Creep.png" },
                {"Fortrac MDTINSTALLATION","Fortrac_MPT_RFID.png" },
                {"Fortrac MDTDETERIORATIONb","Fortrac_MPT_FS.png" },
                {"Fortrac RCREEP","Fortrac_R_Creep.png" },
                {"Fortrac RINSTALLATION","Fortrac_R_RFID.png" },
                {"Fortrac RDETERIORATIONb","Fortrac_R_RFD.png" },
                {"Fortrac TCREEP","Fortrac_T_Creep.png" },
                {"Fortrac TINSTALLATION","Fortrac_T_and_RT_RFID.png" },
                {"Fortrac TDETERIORATION","Fortrac_T_and_RT_RCH.png" },
                {"Fortrac TDETERIORATIONb","Fortrac_T_and_RT_FS.png" },
                {"StabilenkaCREEP","Stabilenka_Creep.png" },
                {"StabilenkaINSTALLATION","Stabilenka_RFID.png" },
                {"StabilenkaDETERIORATION","Stabilenka_RCH.png" },
                {"StabilenkaDETERIORATIONb","Stabilenka_FS.png" },
                {"Stabilenka XtremeCREEP","Stabilenka_Creep.png" },
                {"Stabilenka XtremeINSTALLATION","Stabilenka_RFID.png" },
                {"Stabilenka XtremeDETERIORATION","Stabilenka_RCH.png" },
                {"Stabilenka XtremeDETERIORATIONb","Stabilenka_FS.png" },
                {"EnkagridCREEP","Enkagrid_Creep.png" },
                {"EnkagridINSTALLATION","Enkagrid_RFID.png" },
                {"EnkagridDETERIORATION","Enkagrid_RCH.png" },
                {"EnkagridDETERIORATIONb","Enkagrid_FS.png" },
                {"EdilgridCREEP","Edilgrid_Creep.png" },
                {"EdilgridINSTALLATION","Edilgrid_RFID.png" },
                {"EdilgridDETERIORATION","Edilgrid_RCH.png" },
                {"EdilgridDETERIORATIONb","Edilgrid_FS.png" },
                {"Miragrid XT Geogrids (Americas)CREEP","Miragrid_Creep.png" },
                {"Miragrid XT Geogrids (Americas)INSTALLATION","Miragrid_RFID.png" },
                {"Tensar RE (Africa, Asia, Australia, Europe)CREEP","TensarRE_Creep.png" },
                {"Tensar RE (Africa, Asia, Australia, Europe)INSTALLATION","TensarRE_RFID.png" },
                {"Tensar UX (Americas)CREEP","TensarUX_Creep.png" },
                {"Tensar UX (Americas)INSTALLATION","TensarUX_RFID.png" },
                {"SecugridCREEP","Secugrid_Creep.png" },
                {"SecugridINSTALLATION","Secugrid_RFID.png" },
                {"SecugridDETERIORATION","Secugrid_RFch.png" },
                {"SecugridDETERIORATIONb","Secugrid_FS.png" },
                {"Secugrid HSCREEP","Secugrid_HS_Creep.png" },
                {"Secugrid HSINSTALLATION","Secugrid_HS_RFID.png" },
                {"Secugrid HSDETERIORATION","Secugrid_HS_RFCH.png" },
                {"Secugrid HSDETERIORATIONb","Secugrid_HS_FS.png" },
                {"FortexCREEP","Geomatrix_Creep.png" },
                {"FortexINSTALLATION","Fortex_RFID.png" },
                {"FortexDETERIORATIONb","Geomatrix_RFD.png" },
                {"FortgridCREEP","Geomatrix_Creep.png" },
                {"FortgridINSTALLATION","Fortgrid_RFID.png" },
                {"FortgridDETERIORATIONb","Geomatrix_RFD.png" },
                {"SF Uniaxial GeogridINSTALLATION","Synteen_Uniaxial_RFID.png" }
            };
        }

        /// <summary>
        /// Returns citation text keyed like image_dictionary. Some keys exist in only one of the
        /// two dictionaries, so the reference lookup in the constructor and the image lookup in
        /// DisplayImage each fall back on their own: a missing citation leaves Reference unchanged,
        /// and a missing image shows the default file.
        /// </summary>
        private Dictionary<string, string> setupReferenceDictionary()
        {
            return new Dictionary<string, string>
            {
                {"ParalinkCREEP", "Linear Composites Soil Reinforcement Products-Paralink Geocomposites, 2nd ed. British Board of Agrement, 2018, pp. 10." },
                {"ParalinkINSTALLATION", "Linear Composites Soil Reinforcement Products-Paralink Geocomposites, 2nd ed. British Board of Agrement, 2018, pp. 11." },
                {"ParalinkDETERIORATION", "Linear Composites Soil Reinforcement Products-Paralink Geocomposites, 2nd ed. British Board of Agrement, 2018, pp. 12-13." },
                {"ParagridCREEP", "Linear Composites Soil Reinforcement Products-Paragrid Geocomposites, 2nd ed. British Board of Agrement, 2018, pp. 11." },
                {"ParagridINSTALLATION", "Linear Composites Soil Reinforcement Products-Paragrid Geocomposites, 2nd ed. British Board of Agrement, 2018, pp. 12." },
                {"ParagridDETERIORATION", "Linear Composites Soil Reinforcement Products-Paragrid Geocomposites, 2nd ed. British Board of Agrement, 2018, pp. 13." },
                {"ParawebCREEP", "Linear Composites Retaining Walls and Bridge Abutments Systems-Paraweb Straps for Reinforced Soil Retaining Walls and Bridge Abutements, 2nd ed . British Board of Agrement, 2019, pp. 10." },
                {"ParawebINSTALLATION", "Linear Composites Retaining Walls and Bridge Abutments Systems-Paraweb Straps for Reinforced Soil Retaining Walls and Bridge Abutements, 2nd ed . British Board of Agrement, 2019, pp. 11." },
                {"ParawebDETERIORATION", "Linear Composites Retaining Walls and Bridge Abutments Systems-Paraweb Straps for Reinforced Soil Retaining Walls and Bridge Abutements, 2nd ed . British Board of Agrement, 2019, pp. 12-13." },
                {"TerrameshINSTALLATION", "Maccaferri Civil Engineering Products-Maccaferri Terramesh System, 2nd ed . British Board of Agrement, 2019, pp. 7." },
                {"TerrameshDETERIORATION", "Maccaferri Civil Engineering Products-Maccaferri Terramesh System, 2nd ed . British Board of Agrement, 2019, pp. 6-7." },
                {"BasetracINSTALLATION", "Quality Product Certification. NorGeoSpec, 2012, pp. 3." },
                {"Fortrac MDTCREEP","Fortrac Geosynthetics-Fortrac MPT Geogrids. British Board of Agrement, 2017, pp. 9." },
                {"Fortrac MDTINSTALLATION","Fortrac Geosynthetics-Fortrac MPT Geogrids. British Board of Agrement, 2017, pp. 10." },
                {"Fortrac MDTDETERIORATION", "Fortrac Geosynthetics-Fortrac MPT Geogrids. British Board of Agrement, 2017, pp.11"},
                {"Fortrac RCREEP","Fortrac Geosynthetics-Fortrac R Geogrids. British Board of Agrement, 2008, pp.6." },
                {"Fortrac RINSTALLATION","Fortrac Geosynthetics-Fortrac R Geogrids. British Board of Agrement, 2008, pp. 6." },
                {"Fortrac RDETERIORATION","Fortrac Geosynthetics-Fortrac R Geogrids. British Board of Agrement, 2008, pp.7." },
                {"Fortrac TCREEP","Fortrac Geosynthetics-Fortrac T and R-T Geogrids . British Board of Agrement, 2014, pp.7." },
                {"Fortrac TINSTALLATION","Fortrac Geosynthetics-Fortrac T and R-T Geogrids . British Board of Agrement, 2014, pp.9." },
                {"Fortrac TDETERIORATION","Fortrac Geosynthetics-Fortrac T and R-T Geogrids . British Board of Agrement, 2014, pp.10." },
                {"StabilenkaCREEP","Huesker Geosynthetics-Stabilenka Geotextiles. British Board of Agrement, 2017, pp.8." },
                {"StabilenkaINSTALLATION","Huesker Geosynthetics-Stabilenka Geotextiles. British Board of Agrement, 2017, pp. 8." },
                {"StabilenkaDETERIORATION","Linear Composites Soil Reinforcement Products-Paragrid Geocomposites, 2nd ed. British Board of Agrement, 2018, pp. 13." },
                {"Stabilenka XtremeCREEP","Huesker Geosynthetics-Stabilenka Geotextiles. British Board of Agrement, 2017, pp.8." },
                {"Stabilenka XtremeINSTALLATION","Huesker Geosynthetics-Stabilenka Geotextiles. British Board of Agrement, 2017, pp. 8." },
                {"Stabilenka XtremeDETERIORATION","Linear Composites Soil Reinforcement Products-Paragrid Geocomposites, 2nd ed. British Board of Agrement, 2018, pp. 13." },
                {"EnkagridCREEP","Low & Bonar Geosynthetics-Enkagrid Pro Geogrids. British Board of Agrement, 2017, pp.9" },
                {"EnkagridINSTALLATION","Low & Bonar Geosynthetics-Enkagrid Pro Geogrids. British Board of Agrement, 2017, pp.10" },
                {"EnkagridDETERIORATION","Low & Bonar Geosynthetics-Enkagrid Pro Geogrids. British Board of Agrement, 2017, pp.11" },
                {"EdilgridCREEP","Edilgrid Geogrids - Edilgrid Geogrids for Reinforced Soil Embankments. British Board of Agrement, 2017, pp.9" },
                {"EdilgridINSTALLATION","Edilgrid Geogrids - Edilgrid Geogrids for Reinforced Soil Embankments. British Board of Agrement, 2017, pp.10" },
                {"EdilgridDETERIORATION","Edilgrid Geogrids - Edilgrid Geogrids for Reinforced Soil Embankments. British Board of Agrement, 2017, pp.11" },
                {"Miragrid XT Geogrids (Americas)CREEP", "Determination of the Long-Term Properties for Miragrid XT Geogrids. TenCate Geosynthetics, 2012." },
                {"Miragrid XT Geogrids (Americas)INSTALLATION", "Determination of the Long-Term Properties for Miragrid XT Geogrids. TenCate Geosynthetics, 2012." },
                {"Tensar RE (Africa, Asia, Australia, Europe)CREEP","Tensar, Personal Communication, 2020." },
                {"Tensar RE (Africa, Asia, Australia, Europe)INSTALLATION","Tensar, Personal Communication, 2020." },
                {"Tensar UX (Americas)CREEP","Tensar, Personal Communication, 2020." },
                {"Tensar UX (Americas)INSTALLATION","Tensar, Personal Communication, 2020." },
                {"SecugridCREEP","Secugrid Geogrids. British Board of Agrement, 2018." },
                {"SecugridINSTALLATION","Secugrid Geogrids. British Board of Agrement, 2018." },
                {"SecugridDETERIORATION","Secugrid Geogrids. British Board of Agrement, 2018." },
                {"Secugrid HSCREEP","Secugrid HS Geogrids. British Board of Agrement, 2018." },
                {"Secugrid HSINSTALLATION","Secugrid HS Geogrids. British Board of Agrement, 2018." },
                {"Secugrid HSDETERIORATION","Secugrid HS Geogrids. British Board of Agrement, 2018." },
                {"Secugrid HSDETERIORATIONb","Secugrid HS Geogrids. British Board of Agrement, 2018." },
                {"FortexCREEP","Geomatrix, Personal Communication, 2022." },
                {"FortexINSTALLATION","Geomatrix, Personal Communication, 2022." },
                {"FortexDETERIORATION","Geomatrix, Personal Communication, 2022." },
                {"FortgridCREEP","Geomatrix, Personal Communication, 2022." },
                {"FortgridINSTALLATION","Geomatrix, Personal Communication, 2022." },
                {"FortgridDETERIORATION","Geomatrix, Personal Communication, 2022." },
                {"SF Uniaxial GeogridINSTALLATION","Synteen, Personal Communication, 2022." }
            };
        }

        /// <summary>
        /// Fills the three lists that decide the chart path. A production in the creep and
        /// installation lists but not in the deterioration list uses charts for the first two types
        /// and the built-in grid for deterioration. Adding a name here without image and reference
        /// entries and a SetupHitboxes branch gives the default image and no regions.
        /// </summary>
        private void setupManufacturersForReductionFactors()
        {
            custom_creep_reduction_factor_manufacturers = new List<string>();
            custom_installation_reduction_factor_manufacturers = new List<string>();
            custom_deterioration_reduction_factor_manufacturers = new List<string>();

            //Creep Reduction Factors
            custom_creep_reduction_factor_manufacturers.Add(CommonTypesDefinitions.M_PARAWEB);
            custom_creep_reduction_factor_manufacturers.Add(CommonTypesDefinitions.M_PARALINK);
            custom_creep_reduction_factor_manufacturers.Add(CommonTypesDefinitions.M_PARAGRID);
            custom_creep_reduction_factor_manufacturers.Add(CommonTypesDefinitions.HUESKER_FORTRAC_MDT);
            custom_creep_reduction_factor_manufacturers.Add(CommonTypesDefinitions.HUESKER_FORTRAC_R);
            custom_creep_reduction_factor_manufacturers.Add(CommonTypesDefinitions.HUESKER_FORTRAC_T);
            custom_creep_reduction_factor_manufacturers.Add(CommonTypesDefinitions.HUESKER_STABILENKA);
            custom_creep_reduction_factor_manufacturers.Add(CommonTypesDefinitions.HUESKER_STABILENKA_X);
            custom_creep_reduction_factor_manufacturers.Add(CommonTypesDefinitions.GEOSINTEX_EDILGRID);
            custom_creep_reduction_factor_manufacturers.Add(CommonTypesDefinitions.ENKA_ENKAGRID);
            custom_creep_reduction_factor_manufacturers.Add(CommonTypesDefinitions.TENCATE_MIRAGRID_XT);
            custom_creep_reduction_factor_manufacturers.Add(CommonTypesDefinitions.TENSAR_RE);
            custom_creep_reduction_factor_manufacturers.Add(CommonTypesDefinitions.TENSAR_UX);
            custom_creep_reduction_factor_manufacturers.Add(CommonTypesDefinitions.NAUE_SECUGRID);
            custom_creep_reduction_factor_manufacturers.Add(CommonTypesDefinitions.NAUE_SECUGRID_HS);
            custom_creep_reduction_factor_manufacturers.Add(CommonTypesDefinitions.GEOMATRIX_FORTEX);
            custom_creep_reduction_factor_manufacturers.Add(CommonTypesDefinitions.GEOMATRIX_FORTGRID);

            //Installation Reduction Factors
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.M_PARAWEB);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.M_PARALINK);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.M_PARAGRID);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.M_TERRAMESH);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.HUESKER_BASETRAC);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.HUESKER_FORTRAC_MDT);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.HUESKER_FORTRAC_R);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.HUESKER_FORTRAC_T);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.HUESKER_STABILENKA);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.HUESKER_STABILENKA_X);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.GEOSINTEX_EDILGRID);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.ENKA_ENKAGRID);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.TENCATE_MIRAGRID_XT);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.TENSAR_RE);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.TENSAR_UX);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.NAUE_SECUGRID);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.NAUE_SECUGRID_HS);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.GEOMATRIX_FORTEX);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.GEOMATRIX_FORTGRID);
            custom_installation_reduction_factor_manufacturers.Add(CommonTypesDefinitions.SYNTEEN_UNIAXIAL);

            //Deterioration Reduction Factors
            custom_deterioration_reduction_factor_manufacturers.Add(CommonTypesDefinitions.M_PARAWEB);
            custom_deterioration_reduction_factor_manufacturers.Add(CommonTypesDefinitions.M_PARALINK);
            custom_deterioration_reduction_factor_manufacturers.Add(CommonTypesDefinitions.M_PARAGRID);
            custom_deterioration_reduction_factor_manufacturers.Add(CommonTypesDefinitions.M_TERRAMESH);
            custom_deterioration_reduction_factor_manufacturers.Add(CommonTypesDefinitions.HUESKER_FORTRAC_MDT);
            custom_deterioration_reduction_factor_manufacturers.Add(CommonTypesDefinitions.HUESKER_FORTRAC_R);
            custom_deterioration_reduction_factor_manufacturers.Add(CommonTypesDefinitions.HUESKER_FORTRAC_T);
            custom_deterioration_reduction_factor_manufacturers.Add(CommonTypesDefinitions.HUESKER_STABILENKA);
            custom_deterioration_reduction_factor_manufacturers.Add(CommonTypesDefinitions.HUESKER_STABILENKA_X);
            custom_deterioration_reduction_factor_manufacturers.Add(CommonTypesDefinitions.GEOSINTEX_EDILGRID);
            custom_deterioration_reduction_factor_manufacturers.Add(CommonTypesDefinitions.ENKA_ENKAGRID);
            custom_deterioration_reduction_factor_manufacturers.Add(CommonTypesDefinitions.NAUE_SECUGRID);
            custom_deterioration_reduction_factor_manufacturers.Add(CommonTypesDefinitions.NAUE_SECUGRID_HS);
            custom_deterioration_reduction_factor_manufacturers.Add(CommonTypesDefinitions.GEOMATRIX_FORTEX);
            custom_deterioration_reduction_factor_manufacturers.Add(CommonTypesDefinitions.GEOMATRIX_FORTGRID);

        }

        /// <summary>
        /// Loads the chart for lookup_string into imageBox and, for deterioration, the chart for
        /// lookup_string plus b into imageBox2. Each image is built from a pack URI into the
        /// geotextiles icon folder of the component. A key without an entry switches to the default
        /// image file in the same folder.
        /// </summary>
        private void DisplayImage(string lookup_string)
        {
            string img;
            BitmapImage logo = new BitmapImage();
            if (image_dictionary.TryGetValue(lookup_string, out img))
            {
                // The absolute pack URI refers to a resource compiled into the named assembly, so
                // a new chart file must be added to that assembly as a resource before it can be
                // loaded.
                logo = new BitmapImage(new Uri("pack://application:,,,/SupportManufacturerLibraries;component/Icons/geotextiles/" + img, UriKind.Absolute));
            }
            else
            {
                logo = new BitmapImage(new Uri("pack://application:,,,/SupportManufacturerLibraries;component/Icons/geotextiles/1150x400_default_image.png", UriKind.Absolute));
            }

            if (logo.UriSource != null)
                imageBox.Source = logo;
            else
            {
                logo.UriSource = new Uri("https://via.placeholder.com/800x300?text=Image+Not+Found");
                imageBox.Source = logo;
            }
            // Only deterioration has a second chart. For every other type, imageBox2 is left
            // untouched.
            if (type == CommonTypesDefinitions.ReductionFactor.DETERIORATION)
            {
                // The b suffix selects the second image key, for example P followed by
                // DETERIORATIONb. lookup_string is a local parameter, so the caller's key is
                // unchanged.
                lookup_string += "b";
                BitmapImage logo2 = new BitmapImage();
                if (image_dictionary.TryGetValue(lookup_string, out img))
                {
                    logo2 = new BitmapImage(new Uri("pack://application:,,,/SupportManufacturerLibraries;component/Icons/geotextiles/" + img, UriKind.Absolute));
                }
                else
                {
                    logo2 = new BitmapImage(new Uri("pack://application:,,,/SupportManufacturerLibraries;component/Icons/geotextiles/1150x400_default_image.png", UriKind.Absolute));
                }

                if (logo2.UriSource != null)
                    imageBox2.Source = logo2;
                else
                {
                    logo2.UriSource = new Uri("https://via.placeholder.com/800x300?text=Image+Not+Found");
                    imageBox2.Source = logo2;
                }
            }
        }

        /// <summary>
        /// Hover feedback on the fallback path. The position relative to the window is tested
        /// against hitboxes. Inside a region the window tooltip reads Reduction Factor followed by
        /// that region's value; outside every region it is set to the empty string.
        /// </summary>
        private void Factor_MouseMove(object sender, MouseEventArgs e)
        {
            // e.GetPosition(this) measures from the window's origin, so the default regions'
            // coordinates are offsets within the window rather than within any image.
            Point mouse_pos = e.GetPosition(this);
            this.ToolTip = hitboxes.WithinRange(mouse_pos) ? "Reduction Factor: " + hitboxes.GetValue(mouse_pos) : "";
            // WithinRange is evaluated a second time for the cursor, so the tooltip and the hand
            // cursor always switch on and off together.
            Cursor = hitboxes.WithinRange(mouse_pos) ? Cursors.Hand : Cursors.Arrow;
        }

        /// <summary>
        /// Works like Factor_MouseMove, but positions are taken relative to imageBox and the
        /// tooltip is set on the image instead of the window.
        /// </summary>
        private void FirstImage_MouseMove(object sender, MouseEventArgs e)
        {
            Point mouse_pos = e.GetPosition(imageBox);
            imageBox.ToolTip = hitboxes.WithinRange(mouse_pos) ? "Reduction Factor: " + hitboxes.GetValue(mouse_pos) : "";
            Cursor = hitboxes.WithinRange(mouse_pos) ? Cursors.Hand : Cursors.Arrow;
        }

        /// <summary>
        /// Handles a click on the first image. For every type except deterioration, a click inside
        /// a region sets Factor. For deterioration it sets FactorCH instead, which also recomputes
        /// CalcFactor. Outside all regions each target is reassigned its current value, and that
        /// assignment still raises its change notification.
        /// </summary>
        private void FirstImage_MouseDown(object sender, MouseEventArgs e)
        {
            Point mouse_pos = e.GetPosition(imageBox);
            Factor = (type != CommonTypesDefinitions.ReductionFactor.DETERIORATION) ? (hitboxes.WithinRange(mouse_pos) ? hitboxes.GetValue(mouse_pos) : Factor) : Factor;
            // Example: on the deterioration chart laid out as three columns by six bands, clicking
            // the region with value 1.10 sets FactorCH to 1.10. With FactorFS at 1.05 from the
            // second image and FactorRFW at 1, CalcFactor becomes 1.155.
            FactorCH = (type == CommonTypesDefinitions.ReductionFactor.DETERIORATION) ? (hitboxes.WithinRange(mouse_pos) ? hitboxes.GetValue(mouse_pos) : FactorCH) : FactorCH;
        }

        /// <summary>
        /// Hover on the second image. It checks hitboxes2, which has regions only when
        /// SetupHitboxes took the deterioration branch, and writes the tooltip on imageBox2.
        /// </summary>
        private void SecondImage_MouseMove(object sender, MouseEventArgs e)
        {
            Point mouse_pos = e.GetPosition(imageBox2);
            imageBox2.ToolTip = hitboxes2.WithinRange(mouse_pos) ? "Reduction Factor: " + hitboxes2.GetValue(mouse_pos) : "";
            Cursor = hitboxes2.WithinRange(mouse_pos) ? Cursors.Hand : Cursors.Arrow;
        }

        private void SecondImage_MouseDown(object sender, MouseEventArgs e)
        {
            // Taken relative to imageBox2, the frame in which the hitboxes2 regions are defined.
            Point mouse_pos = e.GetPosition(imageBox2);
            // Clicks on the second image set the additional factor, which recomputes CalcFactor.
            // A click outside every hitbox keeps the current value.
            FactorFS = hitboxes2.WithinRange(mouse_pos) ? hitboxes2.GetValue(mouse_pos) : FactorFS;
        }

        /// <summary>
        /// Registers chart regions for the current production_set. Each AddHitbox call passes four
        /// coordinates and, last, the factor value tied to that region. The coordinates are in the
        /// owning image's space, because the image handlers test positions relative to imageBox or
        /// imageBox2. Branches are chosen by exact string comparison, and a production with no
        /// matching branch gets no regions.
        /// </summary>
        private void SetupHitboxes(CommonTypesDefinitions.ReductionFactor factor_type)
        {
            switch (factor_type)
            {
                case CommonTypesDefinitions.ReductionFactor.CREEP:
                    // Creep and installation regions go only into hitboxes, because only
                    // deterioration uses a second image.
                    if (production_set == CommonTypesDefinitions.M_PARAGRID)
                    {
                        // Two rows of five touching regions. The first and third arguments step
                        // through 36, 51, 69, 87, 105 and 127; the second and fourth span 262 to
                        // 302 for the first row and 447 to 486 for the second.
                        hitboxes.AddHitbox(36, 262, 51, 302, 1.28);
                        hitboxes.AddHitbox(51, 262, 69, 302, 1.37);
                        hitboxes.AddHitbox(69, 262, 87, 302, 1.39);
                        hitboxes.AddHitbox(87, 262, 105, 302, 1.41);
                        hitboxes.AddHitbox(105, 262, 127, 302, 1.46);
                        hitboxes.AddHitbox(36, 447, 51, 486, 1.30);
                        hitboxes.AddHitbox(51, 447, 69, 486, 1.38);
                        hitboxes.AddHitbox(69, 447, 87, 486, 1.40);
                        hitboxes.AddHitbox(87, 447, 105, 486, 1.43);
                        hitboxes.AddHitbox(105, 447, 127, 486, 1.48);
                    }
                    else if (production_set == CommonTypesDefinitions.M_PARALINK)
                    {
                        // Three rows of five touching regions sharing the column edges 50, 66, 89,
                        // 111, 133 and 154. The second and third rows repeat the values of the two
                        // rows in the branch above.
                        hitboxes.AddHitbox(50, 191, 66, 233, 1.22);
                        hitboxes.AddHitbox(66, 191, 89, 233, 1.29);
                        hitboxes.AddHitbox(89, 191, 111, 233, 1.31);
                        hitboxes.AddHitbox(111, 191, 133, 233, 1.33);
                        hitboxes.AddHitbox(133, 191, 154, 233, 1.37);
                        hitboxes.AddHitbox(50, 313, 66, 353, 1.28);
                        hitboxes.AddHitbox(66, 313, 89, 353, 1.37);
                        hitboxes.AddHitbox(89, 313, 111, 353, 1.39);
                        hitboxes.AddHitbox(111, 313, 133, 353, 1.41);
                        hitboxes.AddHitbox(133, 313, 154, 353, 1.46);
                        hitboxes.AddHitbox(50, 433, 66, 473, 1.30);
                        hitboxes.AddHitbox(66, 433, 89, 473, 1.38);
                        hitboxes.AddHitbox(89, 433, 111, 473, 1.40);
                        hitboxes.AddHitbox(111, 433, 133, 473, 1.43);
                        hitboxes.AddHitbox(133, 433, 154, 473, 1.48);
                    }
                    else if (production_set == CommonTypesDefinitions.M_PARAWEB)
                    {
                        // A single row of five touching regions, with the same values as the last
                        // row of the branch above but at different coordinates.
                        hitboxes.AddHitbox(28, 402, 45, 440, 1.30);
                        hitboxes.AddHitbox(45, 402, 62, 440, 1.38);
                        hitboxes.AddHitbox(62, 402, 79, 440, 1.40);
                        hitboxes.AddHitbox(79, 402, 96, 440, 1.43);
                        hitboxes.AddHitbox(96, 402, 113, 440, 1.48);
                    }
                    else if (
                        production_set == CommonTypesDefinitions.HUESKER_STABILENKA ||
                        production_set == CommonTypesDefinitions.HUESKER_STABILENKA_X)
                    {
                        // Two productions share these fifteen regions and, according to
                        // image_dictionary, the same chart file. The regions sit in one band with
                        // small gaps between them, so a point inside a gap matches no region.
                        hitboxes.AddHitbox(48, 410, 65, 447, 1.42);
                        hitboxes.AddHitbox(70, 410, 86, 447, 1.47);
                        hitboxes.AddHitbox(91, 410, 108, 447, 1.49);
                        hitboxes.AddHitbox(113, 410, 130, 447, 1.45);
                        hitboxes.AddHitbox(135, 410, 152, 447, 1.50);
                        hitboxes.AddHitbox(157, 410, 174, 447, 1.52);
                        hitboxes.AddHitbox(179, 410, 196, 447, 1.48);
                        hitboxes.AddHitbox(201, 410, 218, 447, 1.53);
                        hitboxes.AddHitbox(223, 410, 240, 447, 1.55);
                        hitboxes.AddHitbox(245, 410, 262, 447, 1.50);
                        hitboxes.AddHitbox(267, 410, 284, 447, 1.56);
                        hitboxes.AddHitbox(289, 410, 306, 447, 1.58);
                        hitboxes.AddHitbox(311, 410, 328, 447, 1.53);
                        hitboxes.AddHitbox(333, 410, 350, 447, 1.59);
                        hitboxes.AddHitbox(355, 410, 372, 447, 1.61);
                    }
                    else if (production_set == CommonTypesDefinitions.HUESKER_FORTRAC_T)
                    {
                        // Two regions. The next branch uses identical coordinates with different
                        // values, so only the values distinguish the two productions here.
                        hitboxes.AddHitbox(38, 475, 55, 514, 1.52);
                        hitboxes.AddHitbox(64, 475, 84, 514, 1.50);
                    }
                    else if (production_set == CommonTypesDefinitions.HUESKER_FORTRAC_MDT)
                    {
                        hitboxes.AddHitbox(38, 475, 55, 514, 1.42);
                        hitboxes.AddHitbox(64, 475, 84, 514, 1.41);
                    }
                    else if (production_set == CommonTypesDefinitions.GEOSINTEX_EDILGRID)
                    {
                        // Same coordinates as the next branch. The values here are 1.49 and 1.47;
                        // the next branch has 1.47 and 1.45.
                        hitboxes.AddHitbox(35, 475, 56, 515, 1.49);
                        hitboxes.AddHitbox(65, 475, 84, 515, 1.47);
                    }
                    else if (production_set == CommonTypesDefinitions.ENKA_ENKAGRID)
                    {
                        hitboxes.AddHitbox(35, 475, 56, 515, 1.47);
                        hitboxes.AddHitbox(65, 475, 84, 515, 1.45);
                    }
                    else if (production_set == CommonTypesDefinitions.TENCATE_MIRAGRID_XT)
                    {
                        // Three regions in one band, separated by gaps.
                        hitboxes.AddHitbox(38, 473, 57, 511, 1.45);
                        hitboxes.AddHitbox(65, 473, 87, 511, 1.44);
                        hitboxes.AddHitbox(93, 473, 115, 511, 1.36);
                    }
                    else if (production_set == CommonTypesDefinitions.TENSAR_RE)
                    {
                        // These values carry four decimals and are stored unrounded in Factor,
                        // because rounding to three decimals is applied only to CalcFactor by the
                        // three factor setters.
                        hitboxes.AddHitbox(25, 451, 52, 506, 1.9313);
                        hitboxes.AddHitbox(62, 451, 80, 506, 2.1037);
                        hitboxes.AddHitbox(89, 451, 106, 506, 2.3202);
                    }
                    else if (production_set == CommonTypesDefinitions.TENSAR_UX)
                    {
                        // Two columns by seven bands, listed a column at a time. Each column
                        // repeats one value in its first five bands and differs in the last two.
                        hitboxes.AddHitbox(41, 132, 51, 157, 2.56);
                        hitboxes.AddHitbox(41, 194, 51, 218, 2.56);
                        hitboxes.AddHitbox(41, 251, 51, 276, 2.56);
                        hitboxes.AddHitbox(41, 308, 51, 332, 2.56);
                        hitboxes.AddHitbox(41, 363, 51, 389, 2.56);
                        hitboxes.AddHitbox(41, 420, 51, 445, 2.71);
                        hitboxes.AddHitbox(41, 477, 51, 501, 2.44);

                        hitboxes.AddHitbox(57, 132, 70, 157, 2.58);
                        hitboxes.AddHitbox(57, 194, 70, 218, 2.58);
                        hitboxes.AddHitbox(57, 251, 70, 276, 2.58);
                        hitboxes.AddHitbox(57, 308, 70, 332, 2.58);
                        hitboxes.AddHitbox(57, 363, 70, 389, 2.58);
                        hitboxes.AddHitbox(57, 420, 70, 445, 2.73);
                        hitboxes.AddHitbox(57, 477, 70, 501, 2.46);
                    }
                    else if (production_set == CommonTypesDefinitions.NAUE_SECUGRID)
                    {
                        // Three small regions, only a few units wide, in one band.
                        hitboxes.AddHitbox(15, 186, 20, 201, 1.31);
                        hitboxes.AddHitbox(25, 186, 32, 201, 1.39);
                        hitboxes.AddHitbox(36, 186, 43, 201, 1.40);
                    }
                    else if(production_set == CommonTypesDefinitions.NAUE_SECUGRID_HS)
                    {
                        // Two bands of three regions that share column edges.
                        hitboxes.AddHitbox(26, 103, 32, 118, 1.40);
                        hitboxes.AddHitbox(36, 103, 43, 118, 1.50);
                        hitboxes.AddHitbox(48, 103, 54, 118, 1.53);

                        hitboxes.AddHitbox(26, 169, 32, 184, 1.48);
                        hitboxes.AddHitbox(36, 169, 43, 184, 1.61);
                        hitboxes.AddHitbox(48, 169, 54, 184, 1.64);
                    }
                    else if (production_set == CommonTypesDefinitions.GEOMATRIX_FORTGRID || 
                             production_set == CommonTypesDefinitions.GEOMATRIX_FORTEX)
                    {
                        // The two grouped productions share these regions and, according to
                        // image_dictionary, the same creep chart file.
                        hitboxes.AddHitbox(21, 149, 31, 171, 1.58);
                        hitboxes.AddHitbox(35, 149, 47, 171, 1.60);
                    }
                    break;
                case CommonTypesDefinitions.ReductionFactor.INSTALLATION:
                    if (production_set == CommonTypesDefinitions.M_PARAGRID)
                    {
                        // Twenty-one touching regions in one band from 30 to 337. The first and
                        // last regions are 11 units wide; those between them step by 15.
                        hitboxes.AddHitbox(30, 450, 41, 480, 1.04);
                        hitboxes.AddHitbox(41, 450, 56, 480, 1.01);
                        hitboxes.AddHitbox(56, 450, 71, 480, 1.01);
                        hitboxes.AddHitbox(71, 450, 86, 480, 1.05);
                        hitboxes.AddHitbox(86, 450, 101, 480, 1.04);
                        hitboxes.AddHitbox(101, 450, 116, 480, 1.03);
                        hitboxes.AddHitbox(116, 450, 131, 480, 1.02);
                        hitboxes.AddHitbox(131, 450, 146, 480, 1.08);
                        hitboxes.AddHitbox(146, 450, 161, 480, 1.02);
                        hitboxes.AddHitbox(161, 450, 176, 480, 1.01);
                        hitboxes.AddHitbox(176, 450, 191, 480, 1.05);
                        hitboxes.AddHitbox(191, 450, 206, 480, 1.04);
                        hitboxes.AddHitbox(206, 450, 221, 480, 1.03);
                        hitboxes.AddHitbox(221, 450, 236, 480, 1.02);
                        hitboxes.AddHitbox(236, 450, 251, 480, 1.10);
                        hitboxes.AddHitbox(251, 450, 266, 480, 1.03);
                        hitboxes.AddHitbox(266, 450, 281, 480, 1.02);
                        hitboxes.AddHitbox(281, 450, 296, 480, 1.16);
                        hitboxes.AddHitbox(296, 450, 311, 480, 1.15);
                        hitboxes.AddHitbox(311, 450, 326, 480, 1.12);
                        hitboxes.AddHitbox(326, 450, 337, 480, 1.10);
                    }
                    else if (production_set == CommonTypesDefinitions.M_PARALINK)
                    {
                        // Twelve touching regions in one band from 36 to 260, with widths of 16 to
                        // 20 units.
                        hitboxes.AddHitbox(36, 450, 53, 483, 1.01);
                        hitboxes.AddHitbox(53, 450, 71, 483, 1.01);
                        hitboxes.AddHitbox(71, 450, 90, 483, 1.00);
                        hitboxes.AddHitbox(90, 450, 109, 483, 1.02);
                        hitboxes.AddHitbox(109, 450, 129, 483, 1.02);
                        hitboxes.AddHitbox(129, 450, 148, 483, 1.01);
                        hitboxes.AddHitbox(148, 450, 166, 483, 1.05);
                        hitboxes.AddHitbox(166, 450, 186, 483, 1.03);
                        hitboxes.AddHitbox(186, 450, 205, 483, 1.02);
                        hitboxes.AddHitbox(205, 450, 224, 483, 1.25);
                        hitboxes.AddHitbox(224, 450, 244, 483, 1.05);
                        hitboxes.AddHitbox(244, 450, 260, 483, 1.01);
                    }
                    else if (production_set == CommonTypesDefinitions.M_PARAWEB)
                    {
                        // A grid of twelve columns by four bands (250 to 288, 320 to 358, 390 to
                        // 428 and 460 to 498), listed a column at a time, so each group of four
                        // calls shares its first and third arguments.
                        hitboxes.AddHitbox(68, 250, 86, 288, 1.10);
                        hitboxes.AddHitbox(68, 320, 86, 358, 1.10);
                        hitboxes.AddHitbox(68, 390, 86, 428, 1.10);
                        hitboxes.AddHitbox(68, 460, 86, 498, 1.10);

                        hitboxes.AddHitbox(86, 250, 109, 288, 1.05);
                        hitboxes.AddHitbox(86, 320, 109, 358, 1.05);
                        hitboxes.AddHitbox(86, 390, 109, 428, 1.10);
                        hitboxes.AddHitbox(86, 460, 109, 498, 1.07);

                        hitboxes.AddHitbox(109, 250, 130, 288, 1.05);
                        hitboxes.AddHitbox(109, 320, 130, 358, 1.05);
                        hitboxes.AddHitbox(109, 390, 130, 428, 1.10);
                        hitboxes.AddHitbox(109, 460, 130, 498, 1.10);
                        
                        hitboxes.AddHitbox(130, 250, 151, 288, 1.05);
                        hitboxes.AddHitbox(130, 320, 151, 358, 1.05);
                        hitboxes.AddHitbox(130, 390, 151, 428, 1.10);
                        hitboxes.AddHitbox(130, 460, 151, 498, 1.10);

                        hitboxes.AddHitbox(151, 250, 173, 288, 1.05);
                        hitboxes.AddHitbox(151, 320, 173, 358, 1.05);
                        hitboxes.AddHitbox(151, 390, 173, 428, 1.10);
                        hitboxes.AddHitbox(151, 460, 173, 498, 1.07);

                        hitboxes.AddHitbox(173, 250, 195, 288, 1.05);
                        hitboxes.AddHitbox(173, 320, 195, 358, 1.05);
                        hitboxes.AddHitbox(173, 390, 195, 428, 1.10);
                        hitboxes.AddHitbox(173, 460, 195, 498, 1.08);

                        hitboxes.AddHitbox(195, 250, 216, 288, 1.05);
                        hitboxes.AddHitbox(195, 320, 216, 358, 1.05);
                        hitboxes.AddHitbox(195, 390, 216, 428, 1.05);
                        hitboxes.AddHitbox(195, 460, 216, 498, 1.05);

                        hitboxes.AddHitbox(216, 250, 238, 288, 1.05);
                        hitboxes.AddHitbox(216, 320, 238, 358, 1.05);
                        hitboxes.AddHitbox(216, 390, 238, 428, 1.05);
                        hitboxes.AddHitbox(216, 460, 238, 498, 1.08);

                        hitboxes.AddHitbox(238, 250, 259, 288, 1.05);
                        hitboxes.AddHitbox(238, 320, 259, 358, 1.05);
                        hitboxes.AddHitbox(238, 390, 259, 428, 1.05);
                        hitboxes.AddHitbox(238, 460, 259, 498, 1.06);

                        hitboxes.AddHitbox(259, 250, 270, 288, 1.05);
                        hitboxes.AddHitbox(259, 320, 270, 358, 1.05);
                        hitboxes.AddHitbox(259, 390, 270, 428, 1.05);
                        hitboxes.AddHitbox(259, 460, 270, 498, 1.05);

                        hitboxes.AddHitbox(270, 250, 302, 288, 1.05);
                        hitboxes.AddHitbox(270, 320, 302, 358, 1.05);
                        hitboxes.AddHitbox(270, 390, 302, 428, 1.05);
                        hitboxes.AddHitbox(270, 460, 302, 498, 1.08);

                        hitboxes.AddHitbox(302, 250, 323, 288, 1.05);
                        hitboxes.AddHitbox(302, 320, 323, 358, 1.05);
                        hitboxes.AddHitbox(302, 390, 323, 428, 1.05);
                        hitboxes.AddHitbox(302, 460, 323, 498, 1.06);
                    }
                    else if (production_set == CommonTypesDefinitions.M_TERRAMESH)
                    {
                        // Five touching regions whose values rise or stay level from 1.00 to 1.22,
                        // left to right.
                        hitboxes.AddHitbox(98, 424, 125, 471, 1.00);
                        hitboxes.AddHitbox(125, 424, 156, 471, 1.00);
                        hitboxes.AddHitbox(156, 424, 188, 471, 1.05);
                        hitboxes.AddHitbox(188, 424, 220, 471, 1.15);
                        hitboxes.AddHitbox(220, 424, 254, 471, 1.22);
                    }
                    else if (production_set == CommonTypesDefinitions.HUESKER_FORTRAC_T)
                    {
                        // Thirty-two touching regions in one band from 42 to 466.
                        hitboxes.AddHitbox(42, 474, 54, 507, 1.15);
                        hitboxes.AddHitbox(54, 474, 68, 507, 1.15);
                        hitboxes.AddHitbox(68, 474, 80, 507, 1.15);
                        hitboxes.AddHitbox(80, 474, 94, 507, 1.15);
                        hitboxes.AddHitbox(94, 474, 107, 507, 1.10);
                        hitboxes.AddHitbox(107, 474, 121, 507, 1.10);
                        hitboxes.AddHitbox(121, 474, 134, 507, 1.10);
                        hitboxes.AddHitbox(134, 474, 148, 507, 1.15);
                        hitboxes.AddHitbox(148, 474, 161, 507, 1.15);
                        hitboxes.AddHitbox(161, 474, 174, 507, 1.15);
                        hitboxes.AddHitbox(174, 474, 187, 507, 1.10);
                        hitboxes.AddHitbox(187, 474, 200, 507, 1.10);
                        hitboxes.AddHitbox(200, 474, 214, 507, 1.10);
                        hitboxes.AddHitbox(214, 474, 228, 507, 1.10);
                        hitboxes.AddHitbox(228, 474, 241, 507, 1.05);
                        hitboxes.AddHitbox(241, 474, 252, 507, 1.05);
                        hitboxes.AddHitbox(252, 474, 266, 507, 1.20);
                        hitboxes.AddHitbox(266, 474, 280, 507, 1.20);
                        hitboxes.AddHitbox(280, 474, 295, 507, 1.20);
                        hitboxes.AddHitbox(295, 474, 307, 507, 1.15);
                        hitboxes.AddHitbox(307, 474, 321, 507, 1.10);
                        hitboxes.AddHitbox(321, 474, 333, 507, 1.10);
                        hitboxes.AddHitbox(333, 474, 346, 507, 1.10);
                        hitboxes.AddHitbox(346, 474, 359, 507, 1.20);
                        hitboxes.AddHitbox(359, 474, 373, 507, 1.20);
                        hitboxes.AddHitbox(373, 474, 385, 507, 1.15);
                        hitboxes.AddHitbox(385, 474, 399, 507, 1.10);
                        hitboxes.AddHitbox(399, 474, 412, 507, 1.10);
                        hitboxes.AddHitbox(412, 474, 424, 507, 1.10);
                        hitboxes.AddHitbox(424, 474, 438, 507, 1.05);
                        hitboxes.AddHitbox(438, 474, 452, 507, 1.05);
                        hitboxes.AddHitbox(452, 474, 466, 507, 1.05);
                    }
                    else if (production_set == CommonTypesDefinitions.HUESKER_FORTRAC_MDT)
                    {
                        // Three bands of eight regions. The columns have gaps between them and are
                        // aligned across the bands.
                        hitboxes.AddHitbox(60, 264, 73, 293, 1.12);
                        hitboxes.AddHitbox(79, 264, 92, 293, 1.06);
                        hitboxes.AddHitbox(97, 264, 111, 293, 1.02);
                        hitboxes.AddHitbox(116, 264, 128, 293, 1.02);
                        hitboxes.AddHitbox(134, 264, 147, 293, 1.02);
                        hitboxes.AddHitbox(153, 264, 166, 293, 1.02);
                        hitboxes.AddHitbox(172, 264, 184, 293, 1.02);
                        hitboxes.AddHitbox(190, 264, 203, 293, 1.02);
                        hitboxes.AddHitbox(60, 361, 73, 392, 1.05);
                        hitboxes.AddHitbox(79, 361, 92, 392, 1.04);
                        hitboxes.AddHitbox(97, 361, 111, 392, 1.04);
                        hitboxes.AddHitbox(116, 361, 128, 392, 1.04);
                        hitboxes.AddHitbox(134, 361, 147, 392, 1.04);
                        hitboxes.AddHitbox(153, 361, 166, 392, 1.04);
                        hitboxes.AddHitbox(172, 361, 184, 392, 1.04);
                        hitboxes.AddHitbox(190, 361, 203, 392, 1.04);
                        hitboxes.AddHitbox(60, 452, 73, 483, 1.03);
                        hitboxes.AddHitbox(79, 452, 92, 483, 1.05);
                        hitboxes.AddHitbox(97, 452, 111, 483, 1.06);
                        hitboxes.AddHitbox(116, 452, 128, 483, 1.06);
                        hitboxes.AddHitbox(134, 452, 147, 483, 1.06);
                        hitboxes.AddHitbox(153, 452, 166, 483, 1.06);
                        hitboxes.AddHitbox(172, 452, 184, 483, 1.06);
                        hitboxes.AddHitbox(190, 452, 203, 483, 1.06);
                    }
                    else if (production_set == CommonTypesDefinitions.HUESKER_STABILENKA ||
                             production_set == CommonTypesDefinitions.HUESKER_STABILENKA_X)
                    {
                        // Three bands sharing column positions: thirteen regions in each of the
                        // first two bands and ten in the third, which leaves out the columns that
                        // start at 63, 255 and 283.
                        hitboxes.AddHitbox(63, 210, 76, 240, 1.20);
                        hitboxes.AddHitbox(92, 210, 104, 240, 1.15);
                        hitboxes.AddHitbox(109, 210, 121, 240, 1.15);
                        hitboxes.AddHitbox(126, 210, 139, 240, 1.10);
                        hitboxes.AddHitbox(143, 210, 156, 240, 1.10);
                        hitboxes.AddHitbox(161, 210, 173, 240, 1.10);
                        hitboxes.AddHitbox(178, 210, 190, 240, 1.10);
                        hitboxes.AddHitbox(195, 210, 208, 240, 1.10);
                        hitboxes.AddHitbox(212, 210, 225, 240, 1.10);
                        hitboxes.AddHitbox(230, 210, 242, 240, 1.10);
                        hitboxes.AddHitbox(255, 210, 269, 240, 1.20);
                        hitboxes.AddHitbox(283, 210, 297, 240, 1.20);
                        hitboxes.AddHitbox(307, 210, 320, 240, 1.20);
                        hitboxes.AddHitbox(63, 324, 76, 352, 1.30);
                        hitboxes.AddHitbox(92, 324, 104, 352, 1.20);
                        hitboxes.AddHitbox(109, 324, 121, 352, 1.20);
                        hitboxes.AddHitbox(126, 324, 139, 352, 1.14);
                        hitboxes.AddHitbox(143, 324, 156, 352, 1.10);
                        hitboxes.AddHitbox(161, 324, 173, 352, 1.10);
                        hitboxes.AddHitbox(178, 324, 190, 352, 1.10);
                        hitboxes.AddHitbox(195, 324, 208, 352, 1.10);
                        hitboxes.AddHitbox(212, 324, 225, 352, 1.10);
                        hitboxes.AddHitbox(230, 324, 242, 352, 1.10);
                        hitboxes.AddHitbox(255, 324, 269, 352, 1.30);
                        hitboxes.AddHitbox(283, 324, 297, 352, 1.30);
                        hitboxes.AddHitbox(307, 324, 320, 352, 1.20);
                        hitboxes.AddHitbox(92, 443, 104, 471, 1.60);
                        hitboxes.AddHitbox(109, 443, 121, 471, 1.60);
                        hitboxes.AddHitbox(126, 443, 139, 471, 1.54);
                        hitboxes.AddHitbox(143, 443, 156, 471, 1.30);
                        hitboxes.AddHitbox(161, 443, 173, 471, 1.30);
                        hitboxes.AddHitbox(178, 443, 190, 471, 1.10);
                        hitboxes.AddHitbox(195, 443, 208, 471, 1.10);
                        hitboxes.AddHitbox(212, 443, 225, 471, 1.10);
                        hitboxes.AddHitbox(230, 443, 242, 471, 1.10);
                        hitboxes.AddHitbox(307, 443, 320, 471, 1.60);
                    }
                    else if(production_set == CommonTypesDefinitions.HUESKER_BASETRAC)
                    {
                        // Three separated regions in one band.
                        hitboxes.AddHitbox(57, 412, 75, 448, 1.11);
                        hitboxes.AddHitbox(99, 412, 119, 448, 1.13);
                        hitboxes.AddHitbox(137, 412, 157, 448, 1.11);
                    }
                    else if (production_set == CommonTypesDefinitions.ENKA_ENKAGRID)
                    {
                        // Six regions in one band, separated by gaps.
                        hitboxes.AddHitbox(31, 474, 48, 508, 1.03);
                        hitboxes.AddHitbox(55, 474, 72, 508, 1.05);
                        hitboxes.AddHitbox(81, 474, 97, 508, 1.03);
                        hitboxes.AddHitbox(105, 474, 122, 508, 1.04);
                        hitboxes.AddHitbox(130, 474, 147, 508, 1.02);
                        hitboxes.AddHitbox(154, 474, 171, 508, 1.02);
                    }
                    else if (production_set == CommonTypesDefinitions.GEOSINTEX_EDILGRID)
                    {
                        // Three regions, with a wider gap between the second and the third.
                        hitboxes.AddHitbox(29, 484, 44, 514, 1.13);
                        hitboxes.AddHitbox(52, 484, 66, 514, 1.04);
                        hitboxes.AddHitbox(95, 484, 112, 514, 1.02);
                    }
                    else if (production_set == CommonTypesDefinitions.TENCATE_MIRAGRID_XT)
                    {
                        // Three regions in one band, with values 1.05, 1.10 and 1.25.
                        hitboxes.AddHitbox(35, 478, 51, 513, 1.05);
                        hitboxes.AddHitbox(61, 478, 79, 513, 1.10);
                        hitboxes.AddHitbox(88, 478, 106, 513, 1.25);
                    }
                    else if (production_set == CommonTypesDefinitions.TENSAR_RE)
                    {

                        // Four columns by six bands, listed a column at a time. Down each column
                        // the value stays the same or falls; in the last column it goes from 1.60
                        // to 1.12.
                        hitboxes.AddHitbox(45, 148, 58, 176, 1.01);
                        hitboxes.AddHitbox(45, 218, 58, 245, 1.00);
                        hitboxes.AddHitbox(45, 282, 58, 310, 1.00);
                        hitboxes.AddHitbox(45, 346, 58, 374, 1.00);
                        hitboxes.AddHitbox(45, 410, 58, 437, 1.00);
                        hitboxes.AddHitbox(45, 473, 58, 500, 1.00);

                        hitboxes.AddHitbox(65, 148, 78, 176, 1.18);
                        hitboxes.AddHitbox(65, 218, 78, 245, 1.07);
                        hitboxes.AddHitbox(65, 282, 78, 310, 1.07);
                        hitboxes.AddHitbox(65, 346, 78, 374, 1.07);
                        hitboxes.AddHitbox(65, 410, 78, 437, 1.07);
                        hitboxes.AddHitbox(65, 473, 78, 500, 1.00);

                        hitboxes.AddHitbox(84, 148, 97, 176, 1.30);
                        hitboxes.AddHitbox(84, 218, 97, 245, 1.25);
                        hitboxes.AddHitbox(84, 282, 97, 310, 1.20);
                        hitboxes.AddHitbox(84, 346, 97, 374, 1.15);
                        hitboxes.AddHitbox(84, 410, 97, 437, 1.12);
                        hitboxes.AddHitbox(84, 473, 97, 500, 1.06);

                        hitboxes.AddHitbox(104, 148, 118, 176, 1.60);
                        hitboxes.AddHitbox(104, 218, 118, 245, 1.48);
                        hitboxes.AddHitbox(104, 282, 118, 310, 1.36);
                        hitboxes.AddHitbox(104, 346, 118, 374, 1.25);
                        hitboxes.AddHitbox(104, 410, 118, 437, 1.19);
                        hitboxes.AddHitbox(104, 473, 118, 500, 1.12);

                    }
                    else if (production_set == CommonTypesDefinitions.TENSAR_UX)
                    {
                        // Three columns by seven bands with one value per column: 1.25, 1.10 and
                        // 1.05. The bands match this production's creep branch, but the column
                        // edges are shifted by a unit.
                        hitboxes.AddHitbox(40, 132, 51, 157, 1.25);
                        hitboxes.AddHitbox(40, 194, 51, 218, 1.25);
                        hitboxes.AddHitbox(40, 251, 51, 276, 1.25);
                        hitboxes.AddHitbox(40, 308, 51, 332, 1.25);
                        hitboxes.AddHitbox(40, 363, 51, 389, 1.25);
                        hitboxes.AddHitbox(40, 420, 51, 445, 1.25);
                        hitboxes.AddHitbox(40, 477, 51, 501, 1.25);

                        hitboxes.AddHitbox(58, 132, 70, 157, 1.10);
                        hitboxes.AddHitbox(58, 194, 70, 218, 1.10);
                        hitboxes.AddHitbox(58, 251, 70, 276, 1.10);
                        hitboxes.AddHitbox(58, 308, 70, 332, 1.10);
                        hitboxes.AddHitbox(58, 363, 70, 389, 1.10);
                        hitboxes.AddHitbox(58, 420, 70, 445, 1.10);
                        hitboxes.AddHitbox(58, 477, 70, 501, 1.10);

                        hitboxes.AddHitbox(75, 132, 87, 157, 1.05);
                        hitboxes.AddHitbox(75, 194, 87, 218, 1.05);
                        hitboxes.AddHitbox(75, 251, 87, 276, 1.05);
                        hitboxes.AddHitbox(75, 308, 87, 332, 1.05);
                        hitboxes.AddHitbox(75, 363, 87, 389, 1.05);
                        hitboxes.AddHitbox(75, 420, 87, 445, 1.05);
                        hitboxes.AddHitbox(75, 477, 87, 501, 1.05);
                    }
                    else if (production_set == CommonTypesDefinitions.NAUE_SECUGRID)
                    {
                        // Three bands of ten small regions with matching column edges.
                        hitboxes.AddHitbox(40, 75, 46, 88, 1.06);
                        hitboxes.AddHitbox(50, 75, 56, 88, 1.06);
                        hitboxes.AddHitbox(59, 75, 65, 88, 1.02);
                        hitboxes.AddHitbox(69, 75, 75, 88, 1.06);
                        hitboxes.AddHitbox(78, 75, 84, 88, 1.01);
                        hitboxes.AddHitbox(88, 75, 94, 88, 1.00);
                        hitboxes.AddHitbox(97, 75, 104, 88, 1.00);
                        hitboxes.AddHitbox(106, 75, 113, 88, 1.00);
                        hitboxes.AddHitbox(116, 75, 122, 88, 1.00);
                        hitboxes.AddHitbox(125, 75, 131, 88, 1.00);

                        hitboxes.AddHitbox(40, 124, 46, 137, 1.08);
                        hitboxes.AddHitbox(50, 124, 56, 137, 1.08);
                        hitboxes.AddHitbox(59, 124, 65, 137, 1.05);
                        hitboxes.AddHitbox(69, 124, 75, 137, 1.08);
                        hitboxes.AddHitbox(78, 124, 84, 137, 1.03);
                        hitboxes.AddHitbox(88, 124, 94, 137, 1.02);
                        hitboxes.AddHitbox(97, 124, 104, 137, 1.02);
                        hitboxes.AddHitbox(106, 124, 113, 137, 1.02);
                        hitboxes.AddHitbox(116, 124, 122, 137, 1.02);
                        hitboxes.AddHitbox(125, 124, 131, 137, 1.02);

                        hitboxes.AddHitbox(40, 177, 46, 190, 1.09);
                        hitboxes.AddHitbox(50, 177, 56, 190, 1.09);
                        hitboxes.AddHitbox(59, 177, 65, 190, 1.08);
                        hitboxes.AddHitbox(69, 177, 75, 190, 1.09);
                        hitboxes.AddHitbox(78, 177, 84, 190, 1.05);
                        hitboxes.AddHitbox(88, 177, 94, 190, 1.05);
                        hitboxes.AddHitbox(97, 177, 104, 190, 1.05);
                        hitboxes.AddHitbox(106, 177, 113, 190, 1.05);
                        hitboxes.AddHitbox(116, 177, 122, 190, 1.05);
                        hitboxes.AddHitbox(125, 177, 131, 190, 1.05);
                    }
                    else if (production_set == CommonTypesDefinitions.NAUE_SECUGRID_HS)
                    {
                        // Three bands of six small regions, nearly all valued 1.00 or 1.01.
                        hitboxes.AddHitbox(43, 73, 48, 85, 1.00);
                        hitboxes.AddHitbox(51, 73, 57, 85, 1.00);
                        hitboxes.AddHitbox(60, 73, 65, 85, 1.00);
                        hitboxes.AddHitbox(68, 73, 73, 85, 1.00);
                        hitboxes.AddHitbox(77, 73, 82, 85, 1.00);
                        hitboxes.AddHitbox(85, 73, 91, 85, 1.00);

                        hitboxes.AddHitbox(43, 124, 48, 136, 1.01);
                        hitboxes.AddHitbox(51, 124, 57, 136, 1.00);
                        hitboxes.AddHitbox(60, 124, 65, 136, 1.00);
                        hitboxes.AddHitbox(68, 124, 73, 136, 1.01);
                        hitboxes.AddHitbox(77, 124, 82, 136, 1.00);
                        hitboxes.AddHitbox(85, 124, 91, 136, 1.00);

                        hitboxes.AddHitbox(43, 177, 48, 189, 1.01);
                        hitboxes.AddHitbox(51, 177, 57, 189, 1.01);
                        hitboxes.AddHitbox(60, 177, 65, 189, 1.00);
                        hitboxes.AddHitbox(68, 177, 73, 189, 1.01);
                        hitboxes.AddHitbox(77, 177, 82, 189, 1.01);
                        hitboxes.AddHitbox(85, 177, 91, 189, 1.00);
                    }
                    else if (production_set == CommonTypesDefinitions.GEOMATRIX_FORTGRID)
                    {
                        // Kept separate from the next branch: the coordinates are shifted by a few
                        // units, and the last value is 1.85 here against 2.20 there.
                        hitboxes.AddHitbox(24, 134, 32, 150, 1.10);
                        hitboxes.AddHitbox(35, 134, 43, 150, 1.30);
                        hitboxes.AddHitbox(46, 134, 54, 150, 1.50);
                        hitboxes.AddHitbox(58, 134, 66, 150, 1.85);
                    }
                    else if (production_set == CommonTypesDefinitions.GEOMATRIX_FORTEX)
                    {
                        hitboxes.AddHitbox(25, 137, 33, 154, 1.10);
                        hitboxes.AddHitbox(36, 137, 44, 154, 1.30);
                        hitboxes.AddHitbox(47, 137, 56, 154, 1.50);
                        hitboxes.AddHitbox(59, 137, 68, 154, 2.20);
                    }
                    else if (production_set == CommonTypesDefinitions.SYNTEEN_UNIAXIAL)
                    {
                        // Three bands of twelve columns each, with the column edges shared across
                        // the bands.
                        hitboxes.AddHitbox(47, 70, 54, 84, 1.67);
                        hitboxes.AddHitbox(56, 70, 62, 84, 1.55);
                        hitboxes.AddHitbox(64, 70, 71, 84, 1.50);
                        hitboxes.AddHitbox(72, 70, 79, 84, 1.45);
                        hitboxes.AddHitbox(81, 70, 88, 84, 1.40);
                        hitboxes.AddHitbox(90, 70, 96, 84, 1.35);
                        hitboxes.AddHitbox(98, 70, 105, 84, 1.35);
                        hitboxes.AddHitbox(107, 70, 114, 84, 1.50);
                        hitboxes.AddHitbox(116, 70, 122, 84, 1.25);
                        hitboxes.AddHitbox(124, 70, 131, 84, 1.20);
                        hitboxes.AddHitbox(133, 70, 140, 84, 1.20);
                        hitboxes.AddHitbox(141, 70, 149, 84, 1.60);

                        hitboxes.AddHitbox(47, 128, 54, 141, 1.21);
                        hitboxes.AddHitbox(56, 128, 62, 141, 1.20);
                        hitboxes.AddHitbox(64, 128, 71, 141, 1.20);
                        hitboxes.AddHitbox(72, 128, 79, 141, 1.15);
                        hitboxes.AddHitbox(81, 128, 88, 141, 1.10);
                        hitboxes.AddHitbox(90, 128, 96, 141, 1.10);
                        hitboxes.AddHitbox(98, 128, 105, 141, 1.10);
                        hitboxes.AddHitbox(107, 128, 114, 141, 1.10);
                        hitboxes.AddHitbox(116, 128, 122, 141, 1.12);
                        hitboxes.AddHitbox(124, 128, 131, 141, 1.13);
                        hitboxes.AddHitbox(133, 128, 140, 141, 1.15);
                        hitboxes.AddHitbox(141, 128, 149, 141, 1.20);

                        hitboxes.AddHitbox(47, 182, 54, 196, 1.10);
                        hitboxes.AddHitbox(56, 182, 62, 196, 1.10);
                        hitboxes.AddHitbox(64, 182, 71, 196, 1.10);
                        hitboxes.AddHitbox(72, 182, 79, 196, 1.10);
                        hitboxes.AddHitbox(81, 182, 88, 196, 1.10);
                        hitboxes.AddHitbox(90, 182, 96, 196, 1.05);
                        hitboxes.AddHitbox(98, 182, 105, 196, 1.05);
                        hitboxes.AddHitbox(107, 182, 114, 196, 1.05);
                        hitboxes.AddHitbox(116, 182, 122, 196, 1.05);
                        hitboxes.AddHitbox(124, 182, 131, 196, 1.05);
                        hitboxes.AddHitbox(133, 182, 140, 196, 1.05);
                        hitboxes.AddHitbox(141, 182, 149, 196, 1.10);
                    }
                    break;
                case CommonTypesDefinitions.ReductionFactor.DETERIORATION:
                    // Deterioration charts fill both sets. hitboxes covers the first image and
                    // feeds FactorCH; hitboxes2 covers the second image and feeds FactorFS.
                    // CalcFactor multiplies these two with FactorRFW.
                    if (production_set == CommonTypesDefinitions.M_PARAGRID)
                    {
                        // Three columns by six bands on the first image, listed a column at a
                        // time. Within every band the value grows from the first column to the
                        // third.
                        hitboxes.AddHitbox(50, 92, 62, 124, 1.02);
                        hitboxes.AddHitbox(50, 162, 62, 194, 1.03);
                        hitboxes.AddHitbox(50, 232, 62, 264, 1.07);
                        hitboxes.AddHitbox(50, 327, 62, 357, 1.03);
                        hitboxes.AddHitbox(50, 398, 62, 428, 1.05);
                        hitboxes.AddHitbox(50, 469, 62, 499, 1.12);

                        hitboxes.AddHitbox(62, 92, 75, 124, 1.03);
                        hitboxes.AddHitbox(62, 162, 75, 194, 1.05);
                        hitboxes.AddHitbox(62, 232, 75, 264, 1.09);
                        hitboxes.AddHitbox(62, 327, 75, 357, 1.07);
                        hitboxes.AddHitbox(62, 398, 75, 428, 1.09);
                        hitboxes.AddHitbox(62, 469, 75, 499, 1.15);

                        hitboxes.AddHitbox(75, 92, 90, 124, 1.06);
                        hitboxes.AddHitbox(75, 162, 90, 194, 1.10);
                        hitboxes.AddHitbox(75, 232, 90, 264, 1.14);
                        hitboxes.AddHitbox(75, 327, 90, 357, 1.15);
                        hitboxes.AddHitbox(75, 398, 90, 428, 1.17);
                        hitboxes.AddHitbox(75, 469, 90, 499, 1.25);

                        // Two touching regions on the second image, from 76 to 99 and from 99 to
                        // 129.
                        hitboxes2.AddHitbox(76, 362, 99, 416, 1.02);
                        hitboxes2.AddHitbox(99, 362, 129, 416, 1.05);
                    }
                    else if (production_set == CommonTypesDefinitions.M_PARALINK)
                    {
                        // Three columns by nine bands on the first image, listed a band at a time.
                        // The next branch repeats these values band for band, with slightly
                        // different band edges.
                        hitboxes.AddHitbox(49, 48, 63, 78, 1.00);
                        hitboxes.AddHitbox(63, 48, 76, 78, 1.00);
                        hitboxes.AddHitbox(76, 48, 90, 78, 1.01);

                        hitboxes.AddHitbox(49, 102, 63, 132, 1.00);
                        hitboxes.AddHitbox(63, 102, 76, 132, 1.00);
                        hitboxes.AddHitbox(76, 102, 90, 132, 1.01);

                        hitboxes.AddHitbox(49, 156, 63, 186, 1.01);
                        hitboxes.AddHitbox(63, 156, 76, 186, 1.01);
                        hitboxes.AddHitbox(76, 156, 90, 186, 1.02);

                        hitboxes.AddHitbox(49, 208, 63, 238, 1.02);
                        hitboxes.AddHitbox(63, 208, 76, 238, 1.03);
                        hitboxes.AddHitbox(76, 208, 90, 238, 1.06);

                        hitboxes.AddHitbox(49, 258, 63, 288, 1.03);
                        hitboxes.AddHitbox(63, 258, 76, 288, 1.05);
                        hitboxes.AddHitbox(76, 258, 90, 288, 1.10);

                        hitboxes.AddHitbox(49, 311, 63, 341, 1.07);
                        hitboxes.AddHitbox(63, 311, 76, 341, 1.09);
                        hitboxes.AddHitbox(76, 311, 90, 341, 1.14);

                        hitboxes.AddHitbox(49, 375, 63, 403, 1.03);
                        hitboxes.AddHitbox(63, 375, 76, 403, 1.07);
                        hitboxes.AddHitbox(76, 375, 90, 403, 1.15);

                        hitboxes.AddHitbox(49, 426, 63, 454, 1.05);
                        hitboxes.AddHitbox(63, 426, 76, 454, 1.09);
                        hitboxes.AddHitbox(76, 426, 90, 454, 1.17);

                        hitboxes.AddHitbox(49, 477, 63, 505, 1.12);
                        hitboxes.AddHitbox(63, 477, 76, 505, 1.15);
                        hitboxes.AddHitbox(76, 477, 90, 505, 1.25);

                        // Second image: three bands, each with a narrow region from 50 to 59 and a
                        // wider one from 59 to 94.
                        hitboxes2.AddHitbox(50, 314, 59, 354, 1.00);
                        hitboxes2.AddHitbox(59, 314, 94, 354, 1.00);

                        hitboxes2.AddHitbox(50, 388, 59, 428, 1.00);
                        hitboxes2.AddHitbox(59, 388, 94, 428, 1.02);

                        hitboxes2.AddHitbox(50, 460, 59, 500, 1.00);
                        hitboxes2.AddHitbox(59, 460, 94, 500, 1.05);
                    }
                    else if (production_set == CommonTypesDefinitions.M_PARAWEB)
                    {
                        // Same columns and values as the first image of the branch above, with
                        // band edges a few units different.
                        hitboxes.AddHitbox(49, 48, 63, 77, 1.00);
                        hitboxes.AddHitbox(63, 48, 76, 77, 1.00);
                        hitboxes.AddHitbox(76, 48, 90, 77, 1.01);

                        hitboxes.AddHitbox(49, 101, 63, 129, 1.00);
                        hitboxes.AddHitbox(63, 101, 76, 129, 1.00);
                        hitboxes.AddHitbox(76, 101, 90, 129, 1.01);

                        hitboxes.AddHitbox(49, 152, 63, 178, 1.01);
                        hitboxes.AddHitbox(63, 152, 76, 178, 1.01);
                        hitboxes.AddHitbox(76, 152, 90, 178, 1.02);

                        hitboxes.AddHitbox(49, 212, 63, 240, 1.02);
                        hitboxes.AddHitbox(63, 212, 76, 240, 1.03);
                        hitboxes.AddHitbox(76, 212, 90, 240, 1.06);

                        hitboxes.AddHitbox(49, 261, 63, 290, 1.03);
                        hitboxes.AddHitbox(63, 261, 76, 290, 1.05);
                        hitboxes.AddHitbox(76, 261, 90, 290, 1.10);

                        hitboxes.AddHitbox(49, 315, 63, 344, 1.07);
                        hitboxes.AddHitbox(63, 315, 76, 344, 1.09);
                        hitboxes.AddHitbox(76, 315, 90, 344, 1.14);

                        hitboxes.AddHitbox(49, 375, 63, 403, 1.03);
                        hitboxes.AddHitbox(63, 375, 76, 403, 1.07);
                        hitboxes.AddHitbox(76, 375, 90, 403, 1.15);

                        hitboxes.AddHitbox(49, 425, 63, 455, 1.05);
                        hitboxes.AddHitbox(63, 425, 76, 455, 1.09);
                        hitboxes.AddHitbox(76, 425, 90, 455, 1.17);

                        hitboxes.AddHitbox(49, 478, 63, 506, 1.12);
                        hitboxes.AddHitbox(63, 478, 76, 506, 1.15);
                        hitboxes.AddHitbox(76, 478, 90, 506, 1.25);

                        // Two touching regions on the second image.
                        hitboxes2.AddHitbox(28, 432, 47, 476, 1.00);
                        hitboxes2.AddHitbox(47, 432, 71, 476, 1.05);

                    }
                    else if (production_set == CommonTypesDefinitions.M_TERRAMESH)
                    {
                        // One region per image, so FactorCH can only become 1.04 and FactorFS only
                        // 1.05. With FactorRFW at 1, CalcFactor then becomes 1.092.
                        hitboxes.AddHitbox(46, 373, 61, 413, 1.04);
                        hitboxes2.AddHitbox(43, 263, 57, 302, 1.05);
                    }
                    else if (production_set == CommonTypesDefinitions.HUESKER_STABILENKA ||
                             production_set == CommonTypesDefinitions.HUESKER_STABILENKA_X)
                    {

                        // Fifteen regions in one band on the first image. The second image below
                        // also has fifteen regions in one band.
                        hitboxes.AddHitbox(51, 410, 68, 445, 1.00);
                        hitboxes.AddHitbox(74, 410, 90, 445, 1.01);
                        hitboxes.AddHitbox(96, 410, 112, 445, 1.01);
                        hitboxes.AddHitbox(117, 410, 134, 445, 1.00);
                        hitboxes.AddHitbox(141, 410, 157, 445, 1.01);
                        hitboxes.AddHitbox(163, 410, 179, 445, 1.03);
                        hitboxes.AddHitbox(185, 410, 202, 445, 1.01);
                        hitboxes.AddHitbox(208, 410, 224, 445, 1.03);
                        hitboxes.AddHitbox(230, 410, 246, 445, 1.07);
                        hitboxes.AddHitbox(253, 410, 269, 445, 1.01);
                        hitboxes.AddHitbox(275, 410, 291, 445, 1.07);
                        hitboxes.AddHitbox(298, 410, 314, 445, 1.16);
                        hitboxes.AddHitbox(320, 410, 337, 445, 1.02);
                        hitboxes.AddHitbox(343, 410, 359, 445, 1.16);
                        hitboxes.AddHitbox(365, 410, 381, 445, 1.38);

                        hitboxes2.AddHitbox(62, 448, 76, 480, 1.00);
                        hitboxes2.AddHitbox(81, 448, 96, 480, 1.00);
                        hitboxes2.AddHitbox(100, 448, 114, 480, 1.01);
                        hitboxes2.AddHitbox(120, 448, 134, 480, 1.00);
                        hitboxes2.AddHitbox(139, 448, 153, 480, 1.01);
                        hitboxes2.AddHitbox(159, 448, 173, 480, 1.02);
                        hitboxes2.AddHitbox(179, 448, 193, 480, 1.00);
                        hitboxes2.AddHitbox(198, 448, 212, 480, 1.02);
                        hitboxes2.AddHitbox(218, 448, 232, 480, 1.03);
                        hitboxes2.AddHitbox(236, 448, 251, 480, 1.00);
                        hitboxes2.AddHitbox(255, 448, 270, 480, 1.03);
                        hitboxes2.AddHitbox(274, 448, 289, 480, 1.07);
                        hitboxes2.AddHitbox(295, 448, 309, 480, 1.01);
                        hitboxes2.AddHitbox(314, 448, 328, 480, 1.07);
                        hitboxes2.AddHitbox(334, 448, 348, 480, 1.17);

                    }
                    else if (production_set == CommonTypesDefinitions.HUESKER_FORTRAC_T)
                    {
                        // Two regions on each image with nearly the same coordinates. Each set is
                        // tested against its own image, so the close overlap in numbers does not
                        // matter.
                        hitboxes.AddHitbox(42, 365, 65, 411, 1.03);
                        hitboxes.AddHitbox(76, 365, 99, 411, 1.06);
                        hitboxes2.AddHitbox(43, 370, 67, 415, 1.07);
                        hitboxes2.AddHitbox(76, 370, 99, 415, 1.11);
                    }
                    else if (production_set == CommonTypesDefinitions.HUESKER_FORTRAC_MDT)
                    {

                        // Only the second image has regions here. Clicks on the first image change
                        // nothing, and FactorCH keeps the factor passed to the constructor.
                        // image_dictionary likewise has only the b image for this production, so
                        // the first image shows the default file.
                        hitboxes2.AddHitbox(24, 411, 40, 443, 1.04);
                        hitboxes2.AddHitbox(46, 411, 59, 443, 1.00);
                        hitboxes2.AddHitbox(64, 411, 80, 443, 1.04);
                        hitboxes2.AddHitbox(85, 411, 100, 443, 1.26);
                        hitboxes2.AddHitbox(105, 411, 121, 443, 1.00);
                        hitboxes2.AddHitbox(126, 411, 141, 443, 1.26);


                    }
                    else if (production_set == CommonTypesDefinitions.ENKA_ENKAGRID)
                    {
                        // Five regions on the first image and two on the second.
                        hitboxes.AddHitbox(23, 444, 36, 469, 1.10);
                        hitboxes.AddHitbox(40, 444, 54, 469, 1.00);
                        hitboxes.AddHitbox(59, 444, 72, 469, 1.10);
                        hitboxes.AddHitbox(77, 444, 90, 469, 1.16);
                        hitboxes.AddHitbox(95, 444, 108, 469, 1.34);

                        hitboxes2.AddHitbox(46, 463, 70, 511, 1.02);
                        hitboxes2.AddHitbox(80, 463, 106, 511, 1.09);
                    }
                    else if (production_set == CommonTypesDefinitions.GEOSINTEX_EDILGRID)
                    {
                        // The second image uses the same coordinates as the second image of the
                        // branch above, with a first value of 1.05 instead of 1.02.
                        hitboxes.AddHitbox(44, 466, 65, 513, 1.08);
                        hitboxes.AddHitbox(77, 466, 100, 513, 1.17);

                        hitboxes2.AddHitbox(46, 463, 70, 511, 1.05);
                        hitboxes2.AddHitbox(80, 463, 106, 511, 1.09);
                    }
                    else if (production_set == CommonTypesDefinitions.NAUE_SECUGRID)
                    {
                        // Three columns by five bands on the first image, each region only a few
                        // units wide. Three more regions on the second image follow.
                        hitboxes.AddHitbox(17, 44, 21, 54, 1.04);
                        hitboxes.AddHitbox(24, 44, 29, 54, 1.07);
                        hitboxes.AddHitbox(31, 44, 36, 54, 1.10);

                        hitboxes.AddHitbox(17, 79, 21, 90, 1.00);
                        hitboxes.AddHitbox(24, 79, 29, 90, 1.00);
                        hitboxes.AddHitbox(31, 79, 36, 90, 1.01);

                        hitboxes.AddHitbox(17, 112, 21, 123, 1.01);
                        hitboxes.AddHitbox(24, 112, 29, 123, 1.01);
                        hitboxes.AddHitbox(31, 112, 36, 123, 1.02);

                        hitboxes.AddHitbox(17, 147, 21, 158, 1.01);
                        hitboxes.AddHitbox(24, 147, 29, 158, 1.03);
                        hitboxes.AddHitbox(31, 147, 36, 158, 1.06);

                        hitboxes.AddHitbox(17, 184, 21, 195, 1.01);
                        hitboxes.AddHitbox(24, 184, 29, 195, 1.11);
                        hitboxes.AddHitbox(31, 184, 36, 195, 1.21);

                        hitboxes2.AddHitbox(12, 187, 17, 198, 1.01);
                        hitboxes2.AddHitbox(19, 187, 25, 198, 1.03);
                        hitboxes2.AddHitbox(28, 187, 34, 198, 1.05);
                    }
                    else if(production_set == CommonTypesDefinitions.NAUE_SECUGRID_HS)
                    {
                        // Two bands of three regions on each image.
                        hitboxes.AddHitbox(24, 110, 30, 123, 1.01);
                        hitboxes.AddHitbox(34, 110, 40, 123, 1.06);
                        hitboxes.AddHitbox(44, 110, 50, 123, 1.09);

                        hitboxes.AddHitbox(24, 171, 30, 186, 1.01);
                        hitboxes.AddHitbox(34, 171, 40, 186, 1.14);
                        hitboxes.AddHitbox(44, 171, 50, 186, 1.32);

                        hitboxes2.AddHitbox(27, 103, 33, 118, 1.00);
                        hitboxes2.AddHitbox(37, 103, 44, 118, 1.00);
                        hitboxes2.AddHitbox(48, 103, 55, 118, 1.05);

                        hitboxes2.AddHitbox(27, 169, 33, 184, 1.01);
                        hitboxes2.AddHitbox(37, 169, 44, 184, 1.04);
                        hitboxes2.AddHitbox(48, 169, 55, 184, 1.07);
                    }
                    else if (production_set == CommonTypesDefinitions.GEOMATRIX_FORTEX ||
                             production_set == CommonTypesDefinitions.GEOMATRIX_FORTGRID)
                    {
                        // Only the second image has regions for these two grouped productions, so
                        // FactorCH keeps the constructor's factor, as in the single-image branch
                        // above.
                        hitboxes2.AddHitbox(20, 168, 30, 190, 1.30);
                        hitboxes2.AddHitbox(35, 168, 46, 190, 1.15);
                        hitboxes2.AddHitbox(51, 168, 62, 190, 1.30);
                    }
                    break;
            }
        }
        /// <summary>
        /// Registers the fallback regions. They are in window coordinates because Factor_MouseMove
        /// tests positions relative to the window. Each value is taken from the static fields, so
        /// the tooltips match the MouseLeftButtonUp handlers. Any other type adds nothing.
        /// </summary>
        private void SetupDefaultHitboxes(CommonTypesDefinitions.ReductionFactor factor_type)
        {
            switch (factor_type)
            {
                case CommonTypesDefinitions.ReductionFactor.CREEP:
                    // Three creep regions in one band. From left to right they hold the small, mid
                    // and large creep values: 2.05, 4.50 and 3.8.
                    hitboxes.AddHitbox(35, 376, 48, 415, SMALL_CREEP_VALUE);
                    hitboxes.AddHitbox(50, 376, 70, 415, MID_CREEP_VALUE);
                    hitboxes.AddHitbox(77, 376, 92, 415, LARGE_CREEP_VALUE);
                    break;
                case CommonTypesDefinitions.ReductionFactor.INSTALLATION:
                    // First of two rows of seven installation regions with matching column edges.
                    // VALUE1 appears in both of the first two columns.
                    hitboxes.AddHitbox(66, 288, 80, 342, INSTALLATION_VALUE1);
                    hitboxes.AddHitbox(86, 288, 103, 342, INSTALLATION_VALUE1);
                    hitboxes.AddHitbox(109, 288, 125, 342, INSTALLATION_VALUE3);
                    hitboxes.AddHitbox(131, 288, 146, 342, INSTALLATION_VALUE4);
                    hitboxes.AddHitbox(153, 288, 168, 342, INSTALLATION_VALUE5);
                    hitboxes.AddHitbox(176, 288, 190, 342, INSTALLATION_VALUE6);
                    hitboxes.AddHitbox(197, 288, 213, 342, INSTALLATION_VALUE7);
                    // Second row: VALUE8 appears in the first two columns and VALUE12 in the fifth
                    // and sixth, matching the handlers that reuse those fields.
                    hitboxes.AddHitbox(66, 427, 80, 482, INSTALLATION_VALUE8);
                    hitboxes.AddHitbox(86, 427, 103, 482, INSTALLATION_VALUE8);
                    hitboxes.AddHitbox(109, 427, 125, 482, INSTALLATION_VALUE10);
                    hitboxes.AddHitbox(131, 427, 146, 482, INSTALLATION_VALUE11);
                    hitboxes.AddHitbox(153, 427, 168, 482, INSTALLATION_VALUE12);
                    hitboxes.AddHitbox(176, 427, 190, 482, INSTALLATION_VALUE12);
                    hitboxes.AddHitbox(197, 427, 213, 482, INSTALLATION_VALUE14);
                    break;
                case CommonTypesDefinitions.ReductionFactor.DETERIORATION:
                    // A single region for the one default deterioration value.
                    hitboxes.AddHitbox(32, 365, 55, 411, DETERIORATION_VALUE);
                    break;
                case CommonTypesDefinitions.ReductionFactor.FACTOR_OF_SAFETY:
                    // Three regions from left to right: 1.3, 1.5 and 2.0.
                    hitboxes.AddHitbox(50, 438, 65, 460, MINIMAL_VALUE);
                    hitboxes.AddHitbox(70, 438, 85, 460, MEDIUM_VALUE);
                    hitboxes.AddHitbox(93, 438, 108, 460, LARGE_VALUE);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Sets Factor directly, not FactorCH, so CalcFactor is not recomputed. The same holds for
        /// every handler below.
        /// </summary>
        private void LargeFactorSafety_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = LARGE_VALUE;
        }

        private void MediumFactorSafety_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = MEDIUM_VALUE;
        }

        private void SmallestFactorSafety_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = MINIMAL_VALUE;
        }

        /// <summary>
        /// The only default deterioration choice. Its value matches the single region added in
        /// SetupDefaultHitboxes.
        /// </summary>
        private void DeteriorationFactor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = DETERIORATION_VALUE;
        }

        /// <summary>
        /// The installation handlers map position n to INSTALLATION_VALUEn wherever such a field
        /// exists.
        /// </summary>
        private void InstallationValue1Factor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = INSTALLATION_VALUE1;
        }

        /// <summary>
        /// There is no INSTALLATION_VALUE2, so the second position reuses VALUE1, matching the two
        /// regions that share it.
        /// </summary>
        private void InstallationValue2Factor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = INSTALLATION_VALUE1;
        }

        private void InstallationValue3Factor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = INSTALLATION_VALUE3;
        }

        private void InstallationValue4Factor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = INSTALLATION_VALUE4;
        }

        private void InstallationValue5Factor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = INSTALLATION_VALUE5;
        }

        private void InstallationValue6Factor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = INSTALLATION_VALUE6;
        }

        private void InstallationValue7Factor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = INSTALLATION_VALUE7;
        }

        private void InstallationValue8Factor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = INSTALLATION_VALUE8;
        }

        /// <summary>
        /// Reuses VALUE8, like the region next to it in the second row.
        /// </summary>
        private void InstallationValue9Factor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = INSTALLATION_VALUE8;
        }

        private void InstallationValue10Factor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = INSTALLATION_VALUE10;
        }

        private void InstallationValue11Factor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = INSTALLATION_VALUE11;
        }

        private void InstallationValue12Factor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = INSTALLATION_VALUE12;
        }

        /// <summary>
        /// Reuses VALUE12, like the region next to it in the second row.
        /// </summary>
        private void InstallationValue13Factor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = INSTALLATION_VALUE12;
        }

        private void InstallationValue14Factor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = INSTALLATION_VALUE14;
        }

        /// <summary>
        /// The three creep handlers set 2.05, 4.50 and 3.8 in the order small, medium, large.
        /// </summary>
        private void CreepSmallFactor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = SMALL_CREEP_VALUE;
        }

        private void CreepMediumFactor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = MID_CREEP_VALUE;
        }

        private void CreepLargeFactor_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Factor = LARGE_CREEP_VALUE;
        }
    }
}
