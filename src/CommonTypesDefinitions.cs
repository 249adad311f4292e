/*
 * Shared constants for the manufacturer libraries: the separator characters used to split data
 * lines, rounding precision, placeholder text for absent values, manufacturer and product-line
 * names, and the warning notes shown with reduction factors. The two isEmpty helpers treat the "-"
 * placeholder and the "None" selection text as absent, so callers can test for both at once. The
 * dictionary and list properties build a new collection from the name constants on every read. As
 * a result, every key is the exact concatenation of those strings, and a caller that changes a
 * returned collection does not affect later reads. CheckAndGetManufacturers hands the
 * enabled-manufacturer question to that library.
 */
using System.Collections.Generic;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    /// <summary>
    /// All members are static, so nothing here needs an instance; only NONE_SELECTED is a
    /// compile-time constant, and the rest are fields that any caller can reassign at run time.
    /// </summary>
    public class CommonTypesDefinitions
    {
        public static string SEPARATOR = " - ";
        /// <summary>
        /// The end-anchored template passes this to Math.Round as its digits argument, which counts
        /// decimal places: 12.34567 becomes 12.346.
        /// </summary>
        public static int SIGFIGS = 3;
        public static int MOD_SIGFIGS = 5;
        /// <summary>
        /// The end-anchored data file is split on SEMICOLON_SPLIT, not on this comma.
        /// </summary>
        public static char CSVSPLIT = ',';
        public static char SEMICOLON_SPLIT = ';';
        /// <summary>
        /// Placeholder for an absent value in data rows; the template constructor stores a field
        /// equal to it as is instead of parsing it as a number.
        /// </summary>
        public static string EMPTY_VALUE = "-";
        public static int COMMON_TYPE_SPLIT_NUMBER = 3;
        public static int CABLE_DESIGNATION_HEIGHT = 226;
        /// <summary>
        /// Being const, this value is compiled into calling code, while every other value here is
        /// read from a static field at run time.
        /// </summary>
        public const string NONE_SELECTED = "None";
        public static char TAB_SPLIT = '\t';
        /// <summary>
        /// Returns true for null, "-" and "None", but false for an empty string, so "" gives false.
        /// The comparison is ordinal and case-sensitive, so "none" also gives false.
        /// </summary>
        public static bool isEmptyValueOrNull(string value)
        {
            if (value == null)
                return true;
            if (value == EMPTY_VALUE)
                return true;
            if (value == NONE_SELECTED)
                return true;

            return false;
        }
        /// <summary>
        /// The same as isEmptyValueOrNull, except that "" also returns true; whitespace such as " "
        /// still returns false. Testing null last is fine, because == against a string never
        /// dereferences value.
        /// </summary>
        public static bool isEmptyValueOrEmptyStringOrNull(string value)
        {
            if (value == "")
                return true;
            if (value == EMPTY_VALUE)
                return true;
            if (value == NONE_SELECTED)
                return true;
            if (value == null)
                return true;

            return false;
        }
        #region Geosynthetic Manufacturer Common Variables
        /// <summary>
        /// These defaults are doubles while MIN_FACTOR_VALUE and MAX_FACTOR_VALUE are decimals, and
        /// C# has no implicit conversion from double to decimal, so code comparing them needs an
        /// explicit cast.
        /// </summary>
        public static double DEFAULT_FACTOR = 1.1;
        public static double DEFAULT_WEATHER_FACTOR = 1;
        public static double DEFAULT_CONNECTIONS = 1;
        /// <summary>
        /// These four labels contain a literal %u token that nothing in this class replaces.
        /// </summary>
        public static string MIN_TENS_STRENGTH_ACTIVE = "Minimum Al. Tensile Strength (%u):";
        public static string MIN_TENS_STRENGTH_PASSIVE = "Minimum LTDS Tensile Strength (%u):";
        public static string MAX_TENS_STRENGTH_ACTIVE = "Maximum Al. Tensile Strength (%u):";
        public static string MAX_TENS_STRENGTH_PASSIVE = "Maximum LTDS Tensile Strength (%u):";
        /// <summary>
        /// Each product line has a current name and an _OLD variant; only the current names appear
        /// in the keys of GeosyntheticImageDictionary and GeosyntheticWarnings.
        /// </summary>
        public static string TENSAR_BX = "Tensar BX (Americas)";
        public static string TENSAR_BX_OLD = "Tensar BX";
        public static string TENSAR_OLD = "Tensar International";
        public static string TENSAR = "Tensar";
        public static string TENSAR_RE = "Tensar RE (Africa, Asia, Australia, Europe)";
        public static string TENSAR_RE_OLD = "Tensar RE";
        public static string TENSAR_UX = "Tensar UX (Americas)";
        public static string TENSAR_UX_OLD = "Tensar UX";
        public static string MACCAFERRI = "Maccaferri";
        public static string TENCATE = "TenCate";
        public static string SYNTEEN = "Synteen";
        /// <summary>
        /// Each warning text begins with an asterisk. GeosyntheticWarnings maps them to
        /// manufacturers, and one text can serve several manufacturers.
        /// </summary>
        public static string TENCATE_WARNING = "*Reduction factors are for a 75 year design life, design temperature 20°C, 4<pH<9 and sandy with gravel soil type.";
        public static string ACE = "ACE Geosynthetics";
        public static string WAVIN = "Wavin";
        public static string ACE_WARNING = "*Reduction factors are for a 120 year design life, design temperature 20°C, and sandy gravel soil type.";
        public static string MACCAFERRI_WARNING = "*Reduction factors are for a 60 year design life, design temperature 20°C, 4<pH<9 and silty sand soil type.";
        public static string TENSAR_BX_WARNING = "*For Tensar BX, cross-machine strength is used.";
        public static string TENSAR_UX_WARNING = "*Reduction factors are for a 75 year design life and a maximum particle size of 0.75 inches.";
        public static string TENSAR_RE_WARNING = "*Reduction factors are for a design temperature of 20°C and a maximum particle size of <37.5mm.";
        public static string GEOMATRIX_WARNING = "*Reduction factors are for a 75 year design life, design temperature 20°C, 3<pH<5 and silty sand soil type.";
        public static string SYNTEEN_WARNING = "*Reduction factors are for a 75 year design life, 5<pH<8 and silty sand soil type.";

        /// <summary>
        /// The first four members carry a Description attribute with display text; RCH and FS carry
        /// none, so code that reads the attribute finds nothing for those two.
        /// </summary>
        public enum ReductionFactor
        {
            [System.ComponentModel.Description("Creep")]
            CREEP,
            [System.ComponentModel.Description("Installation")]
            INSTALLATION,
            [System.ComponentModel.Description("Deterioration")]
            DETERIORATION,
            [System.ComponentModel.Description("Factor of Service")]
            FACTOR_OF_SAFETY,
            RCH,
            FS,
        };
        /// <summary>
        /// These product-line names are appended to MACCAFERRI to form image keys, and they also
        /// appear on their own in the deterioration-factor list.
        /// </summary>
        public static string M_PARALINK = "Paralink";
        public static string M_PARAGRID = "Paragrid";
        public static string M_PARAWEB = "Paraweb";
        public static string M_TERRAMESH = "Terramesh";

        public static string TENCATE_MIRAGRID_XT = "Miragrid XT Geogrids (Americas)";
        public static string HUESKER = "Huesker Synthetics";
        public static string HUESKER_BASETRAC = "Basetrac";
        public static string HUESKER_FORTRAC_R = "Fortrac R";
        public static string HUESKER_FORTRAC_T = "Fortrac T";
        public static string HUESKER_FORTRAC_MDT = "Fortrac MDT";
        public static string HUESKER_STABILENKA = "Stabilenka";
        public static string HUESKER_STABILENKA_X = "Stabilenka Xtreme";

        public static string GEOSINTEX_EDILGRID = "Edilgrid";
        public static string GEOSINTEX = "Geosintex";

        public static string GEOMATRIX = "Geomatrix";

        public static string ENKA_ENKAGRID = "Enkagrid";
        public static string ENKA_SOLUTIONS = "Enka Solutions";

        public static string NAUE = "Naue";
        public static string NAUE_SECUGRID = "Secugrid";
        public static string NAUE_SECUGRID_HS = "Secugrid HS";

        public static string GEOMATRIX_FORTEX = "Fortex";
        public static string GEOMATRIX_FORTGRID = "Fortgrid";

        public static string SYNTEEN_UNIAXIAL = "SF Uniaxial Geogrid";

        public static Dictionary<string, string> GeosyntheticImageDictionary
        {
            get
            {
                // Each key is manufacturer text joined to product text with no separator, e.g.
                // HUESKER + HUESKER_BASETRAC. Some keys also append a grade as a third part, e.g.
                // NAUE + NAUE_SECUGRID + a grade string. A lookup must rebuild the key the same
                // way, or it will not match. Several keys share one image file. The collection
                // initializer calls Add for each entry, so a repeated key would throw
                // ArgumentException on every read of this property.
                return new Dictionary<string, string>
                {
                    {TENSAR + TENSAR_RE, "Tensar_RE.png"},
                    {TENSAR + TENSAR_BX, "Tensar_BX.png"},
                    {TENSAR + TENSAR_UX, "Tensar_UX_(MSE).png"},
                    {MACCAFERRI + M_PARAGRID, "Paragrid.png"},
                    {MACCAFERRI + M_PARALINK, "Paralink.png"},
                    {MACCAFERRI + M_PARAWEB, "paraweb.jpg"},
                    {MACCAFERRI + M_TERRAMESH, "Terramesh.png"},

                    {TENCATE + "Miragrid GX Geogrids (Europe and Asia)", "Miragrid XT.png"},
                    {TENCATE + TENCATE_MIRAGRID_XT, "Miragrid XT.png"},
                    {TENCATE + "Mirafi PET Geotextiles (Asia)", "Mirafi RSi.png"},

                    {HUESKER + HUESKER_FORTRAC_T, "Fortrac T.png" },
                    {HUESKER + HUESKER_FORTRAC_MDT, "Fortrac MPT.png" },
                    {HUESKER + "Fortrac", "Fortrac R.png"},
                    {HUESKER + HUESKER_FORTRAC_R, "Fortrac R.png"},
                    {HUESKER + "Fortrac 3D", "Fortrac 3D.png"},
                    {HUESKER + HUESKER_STABILENKA, "Stabilenka.png"},
                    {HUESKER + HUESKER_STABILENKA_X, "Stabilenka-Xtreme.png"},
                    {HUESKER + HUESKER_BASETRAC, "Basetrac.png"},

                    {NAUE + NAUE_SECUGRID, "Secugrid PET.png"},

                    {ACE + "ACEGrid", "ACEGrid.png"},
                    {SYNTEEN + "SF Geogrid", "SF Geogrid.jpg"},
                    {ENKA_SOLUTIONS + ENKA_ENKAGRID, "Enkagrid.png"},
                    {"BOSTD Geosynthetics" + "E'Grid R", "E'Grid.png"},
                    {"TechFab India Industries Ltd." + "Techgrid", "Techgrid.png"},
                    {"TaMa Med" + "XGrid", "XGrid.png"},

                    {"Vigano Pavitex" + "Pavirock", "Pavirock.png"},
                    {"Edilfloor" + GEOSINTEX_EDILGRID, "Edilgrid.png"},
                    {GEOSINTEX + GEOSINTEX_EDILGRID, "Edilgrid.png"},

                    {WAVIN + "Woven Geotextiles", "Wavin_Woven.png"},
                    {WAVIN + "Uniaxial Geogrid", "Wavin_Uniaxial.png"},
                    {WAVIN + "Biaxial Geogrid", "Wavin_Biaxial.png"},

                    {NAUE + NAUE_SECUGRID + "Secugrid 30/30 Q6", "Naue-Secugrid-30-30-Q6.png"},
                    {NAUE + NAUE_SECUGRID + "Secugrid 40/40 Q6", "Naue-Secugrid-40-40-Q6.png"},
                    {NAUE + NAUE_SECUGRID + "Secugrid 60/60 Q6", "Naue-Secugrid-60-60-Q6.png"},
                    {NAUE + NAUE_SECUGRID + "Secugrid 40/20 R6", "Naue-Secugrid-40-20-R6.png"},
                    {NAUE + NAUE_SECUGRID + "Secugrid 80/20 R6", "Naue-Secugrid-80-20-R6.png"},
                    {NAUE + NAUE_SECUGRID + "Secugrid 120/40 R6", "Naue-Secugrid-120-40-R6.png"},
                    {NAUE + NAUE_SECUGRID + "Secugrid 150/40 R6", "Naue-Secugrid-150-40-R6.png"},
                    {NAUE + NAUE_SECUGRID + "Secugrid 200/40 R6", "Naue-Secugrid-200-40-R6.png"},
                    {NAUE + NAUE_SECUGRID + "Secugrid 400/40 R6", "Naue-Secugrid-400-40-R6.png"},
                    {NAUE + NAUE_SECUGRID + "Secugrid 500/40 R6", "Naue-Secugrid-500-40-R6.png"},

                    {NAUE + NAUE_SECUGRID_HS + "Secugrid HS 400/100 R6 LA", "Naue-Secugrid-HS-400-100-R6-LA.png"},
                    {NAUE + NAUE_SECUGRID_HS + "Secugrid HS 500/100 R6 LA", "Naue-Secugrid-HS-400-100-R6-LA.png"},
                    {NAUE + NAUE_SECUGRID_HS + "Secugrid HS 600/100 R6 LA", "Naue-Secugrid-HS-600-100-R6-LA.png"},
                    {NAUE + NAUE_SECUGRID_HS + "Secugrid HS 800/100 R6", "Naue-Secugrid-HS-800-1000-R6.png"},
                    {NAUE + NAUE_SECUGRID_HS + "Secugrid HS 1000/100 R6", "Naue-Secugrid-HS-1000-100-R6.png"},
                    {NAUE + NAUE_SECUGRID_HS + "Secugrid HS 1200/100 R6", "Naue-Secugrid-HS-1200-100-R6.png"},

                    {GEOMATRIX + GEOMATRIX_FORTEX, "Fortex.png"},
                    {GEOMATRIX + GEOMATRIX_FORTGRID, "Fortgrid.png"},

                    {SYNTEEN + SYNTEEN_UNIAXIAL + "Synteen SF20", "SynteenGeogrid20.png"},
                    {SYNTEEN + SYNTEEN_UNIAXIAL + "Synteen SF35", "SynteenGeogrid35.png"},
                    {SYNTEEN + SYNTEEN_UNIAXIAL + "Synteen SF55", "SynteenGeogrid55.png"},

                    {SYNTEEN + SYNTEEN_UNIAXIAL + "Synteen SF65", "SynteenGeogrid65_80.png"},
                    {SYNTEEN + SYNTEEN_UNIAXIAL + "Synteen SF80", "SynteenGeogrid65_80.png"},

                    {SYNTEEN + SYNTEEN_UNIAXIAL + "Synteen SF90", "SynteenGeogrid90.png"},

                    {SYNTEEN + SYNTEEN_UNIAXIAL + "Synteen SF95", "SynteenGeogrid95_110.png"},
                    {SYNTEEN + SYNTEEN_UNIAXIAL + "Synteen SF110", "SynteenGeogrid95_110.png"},

                    {SYNTEEN + SYNTEEN_UNIAXIAL + "Synteen SF180", "SynteenGeogrid180_190.png"},
                    {SYNTEEN + SYNTEEN_UNIAXIAL + "Synteen SF190", "SynteenGeogrid180_190.png"},

                    {SYNTEEN + SYNTEEN_UNIAXIAL + "Synteen SF350", "SynteenGeogrid350.png"},
                    {SYNTEEN + SYNTEEN_UNIAXIAL + "Synteen SR18", "SynteenGeogridSR18.png"},
                };
            }
        }
        #endregion
        public static decimal MIN_FACTOR_VALUE = 1;       //Minimum value able to be inputted for a factor
        public static decimal MAX_FACTOR_VALUE = 100;     //Maximum value able to be inputted for a factor

        /// <summary>
        /// A double step, whereas the MIN and MAX bounds above are decimals. Between 1 and 100 a
        /// step of 0.01 gives 9,901 reachable values.
        /// </summary>
        public static double FACTOR_INCREMENT = .01;

        /// <summary>
        /// The static InitializeLibrary call runs before a new instance is created and queried;
        /// GetManufacturerList in the end-anchored collection uses the same order.
        /// </summary>
        public static List<string> CheckAndGetManufacturers()
        {
            EnabledManufacturersCollection.InitializeLibrary();
            var manufacturers = new EnabledManufacturersCollection();
            return manufacturers.GetEnabledManufacturers();
        }

        /// <summary>
        /// Lists ten manufacturer names. This is a new list on each read, so changes a caller makes
        /// to it are not kept; SYNTEEN is not among the names.
        /// </summary>
        public static List<string> GeosyntheticCustomFactorManufacturers
        {
            get
            {
                return new List<string>
                {
                        MACCAFERRI,
                        HUESKER,
                        GEOSINTEX,
                        TENCATE,
                        TENSAR,
                        ENKA_SOLUTIONS,
                        ACE,
                        WAVIN,
                        NAUE,
                        GEOMATRIX
                };
            }
        }
        /// <summary>
        /// Unlike the list above, most entries are product-line names rather than manufacturer
        /// names; GEOMATRIX is the one manufacturer name. Lookups against it must pass the matching
        /// kind of string.
        /// </summary>
        public static List<string> GeosyntheticCustomDeteriorationFactorManufacturers
        {
            get
            {
                return new List<string>
                {
                    CommonTypesDefinitions.M_PARAWEB,
                    CommonTypesDefinitions.M_PARALINK,
                    CommonTypesDefinitions.M_PARAGRID,
                    CommonTypesDefinitions.M_TERRAMESH,
                    CommonTypesDefinitions.HUESKER_FORTRAC_MDT,
                    CommonTypesDefinitions.HUESKER_FORTRAC_R,
                    CommonTypesDefinitions.HUESKER_FORTRAC_T,
                    CommonTypesDefinitions.HUESKER_STABILENKA,
                    CommonTypesDefinitions.HUESKER_STABILENKA_X,
                    CommonTypesDefinitions.GEOSINTEX_EDILGRID,
                    CommonTypesDefinitions.ENKA_ENKAGRID,
                    CommonTypesDefinitions.NAUE_SECUGRID,
                    CommonTypesDefinitions.GEOMATRIX,
                };
            }
        }

        /// <summary>
        /// Keys are manufacturer names, except for the three TENSAR_ product strings, which stand
        /// in place of a plain TENSAR key. Because TENSAR itself has no entry, reading it with the
        /// indexer would throw KeyNotFoundException. WAVIN maps to an empty string, so it has an
        /// entry but no text to show.
        /// </summary>
        public static Dictionary<string, string> GeosyntheticWarnings
        {
            get
            {
                return new Dictionary<string, string>
                {
                    {MACCAFERRI, MACCAFERRI_WARNING },
                    {HUESKER, MACCAFERRI_WARNING },
                    {GEOSINTEX, MACCAFERRI_WARNING },
                    {ENKA_SOLUTIONS, MACCAFERRI_WARNING },
                    {ACE, ACE_WARNING },
                    {TENCATE, TENCATE_WARNING },
                    {WAVIN, "" },
                    {TENSAR_BX, TENSAR_BX_WARNING },
                    {TENSAR_RE, TENSAR_RE_WARNING },
                    {TENSAR_UX, TENSAR_UX_WARNING },
                    {NAUE, MACCAFERRI_WARNING },

                    {GEOMATRIX, GEOMATRIX_WARNING },
                    {SYNTEEN, SYNTEEN_WARNING },
                };
            }
        }
    }
}
