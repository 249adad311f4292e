/*
 * Checks the look-ups of the bond, nut, master-list, geosynthetic and catalogue collections, and
 * the soil-nail view model that moves to another row when a nut or plate is chosen. The bond, nut
 * and master lists are static members assigned directly, so each test replaces what an earlier
 * test left there. The catalogue collections get their private instance list through
 * TestRows.Filled. The soil-nail tests work the view model through DataGridDisplayProperty rows,
 * and they count regenerations through the callback given to LORRAVIAPropertyGenerator.
 */
using System.Collections.Generic;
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
            // The lists are static, so every instance created below sees these assignments.
            BondStrengthPropertiesCollection.properties = TestRows.Shipped("Bond Stress.csv").Select(BondStrengthPropertiesLibraryTemplate.fromCsv).ToList();
            SplitBondPropertiesCollection.properties = TestRows.Shipped("Split Set Bond Strength.csv").Select(SplitBondPropertiesLibraryTemplate.fromCsv).ToList();
            SwellexBondPropertiesCollection.properties = TestRows.Shipped("Swellex Bond Strength.csv").Select(SwellexBondPropertiesLibraryTemplate.fromCsv).ToList();
            BondStrengthPropertiesCollection bond = new BondStrengthPropertiesCollection();
            // split is typed as the interface, so GetMaterial, GetType and GetBondStrength are
            // reached through IBondPropertiesCollection.
            IBondPropertiesCollection split = new SplitBondPropertiesCollection();
            SwellexBondPropertiesCollection swellex = new SwellexBondPropertiesCollection();

            Assert.Equal(new[] { "Rock", "Soil" }, bond.GetMaterial());
            Assert.Equal(new[] { "Granite and Basalt", "Sandstone" }, bond.GetType("Rock"));
            Assert.Equal("1.2", bond.GetStress("Rock", "Sandstone"));
            // Split sets take the bolt size first and the rock class second. Swellex below takes
            // them the other way round.
            Assert.Equal(new[] { "35 mm", "41 mm" }, split.GetMaterial());
            Assert.Equal(new[] { "Soft Rock", "Hard Rock" }, split.GetType("35 mm"));
            Assert.Equal("8.5", split.GetBondStrength("35 mm", "Hard Rock"));
            Assert.Equal(new[] { "Pm12", "Pm24" }, swellex.GetType("Hard Rock"));
            Assert.Equal("150", swellex.GetBondStrength("Hard Rock", "Pm12"));
            Assert.Equal("1200", swellex.GetStiffness("Hard Rock", "Pm12"));
            // A pair with no matching row gives null rather than throwing.
            Assert.Null(swellex.GetBondStrength("Soft Rock", "Pm24"));
        }

        [Fact]
        public void NutLookUpsGoByDesignationAndLeaveOutTheFilesNote()
        {
            NutPropertiesCollection.properties = TestRows.Shipped("Nut Properties.csv").Select(NutPropertiesLibraryTemplate.fromCsv).ToList();
            NutPropertiesCollection nuts = new NutPropertiesCollection();

            Assert.Equal(new[] { "Dywidag-Systems Int.", "Williams Form Engineering" }, nuts.GetManufacturer());
            Assert.Equal(new[] { "#8", "#10" }, nuts.GetDesignation("Dywidag-Systems Int.", "Hex Nut"));
            // Diameter, width across flats and capacity are looked up by designation alone, with
            // no manufacturer or nut type.
            Assert.Equal("32", nuts.getDiameter("#10"));
            Assert.Equal("57", nuts.getWidthAcrossFlats("#10"));
            Assert.Equal("565", nuts.getCapacity("#10"));
            // A designation with no row gives null.
            Assert.Null(nuts.getThickness("#12"));

            // An empty list gives an empty manufacturer list rather than null or an exception.
            NutPropertiesCollection.properties = new List<NutPropertiesLibraryTemplate>();
            Assert.Empty(nuts.GetManufacturer());
        }

        [Fact]
        public void MasterListEnablesManufacturersAndCommonTypesButNotADisabledOne()
        {
            EnabledManufacturersCollection.properties = TestRows.Shipped("Master.csv").Select(EnabledManufacturersLibraryTemplate.fromCsv).ToList();
            EnabledManufacturersCollection enabled = new EnabledManufacturersCollection();

            Assert.Contains("Atlas Copco Ltd.", enabled.GetEnabledManufacturers());
            // A manufacturer that is not enabled in Master.csv is left out of the result.
            Assert.DoesNotContain("Minova", enabled.GetEnabledManufacturers());
            Assert.Contains("Swellex", enabled.GetCommonTypesEnabled());
            Assert.Contains("Split", enabled.GetCommonTypesEnabled());
            // Comparing the result with its Distinct form checks that a common type enabled by
            // several rows appears only once.
            Assert.Equal(enabled.GetCommonTypesEnabled().Distinct(), enabled.GetCommonTypesEnabled());
        }

        [Fact]
        public void ShippedParawebProductInSiGivesItsAllowableAndLongTermStrength()
        {
            Units si = TestRows.Of(Units.UnitSystem.SI);
            // FilledGeosyntheticCollection builds its list from the shipped rows, read into SI.
            FilledGeosyntheticCollection collection = new FilledGeosyntheticCollection(TestRows.Shipped("Geosynthetic Properties.csv"), si);
            // The product is found by manufacturer, type, designation and number of connections,
            // which is 6 here.
            GeosyntheticPropertyViewModel paraweb = new GeosyntheticPropertyViewModel(collection.GetTemplate(collection.GetGUID("Maccaferri", "Paraweb", "Paraweb 2S 30", 6)), collection);

            Assert.Equal(30.063, paraweb.TensileStrength);
            Assert.Equal(12.959, paraweb.AllowableStrength);
            Assert.Equal(19.439, paraweb.LongTermStrength);
            // Strip follows Connections: 6 connections give 60 and 5 give 50.
            Assert.Equal(60.0, paraweb.Strip);
            paraweb.Connections = 5;
            Assert.Equal(50.0, paraweb.Strip);
        }

        [Fact]
        public void CatalogueTreesListTypesAndDesignationsAndFindProductsByThem()
        {
            Units si = TestRows.Of(Units.UnitSystem.SI);
            // Filled sets the private "properties" field by reflection, so the collections here
            // hold exactly the parsed shipped rows.
            CableBoltPropertiesCollection cables = TestRows.Filled<CableBoltPropertiesCollection, CableBoltPropertiesLibraryTemplate>(
                TestRows.Shipped("Cable Bolt Properties.csv").Select(v => CableBoltPropertiesLibraryTemplate.fromCsv(v, si)));
            EndAnchoredPropertiesCollection endAnchored = TestRows.Filled<EndAnchoredPropertiesCollection, EndAnchoredPropertiesLibraryTemplate>(
                TestRows.Shipped("End Anchored Properties.csv").Select(v => EndAnchoredPropertiesLibraryTemplate.fromCsv(v, si)));
            GroutedTiebackFullyBondedPropertiesCollection tiebacks = TestRows.Filled<GroutedTiebackFullyBondedPropertiesCollection, GroutedTiebackFullyBondedPropertiesLibraryTemplate>(
                TestRows.Shipped("Grouted Tieback Properties.csv").Select(v => GroutedTiebackFullyBondedPropertiesLibraryTemplate.fromCsv(v, true, si)));
            SwellexSplitPropertiesCollection splitSets = TestRows.Filled<SwellexSplitPropertiesCollection, SwellexSplitPropertiesLibraryTemplate>(
                TestRows.Shipped("Split Set Properties.csv").Select(v => SwellexSplitPropertiesLibraryTemplate.fromCsv(v, false, si)));

            Assert.Equal(new[] { "Plain Cable Bolt", "Bulbed Cable Bolt" }, cables.GetTypeList("Dywidag-Systems Int."));
            Assert.Equal(new[] { "15.2 mm", "17.8 mm" }, cables.GetDesignationList("Dywidag-Systems Int.", "Bulbed Cable Bolt"));
            // GetGUID returns the id of the matching row. A designation with no row makes
            // GetGUIDExists false.
            Assert.Equal("cb000003", cables.GetGUID("Dywidag-Systems Int.", "Bulbed Cable Bolt", "17.8 mm"));
            Assert.False(cables.GetGUIDExists("Dywidag-Systems Int.", "Bulbed Cable Bolt", "20 mm"));
            Assert.Equal(new[] { "#6", "#8" }, endAnchored.GetDesignationList("Dywidag-Systems Int.", "Mechanical Rock Bolt"));
            // The reverse look-ups go from an id to its type, manufacturer or link.
            Assert.Equal("Mechanical Rock Bolt", endAnchored.GetType("ea000002"));
            Assert.Equal("gt000003", tiebacks.GetGUID("Con-Tech Systems", "CTS Hot Rolled Thread Bar Grade 75", "#9"));
            Assert.Equal("Con-Tech Systems", tiebacks.GetManufacturer("gt000003"));
            Assert.Equal(new[] { "SS-39", "SS-46" }, splitSets.GetDesignationList("International Rollforms Inc", "Split Set"));
            Assert.Equal("https://www.rollforms.com", splitSets.GetReferenceHyperlink("ss000002"));
        }

        [Fact]
        public void ChoosingANutOrAPlateMovesTheSoilNailToThatRowOfTheSameBar()
        {
            GroutedTiebackSoilNailPropertiesCollection nails = TestRows.Filled<GroutedTiebackSoilNailPropertiesCollection, GroutedTiebackSoilNailPropertiesLibraryTemplate>(
                TestRows.Shipped("Soil Nail Properties (with Nut and Bearing Plate).csv").Select(v => GroutedTiebackSoilNailPropertiesLibraryTemplate.fromCsv(v, true, TestRows.Of(Units.UnitSystem.USCS))));
            // The view model starts on sn000001 and is given the collection, which it uses to move
            // to other rows.
            GroutedTiebackSoilNailPropertyViewModel nail = new GroutedTiebackSoilNailPropertyViewModel(nails.GetTemplate("sn000001"), nails);
            // The generator calls this callback to regenerate. Each of the four selections below
            // raises it once.
            int regenerated = 0;
            List<DataGridDisplayProperty> rows = new LORRAVIAPropertyGenerator(nail, TestRows.Of(Units.UnitSystem.USCS), () => regenerated++, null, null, eLORRAVIAPropertyTreeFilters.AllAllowed)
                .GenerateDataGrid().ToList();
            DataGridDisplayProperty plates = rows.Single(r => r.Label == "Plate Type");
            DataGridDisplayProperty nuts = rows.Single(r => r.Label == "Nut Type");

            // The plate list starts with "None" and then holds the plates this bar's rows carry.
            Assert.Equal(new[] { "None", "8 x 8 x 1 in Plate", "10 x 10 x 1 in Plate" }, plates.Items.Cast<NutPlateDisplayProperty>().Select(p => p.Name));
            Assert.Equal("Hex Nut", ((NutPlateDisplayProperty)nuts.SelectedItem).Name);
            // Choosing another nut moves to the row of the same bar that has that nut, sn000003,
            // and takes that row's nut capacity.
            nuts.SelectedItem = nuts.Items.Cast<NutPlateDisplayProperty>().Single(n => n.Name == "Spherical Hex Nut");

            Assert.Equal("sn000003", nail.GUID);
            Assert.Equal(90.0, nail.NutCapacity);

            // Switching back to Hex Nut and then taking the last plate lands on sn000002, with 75
            // for the plate and 79 for the nut.
            nuts.SelectedItem = nuts.Items.Cast<NutPlateDisplayProperty>().Single(n => n.Name == "Hex Nut");
            plates.SelectedItem = plates.Items.Cast<NutPlateDisplayProperty>().Last();

            Assert.Equal("sn000002", nail.GUID);
            Assert.Equal(75.0, nail.PlateCapacity);
            Assert.Equal(79.0, nail.NutCapacity);

            // The spherical nut has no 10 x 10 plate, so the first row with that nut is taken.
            nuts.SelectedItem = nuts.Items.Cast<NutPlateDisplayProperty>().Single(n => n.Name == "Spherical Hex Nut");

            Assert.Equal("sn000003", nail.GUID);
            // A new generator without a callback shows the plate the view model now holds: the 8 x
            // 8 plate of sn000003, not the 10 x 10 plate chosen before.
            Assert.Equal("8 x 8 x 1 in Plate", ((NutPlateDisplayProperty)new LORRAVIAPropertyGenerator(nail, TestRows.Of(Units.UnitSystem.USCS), null, null, null, eLORRAVIAPropertyTreeFilters.AllAllowed)
                .GenerateDataGrid().Single(r => r.Label == "Plate Type").SelectedItem)?.Name);
            // Four selections raised the callback, and the second generator was given none.
            Assert.Equal(4, regenerated);
        }

        [Fact]
        public void SoilNailOffersOnlyItsOwnBarsNutsAndPlatesAndAnUnknownOneKeepsTheBar()
        {
            Units uscs = TestRows.Of(Units.UnitSystem.USCS);
            // Two extra rows from another manufacturer with the same type and designation as
            // sn000001. They carry a Flange Nut or a Hex Nut and a 12 x 12 plate.
            IEnumerable<string> otherMaker = new[] { "Flange Nut", "Hex Nut" }.Select((nut, i) => TestRows.Row(31, new Dictionary<int, string>
            {
                { 0, "sn00010" + i }, { 1, "Con-Tech Systems" }, { 2, "Dywidag Soil Nail" }, { 3, "#8" }, { 5, nut }, { 6, "90" },
                { 7, "12 x 12 x 1 in Plate" }, { 8, "80" }, { 10, "1.0" }, { 18, "79" }, { 30, "Other reference" }
            }));
            GroutedTiebackSoilNailPropertiesCollection nails = TestRows.Filled<GroutedTiebackSoilNailPropertiesCollection, GroutedTiebackSoilNailPropertiesLibraryTemplate>(
                TestRows.Shipped("Soil Nail Properties (with Nut and Bearing Plate).csv").Concat(otherMaker).Select(v => GroutedTiebackSoilNailPropertiesLibraryTemplate.fromCsv(v, true, uscs)));
            GroutedTiebackSoilNailPropertyViewModel nail = new GroutedTiebackSoilNailPropertyViewModel(nails.GetTemplate("sn000001"), nails);

            // The nut list holds "None" plus the nuts of this manufacturer's rows for the bar.
            // Flange Nut, found only in the other maker's rows, is left out.
            Assert.Equal(new[] { "None", "Hex Nut", "Spherical Hex Nut" }, nail.nutsLocalCopy.Select(n => n.Name));
            Assert.Equal(new[] { "None", "8 x 8 x 1 in Plate", "10 x 10 x 1 in Plate" }, nail.platesLocalCopy.Select(p => p.Name));
            // A nut and plate with no row for this bar still give sn000001 rather than a Con-Tech
            // row or null.
            Assert.Equal("sn000001", nails.GetGUID("Dywidag-Systems Int.", "Dywidag Soil Nail", "#8", "Flange Nut", "12 x 12 x 1 in Plate"));
            // An empty nut or plate name gives a capacity of 0.
            Assert.Equal(0.0, nails.GetNutCapacity(string.Empty));
            Assert.Equal(0.0, nails.GetPlateCapacity(string.Empty));
        }
    }
}
