/*
 * Generates property-grid rows from a cable bolt, a Paraweb geosynthetic view model and a
 * user-defined geosynthetic. It checks labels, unit labels, read-only rows, nesting under a
 * heading, and which writes reach the object. The cable bolt's generator gets its units from the
 * Project passed to GenerateDataGrid, and the others get them through the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using LORRAVIA;
using LORRAVIA.Manufacturer.SupportLibraries;
using LORRAVIA.UserInterface;
using Xunit;

namespace SupportManufacturerLibraries.Tests
{
    public class PropertyGridTests
    {
        [Fact]
        public void CableBoltRowsShowLabelsUnitsOfTheProjectAndAreReadOnly()
        {
            Project project = new Project { Units = TestRows.Of(Units.UnitSystem.USCS) };
            // Only the id, the cable diameter and the cable peak are set, and every other column
            // holds "-".
            string row = TestRows.Row(28, new Dictionary<int, string> { { 0, "cable-1" }, { 15, "15.2" }, { 18, "0.25" } });
            CableBoltPropertiesLibraryTemplate cable = CableBoltPropertiesLibraryTemplate.fromCsv(row, project.Units);

            List<DataGridDisplayProperty> rows = new LORRAVIAPropertyGenerator(cable, null, null, null, null, eLORRAVIAPropertyTreeFilters.AllAllowed)
                .GenerateDataGrid(project).ToList();

            Assert.Equal(new[] { "Borehole Diameter", "Cable Diameter", "Cable Modulus", "Cable Peak" }, rows.Select(r => r.Label));
            // The unit labels follow the project's USCS units.
            Assert.Equal(new[] { "in", "in", "psi", "tons" }, rows.Select(r => r.UnitLabel));
            Assert.All(rows, r => Assert.True(r.IsReadOnly));
            // The row is read-only, so the write is dropped and the converted 15.2 / 25.4 ≈ 0.598
            // stays.
            rows[1].Value = "1";
            Assert.Equal("0.598", rows[1].Value);
        }

        [Fact]
        public void ChoosingSixConnectionsMovesTheParawebProductAndRegeneratesTheGrid()
        {
            Units units = TestRows.Of(Units.UnitSystem.SI);
            // The two rows differ only in connections and strip: 4 connections with 40, and 6 with
            // 60.
            FilledGeosyntheticCollection collection = new FilledGeosyntheticCollection(new[]
            {
                TestRows.ParawebRow("paraweb-4", 4, 40), TestRows.ParawebRow("paraweb-6", 6, 60)
            }, units);
            GeosyntheticPropertyViewModel paraweb = new GeosyntheticPropertyViewModel(collection.GetTemplate("paraweb-4"), collection);
            int regenerated = 0;

            List<DataGridDisplayProperty> rows = new LORRAVIAPropertyGenerator(paraweb, units, () => regenerated++, null, null, eLORRAVIAPropertyTreeFilters.AllAllowed)
                .GenerateDataGrid().ToList();
            DataGridDisplayProperty heading = rows.Single(r => r.Label == "Strip Coverage");
            // The rows after the heading are its children, at level 1.
            List<DataGridDisplayProperty> children = rows.Skip(rows.IndexOf(heading) + 1).ToList();
            Assert.True(heading.IsHeading);
            Assert.Equal(new[] { "# of Connections", "Strip Coverage (%)" }, children.Select(r => r.Label));
            Assert.All(children, r => Assert.Equal(1, r.Level));

            DataGridDisplayProperty connections = children[0];
            // Choosing 6 connections moves the view model to paraweb-6 and raises the regeneration
            // callback once.
            connections.SelectedItem = connections.Items.Cast<ConnectionsDisplayProperty>().Single(c => c.Connections == 6);

            Assert.Equal(6, paraweb.Connections);
            Assert.Equal("paraweb-6", paraweb.GUID);
            Assert.Equal(60.0, children[1].Value);
            Assert.Equal(1, regenerated);
        }

        [Fact]
        public void WriteOutsideTheRangeOfAUserDefinedTensileStrengthIsRefused()
        {
            UserDefinedGeosyntheticPropertiesTemplate geosynthetic = new UserDefinedGeosyntheticPropertiesTemplate("lib.csv", "M", "S", "T", 40, 1.1, 1.1, 1.1, 1.1);
            DataGridDisplayProperty strength = new LORRAVIAPropertyGenerator(geosynthetic, TestRows.Of(Units.UnitSystem.SI), null, null, null, eLORRAVIAPropertyTreeFilters.AllAllowed)
                .GenerateDataGrid().First();

            // A negative value is refused and the strength stays at 40, while 55 is accepted.
            strength.Value = "-5";
            Assert.Equal(40.0, geosynthetic.TensileStrength);
            strength.Value = "55";
            Assert.Equal(55.0, geosynthetic.TensileStrength);
        }
    }
}
