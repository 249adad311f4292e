/*
 * Defines a small display item that pairs a connection count with its text, and a user-defined
 * geosynthetic product. The product is built either by copying another template or from one CSV
 * line. fromCsv splits the line and checks that fields 3 through 7 parse as invariant-culture
 * numbers before passing them to the constructor. The constructor builds the GUID from the file
 * path and the first three fields. buildTree exposes the editable strength and the four reduction
 * factors as root nodes.
 */
using System;
using System.Globalization;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    /// <summary>
    /// A choice for a combo box: Name is the decimal text of the count (6 gives "6") and is shown,
    /// while Connections carries the number.
    /// </summary>
    public class ConnectionsDisplayProperty
    {
        public string Name { get; set; }
        public int Connections { get; set; }
        public ConnectionsDisplayProperty(int conn)
        {
            Name = conn.ToString();
            Connections = conn;
        }
    }

    public class UserDefinedGeosyntheticPropertiesTemplate : GeosyntheticPropertiesLibraryTemplate
    {
        /// <summary>
        /// Exposes TensileStrength for editing through the property tree; the setter writes only
        /// when the value actually differs.
        /// </summary>
        [DisplayProperty("Ultimate Tensile Strength", "[0,inf)", Unit.UnitType.TENSILE, nameof(EditableTensileStrength))]
        public double EditableTensileStrength
        {
            get => TensileStrength;
            set
            {
                if (TensileStrength != value)
                    TensileStrength = value;
            }
        }
        public UserDefinedGeosyntheticPropertiesTemplate(GeosyntheticPropertiesLibraryTemplate other)
            :base(other)
        {
            Filepath = other.Filepath;
        }
        public UserDefinedGeosyntheticPropertiesTemplate(string path, string manufacturer, string prod, string type, double tensile_strength, double creep, double installation, double deterioration, double fos)
        {
            // The identity comes from CreateGUID, so a product from file "lib.csv" named M, P, T
            // gets "lib.csv", "M", "P" and "T" joined by the CSV separator.
            GUID = CreateGUID(path, manufacturer, prod, type);
            Manufacturer = manufacturer;
            ProductionSet = prod;
            Type = type;
            TensileStrength = tensile_strength;
            Creep = creep;
            Installation = installation;
            Deterioration = deterioration;
            FactorOfSafety = fos;
            Filepath = path;

            // The entry is flagged as user-defined and its file path doubles as its reference.
            user_defined = true;
            Reference = Filepath;
        }

        public static UserDefinedGeosyntheticPropertiesTemplate fromCsv(string line, string path)
        {

            var parts = line.Split(CommonTypesDefinitions.CSVSPLIT);
            // Lines with fewer than eight fields give null; fields after index 7 are ignored.
            if (parts.Length >= 8)
            {
                // All five numeric fields are tried before any is converted, so one bad number
                // makes the whole line yield null instead of an exception from double.Parse.
                for (int i = 3; i < 8; ++i)
                {
                    if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                        return null;
                }

                return new UserDefinedGeosyntheticPropertiesTemplate(path, parts[0], parts[1], parts[2], double.Parse(parts[3], CultureInfo.InvariantCulture), double.Parse(parts[4], CultureInfo.InvariantCulture), double.Parse(parts[5], CultureInfo.InvariantCulture), double.Parse(parts[6], CultureInfo.InvariantCulture), double.Parse(parts[7], CultureInfo.InvariantCulture));
            }
            return null;
        }

        /// <summary>
        /// Two entries from the same file with the same manufacturer, set and type get the same
        /// GUID.
        /// </summary>
        public static string CreateGUID(string path, string manufacturer, string set, string type)
        {
            return path + CommonTypesDefinitions.CSVSPLIT + manufacturer + CommonTypesDefinitions.CSVSPLIT + set + CommonTypesDefinitions.CSVSPLIT + type;
        }

        /// <summary>
        /// The strength node uses the editable wrapper so it can be changed here; proj is not used.
        /// </summary>
        public override LORRAVIAPropertyTree buildTree(IStagedProject proj)
        {
            LORRAVIAPropertyTree tree = new LORRAVIAPropertyTree(this);
            tree.AddNodeToRoot(nameof(EditableTensileStrength));
            tree.AddNodeToRoot(nameof(Creep));
            tree.AddNodeToRoot(nameof(Installation));
            tree.AddNodeToRoot(nameof(Deterioration));
            tree.AddNodeToRoot(nameof(FactorOfSafety));

            return tree;
        }
    }
}
