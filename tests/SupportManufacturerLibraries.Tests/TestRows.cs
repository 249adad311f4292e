using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LORRAVIA;
using LORRAVIA.Manufacturer.SupportLibraries;

namespace SupportManufacturerLibraries.Tests
{
    /// <summary>
    /// Catalogue rows as the shipped files hold them, and a geosynthetic collection filled the way
    /// InitializeLibrary fills it (which names MessageBox and cannot run under Mono).
    /// </summary>
    internal static class TestRows
    {
        public static Units Of(Units.UnitSystem system)
        {
            return new Units { Unit_System = system };
        }

        /// <summary>
        /// A semicolon row of the given length with the given columns set; the others hold "-".
        /// </summary>
        public static string Row(int length, Dictionary<int, string> columns)
        {
            return string.Join(";", Enumerable.Range(0, length).Select(i => columns.ContainsKey(i) ? columns[i] : "-"));
        }

        /// <summary>
        /// The product rows of a catalogue shipped beside the module, without the header.
        /// </summary>
        public static string[] Shipped(string fileName)
        {
            string folder = Path.GetDirectoryName(typeof(CommonTypesDefinitions).Assembly.Location);
            return File.ReadAllLines(Path.Combine(folder, "Data", fileName)).Skip(1).ToArray();
        }

        /// <summary>
        /// Fills a collection's private list the way its InitializeLibrary does.
        /// </summary>
        public static TCollection Filled<TCollection, TTemplate>(IEnumerable<TTemplate> templates) where TCollection : new()
        {
            TCollection collection = new TCollection();
            typeof(TCollection).GetField("properties", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(collection, templates.ToList());
            return collection;
        }

        public static string ParawebRow(string guid, int connections, double strip)
        {
            return Row(33, new Dictionary<int, string>
            {
                { 0, guid }, { 1, "Maccaferri" }, { 2, "Paraweb" }, { 3, "Paraweb 2S" }, { 5, "1.5" }, { 7, "1.1" }, { 12, "1.2" },
                { 13, "1.3" }, { 14, connections.ToString() }, { 15, strip.ToString() }, { 17, "300" }, { 31, "Paraweb reference" }
            });
        }
    }

    internal class FilledGeosyntheticCollection : GeosyntheticPropertiesCollection
    {
        public FilledGeosyntheticCollection(IEnumerable<string> rows, Units units)
        {
            properties = rows.Select(v => GeosyntheticPropertiesLibraryTemplate.fromCsv(v, units)).ToList();
        }
    }
}
