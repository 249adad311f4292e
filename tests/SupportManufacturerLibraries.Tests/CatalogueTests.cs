/*
 * Reads every product row of the shipped catalogues through each template's fromCsv and
 * spot-checks converted values, then checks that dot decimals still parse under a comma culture.
 * The first test maps each file name to the parser for its kind, parses all rows past the header,
 * and checks the first product of several files. The second test switches the thread culture to
 * de-DE and puts the old one back in a finally block, so later tests on the thread are unaffected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using LORRAVIA;
using LORRAVIA.Manufacturer.SupportLibraries;
using Xunit;

namespace SupportManufacturerLibraries.Tests
{
    public class CatalogueTests
    {
        /// <summary>
        /// These Units objects set only the unit system, and the templates convert catalogue values
        /// into that system.
        /// </summary>
        private static readonly Units SI = TestRows.Of(Units.UnitSystem.SI);
        private static readonly Units USCS = TestRows.Of(Units.UnitSystem.USCS);

        [Fact]
        public void EveryShippedRowIsReadIntoAProductWithConvertedValues()
        {
            // One template class reads two catalogues in several entries, and the bool argument
            // tells the two apart. For example, true reads the tieback file and false reads the
            // dowels file.
            Dictionary<string, Func<string, object>> catalogues = new Dictionary<string, Func<string, object>>
            {
                { "Cable Bolt Properties.csv", v => CableBoltPropertiesLibraryTemplate.fromCsv(v, USCS) },
                { "End Anchored Properties.csv", v => EndAnchoredPropertiesLibraryTemplate.fromCsv(v, SI) },
                { "Grouted Tieback Properties.csv", v => GroutedTiebackFullyBondedPropertiesLibraryTemplate.fromCsv(v, true, SI) },
                { "Grouted Dowels_Fully Bonded Properties.csv", v => GroutedTiebackFullyBondedPropertiesLibraryTemplate.fromCsv(v, false, SI) },
                { "Soil Nail Properties (with Nut and Bearing Plate).csv", v => GroutedTiebackSoilNailPropertiesLibraryTemplate.fromCsv(v, true, SI) },
                { "Grouted Tiebacks Properties (with Nuts and Bearing Plates).csv", v => GroutedTiebackSoilNailPropertiesLibraryTemplate.fromCsv(v, false, SI) },
                { "Swellex Properties.csv", v => SwellexSplitPropertiesLibraryTemplate.fromCsv(v, true, SI) },
                { "Split Set Properties.csv", v => SwellexSplitPropertiesLibraryTemplate.fromCsv(v, false, SI) },
                { "Geosynthetic Properties.csv", v => GeosyntheticPropertiesLibraryTemplate.fromCsv(v, SI) },
                { "Nut Properties.csv", v => NutPropertiesLibraryTemplate.fromCsv(v) },
                { "Bond Stress.csv", v => BondStrengthPropertiesLibraryTemplate.fromCsv(v) },
                { "Split Set Bond Strength.csv", v => SplitBondPropertiesLibraryTemplate.fromCsv(v) },
                { "Swellex Bond Strength.csv", v => SwellexBondPropertiesLibraryTemplate.fromCsv(v) },
                { "Master.csv", v => EnabledManufacturersLibraryTemplate.fromCsv(v) }
            };
            // ToArray parses every row at this point, so a row that throws fails the test here,
            // before any assertion runs.
            Dictionary<string, object[]> products = catalogues.ToDictionary(c => c.Key, c => TestRows.Shipped(c.Key).Select(c.Value).ToArray());

            Assert.All(products, p => Assert.All(p.Value, Assert.NotNull));
            // This cable bolt is read into a USCS project while the others are read into SI, so
            // this value is in inches.
            Assert.Equal("0.598", ((CableBoltPropertiesLibraryTemplate)products["Cable Bolt Properties.csv"][0]).CableDiameter);
            EndAnchoredPropertiesLibraryTemplate endAnchored = (EndAnchoredPropertiesLibraryTemplate)products["End Anchored Properties.csv"][0];
            Assert.Equal("19.05", endAnchored.OuterDiameter);
            Assert.Equal("117.4", endAnchored.AnchorCapacity);
            // A 34-column row with "-" in column 16 keeps the dash as its capacity instead of
            // converting it.
            Assert.Equal("-", EndAnchoredPropertiesLibraryTemplate.fromCsv(TestRows.Row(34, new Dictionary<int, string> { { 0, "ea-1" }, { 16, "-" } }), SI).AnchorCapacity);
            Assert.Equal("https://www.dywidag-systems.com", endAnchored.ReferenceHyperlink);
            Assert.Equal("25.4", ((GroutedTiebackFullyBondedPropertiesLibraryTemplate)products["Grouted Tieback Properties.csv"][0]).BoltDiameter);
            Assert.Equal("160.136", ((GroutedTiebackFullyBondedPropertiesLibraryTemplate)products["Grouted Dowels_Fully Bonded Properties.csv"][0]).Capacity);
            GroutedTiebackSoilNailPropertiesLibraryTemplate nail = (GroutedTiebackSoilNailPropertiesLibraryTemplate)products["Soil Nail Properties (with Nut and Bearing Plate).csv"][0];
            // NutCapacity is a double, unlike the string fields compared above.
            Assert.Equal(351.41, nail.NutCapacity);
            Assert.Equal("-", nail.InnerDiameter);
            Assert.Equal("107.873", ((SwellexSplitPropertiesLibraryTemplate)products["Swellex Properties.csv"][0]).Capacity);
            Assert.Equal(50.057, ((GeosyntheticPropertiesLibraryTemplate)products["Geosynthetic Properties.csv"][0]).TensileStrength);
        }

        [Fact]
        public void DotDecimalsOfTheCataloguesAndLibrariesAreReadAsSuchUnderACommaCulture()
        {
            // The culture is saved so the finally block can restore it.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal mark and a dot as its group mark.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // "150" has no decimal part, so this check holds under any culture.
                Assert.Equal("150", SwellexBondPropertiesLibraryTemplate.fromCsv(TestRows.Shipped("Swellex Bond Strength.csv")[0]).Strength);
                // Under de-DE, double.Parse reads "19.05" as 1905. The check passes only if
                // OuterDiameter is written in the current culture, as "19,05", and then parsed
                // back.
                Assert.Equal(19.05, double.Parse(EndAnchoredPropertiesLibraryTemplate.fromCsv(TestRows.Shipped("End Anchored Properties.csv")[0], SI).OuterDiameter));
                // The user-defined line uses commas to separate fields, so a comma cannot also be
                // its decimal mark, and 1.1 has to be read with a dot.
                Assert.Equal(1.1, UserDefinedGeosyntheticPropertiesTemplate.fromCsv("Acme,Set 1,Type 1,40,1.1,1.1,1.1,1.5", "library.csv").Creep);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
