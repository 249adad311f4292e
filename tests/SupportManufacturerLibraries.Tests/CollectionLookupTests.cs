using System.Linq;
using LORRAVIA;
using LORRAVIA.Manufacturer.SupportLibraries;
using Xunit;

namespace SupportManufacturerLibraries.Tests
{
    /// <summary>
    /// The look-ups of the collections on the shipped files. Each list is filled the way its
    /// InitializeLibrary fills it, since that method names MessageBox.
    /// </summary>
    public class CollectionLookupTests
    {
        [Fact]
        public void BondStrengthLookUpsGiveMaterialsTypesAndStrengths()
        {
            BondStrengthPropertiesCollection.properties = TestRows.Shipped("Bond Stress.csv").Select(BondStrengthPropertiesLibraryTemplate.fromCsv).ToList();
            SplitBondPropertiesCollection.properties = TestRows.Shipped("Split Set Bond Strength.csv").Select(SplitBondPropertiesLibraryTemplate.fromCsv).ToList();
            SwellexBondPropertiesCollection.properties = TestRows.Shipped("Swellex Bond Strength.csv").Select(SwellexBondPropertiesLibraryTemplate.fromCsv).ToList();
            BondStrengthPropertiesCollection bond = new BondStrengthPropertiesCollection();
            IBondPropertiesCollection split = new SplitBondPropertiesCollection();
            SwellexBondPropertiesCollection swellex = new SwellexBondPropertiesCollection();

            Assert.Equal(new[] { "Rock", "Soil" }, bond.GetMaterial());
            Assert.Equal(new[] { "Granite and Basalt", "Sandstone" }, bond.GetType("Rock"));
            Assert.Equal("1.2", bond.GetStress("Rock", "Sandstone"));
            Assert.Equal(new[] { "35 mm", "41 mm" }, split.GetMaterial());
            Assert.Equal(new[] { "Soft Rock", "Hard Rock" }, split.GetType("35 mm"));
            Assert.Equal("8.5", split.GetBondStrength("35 mm", "Hard Rock"));
            Assert.Equal(new[] { "Pm12", "Pm24" }, swellex.GetType("Hard Rock"));
            Assert.Equal("150", swellex.GetBondStrength("Hard Rock", "Pm12"));
            Assert.Equal("1200", swellex.GetStiffness("Hard Rock", "Pm12"));
            Assert.Null(swellex.GetBondStrength("Soft Rock", "Pm24"));
        }

        [Fact]
        public void NutLookUpsGoByDesignationAndLeaveOutTheFilesNote()
        {
            NutPropertiesCollection.properties = TestRows.Shipped("Nut Properties.csv").Select(NutPropertiesLibraryTemplate.fromCsv).ToList();
            NutPropertiesCollection nuts = new NutPropertiesCollection();

            Assert.Equal(new[] { "Dywidag-Systems Int.", "Williams Form Engineering" }, nuts.GetManufacturer());
            Assert.Equal(new[] { "#8", "#10" }, nuts.GetDesignation("Dywidag-Systems Int.", "Hex Nut"));
            Assert.Equal("32", nuts.getDiameter("#10"));
            Assert.Equal("57", nuts.getWidthAcrossFlats("#10"));
            Assert.Equal("565", nuts.getCapacity("#10"));
            Assert.Null(nuts.getThickness("#12"));
        }

        [Fact]
        public void MasterListEnablesManufacturersAndCommonTypesButNotADisabledOne()
        {
            EnabledManufacturersCollection.properties = TestRows.Shipped("Master.csv").Select(EnabledManufacturersLibraryTemplate.fromCsv).ToList();
            EnabledManufacturersCollection enabled = new EnabledManufacturersCollection();

            Assert.Contains("Atlas Copco Ltd.", enabled.GetEnabledManufacturers());
            Assert.DoesNotContain("Minova", enabled.GetEnabledManufacturers());
            Assert.Contains("Swellex", enabled.GetCommonTypesEnabled());
            Assert.Contains("Split", enabled.GetCommonTypesEnabled());
            Assert.Equal(enabled.GetCommonTypesEnabled().Distinct(), enabled.GetCommonTypesEnabled());
        }

        [Fact]
        public void ShippedParawebProductInSiGivesItsAllowableAndLongTermStrength()
        {
            Units si = TestRows.Of(Units.UnitSystem.SI);
            FilledGeosyntheticCollection collection = new FilledGeosyntheticCollection(TestRows.Shipped("Geosynthetic Properties.csv"), si);
            GeosyntheticPropertyViewModel paraweb = new GeosyntheticPropertyViewModel(collection.GetTemplate(collection.GetGUID("Maccaferri", "Paraweb", "Paraweb 2S 30", 6)), collection);

            Assert.Equal(14203.2, paraweb.TensileStrength);
            Assert.Equal(6122.551, paraweb.AllowableStrength);
            Assert.Equal(9183.826, paraweb.LongTermStrength);
            Assert.Equal(60.0, paraweb.Strip);
        }
    }
}
