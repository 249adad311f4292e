/*
 * Parses one built row per template into a project of a different unit system and checks the
 * converted strings. Columns holding "-" come through as dashes.
 */
using System.Collections.Generic;
using LORRAVIA;
using LORRAVIA.Manufacturer.SupportLibraries;
using Xunit;

namespace SupportManufacturerLibraries.Tests
{
    public class UnitConversionTests
    {
        [Fact]
        public void SiCableBoltRowIsShownInInchesAndTonsInAUscsProject()
        {
            string row = TestRows.Row(28, new Dictionary<int, string>
            {
                { 0, "cable-1" }, { 1, "Dywidag-Systems Int." }, { 2, "Plain Cable Bolt" }, { 3, "15.2 mm" },
                { 14, "50.8" }, { 15, "15.2" }, { 18, "0.25" }, { 26, "Cable reference" }
            });

            CableBoltPropertiesLibraryTemplate cable = CableBoltPropertiesLibraryTemplate.fromCsv(row, TestRows.Of(Units.UnitSystem.USCS));

            // 50.8 / 25.4 = 2 and 15.2 / 25.4 ≈ 0.598. The 0.25 in column 18 comes out as 28.101,
            // a factor of about 112.4.
            Assert.Equal("2", cable.BoreholeDiameter);
            Assert.Equal("0.598", cable.CableDiameter);
            Assert.Equal("28.101", cable.CablePeak);
            Assert.Equal("-", cable.CableModulus);
        }

        [Fact]
        public void MetricSwellexRowIsConvertedIntoAnSiProject()
        {
            string row = TestRows.Row(25, new Dictionary<int, string>
            {
                { 0, "swellex-1" }, { 1, "Atlas Copco Ltd." }, { 2, "Standard Swellex" }, { 3, "Pm12" },
                { 13, "11" }, { 14, "200" }, { 23, "Swellex reference" }
            });

            SwellexSplitPropertiesLibraryTemplate swellex = SwellexSplitPropertiesLibraryTemplate.fromCsv(row, true, TestRows.Of(Units.UnitSystem.SI));

            // 11 × 9.80665 = 107.873, and 200 becomes 200000000, a factor of 10^6.
            Assert.Equal("107.873", swellex.Capacity);
            Assert.Equal("200000000", swellex.BoltModulus);
            Assert.Equal("-", swellex.TributaryArea);
        }
    }
}
