/*
 * Each test gets its own temporary CSV of user-defined geosynthetics. The constructor loads it
 * through AddList and Dispose deletes it, because xUnit creates a new instance of the class for
 * each test. Types are addressed by GUIDs that CreateGUID builds from the path, manufacturer, set
 * and type, so renaming a set changes the GUIDs of its types. The tests cover loading, look-ups,
 * renaming, copying, removal, and the names offered for new types, sets and manufacturers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LORRAVIA;
using LORRAVIA.Manufacturer.SupportLibraries;
using Xunit;

namespace SupportManufacturerLibraries.Tests
{
    public class UserDefinedLibraryTests : IDisposable
    {
        /// <summary>
        /// A unique file name for each instance keeps the tests from sharing a file.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".csv");
        private readonly UserDefinedGeosyntheticPropertiesCollection _library = new UserDefinedGeosyntheticPropertiesCollection();

        public UserDefinedLibraryTests()
        {
            // A header plus four rows. The third row has "forty" as its tensile strength.
            File.WriteAllLines(_path, new[]
            {
                "Manufacturer, Production Set, Type, Tensile Strength, Creep, Installation, Deterioration, Factor of Safety",
                "Acme,Set 1,Type 1,40,1.1,1.1,1.1,1.1",
                "Acme,Set 1,Type 2,55,1.2,1.1,1.1,1.5",
                "Acme,Set 2,Bad,forty,1.1,1.1,1.1,1.1",
                "Other,Set A,Grid A,30,1.3,1.1,1.1,1.5"
            });
            Assert.True(_library.AddList(new Units(), _path));
        }

        public void Dispose()
        {
            File.Delete(_path);
        }

        private string GuidOf(string manufacturer, string set, string type)
        {
            return UserDefinedGeosyntheticPropertiesTemplate.CreateGUID(_path, manufacturer, set, type);
        }

        [Fact]
        public void AddListSkipsARowWithABadNumberAndKeepsRowsWhenAFileIsMissing()
        {
            // Three of the four rows are loaded, because the row with the bad number is skipped.
            Assert.Equal(3, _library.GetNumGeotextiles());
            // A missing file returns false and keeps the rows already loaded.
            Assert.False(_library.AddList(new Units(), _path + ".missing"));
            // Manufacturers are grouped by the library path they came from.
            Assert.Equal(new Dictionary<string, List<string>> { { _path, new List<string> { "Acme", "Other" } } }, _library.GetAllManufacturers());
            Assert.Equal(55.0, _library.GetTemplate(GuidOf("Acme", "Set 1", "Type 2")).TensileStrength);
        }

        [Fact]
        public void GetGuidFindsTheTypeOrFallsBackToTheFirstOfAWritableLibrary()
        {
            Assert.Equal(GuidOf("Other", "Set A", "Grid A"), _library.GetGUID(_path, "Other", "Set A", "Grid A"));
            // Empty arguments match nothing, so the first type of the writable library is
            // returned.
            Assert.Equal(GuidOf("Acme", "Set 1", "Type 1"), _library.GetGUID("", "", "", ""));
        }

        [Fact]
        public void EditingRenamesSetsWithTheirGuidsNamesCopiesAndRemovesTypes()
        {
            // Renaming returns the new GUID of the type passed in, and it moves every type in the
            // set, including Type 1.
            string renamed = _library.UpdateSetName(GuidOf("Acme", "Set 1", "Type 2"), "Set X");

            Assert.Equal(GuidOf("Acme", "Set X", "Type 2"), renamed);
            Assert.NotNull(_library.GetTemplate(GuidOf("Acme", "Set X", "Type 1")));
            Assert.Null(_library.GetTemplate(GuidOf("Acme", "Set 1", "Type 1")));
            Assert.NotNull(_library.GetTemplate(GuidOf("Other", "Set A", "Grid A")));

            // A copy's name appends " (Copy)", and another " (Copy)" is appended when that name is
            // already taken.
            Assert.Equal("Type 1 (Copy)", _library.GetNextTypeName(_path, "Acme", "Set X", "Type 1"));
            _library.AddGeotextile(new UserDefinedGeosyntheticPropertiesTemplate(_path, "Acme", "Set X", "Type 1 (Copy)", 40, 1.1, 1.1, 1.1, 1.1));
            Assert.Equal("Type 1 (Copy) (Copy)", _library.GetNextTypeName(_path, "Acme", "Set X", "Type 1"));
            // Set X holds three types here, and the name offered is Type 4.
            Assert.Equal("Type 4", _library.GetNextTypeName(_path, "Acme", "Set X"));

            _library.RemoveType(GuidOf("Acme", "Set X", "Type 1"));
            Assert.Equal(new[] { "Type 2", "Type 1 (Copy)" }, _library.GetTypeList(_path, "Acme", "Set X"));
        }

        [Fact]
        public void NewNamesAfterARemovalAreNotOnesAlreadyTaken()
        {
            _library.RemoveType(GuidOf("Acme", "Set 1", "Type 1"));
            // Only Type 2 remains, so Type 2 is taken and Type 3 is offered.
            Assert.Equal("Type 3", _library.GetNextTypeName(_path, "Acme", "Set 1"));

            _library.AddGeotextile(new UserDefinedGeosyntheticPropertiesTemplate(_path, "Acme", "Set 2", "Type 1", 40, 1.1, 1.1, 1.1, 1.1));
            _library.RemoveEntireProductionSet(_path, "Acme", "Set 1");
            // Acme now holds only Set 2, so Set 3 is offered instead of the taken Set 2.
            Assert.Equal("Set 3", _library.GetNextSetName(_path, "Acme"));

            _library.AddGeotextile(new UserDefinedGeosyntheticPropertiesTemplate(_path, "Manufacturer 3", "Set 1", "Type 1", 40, 1.1, 1.1, 1.1, 1.1));
            _library.RemoveEntireManufacturer(_path, "Acme");
            // Other and Manufacturer 3 remain, so Manufacturer 4 is offered instead of the taken
            // Manufacturer 3.
            Assert.Equal("Manufacturer 4", _library.GetNextManufacturerName(_path));
        }
    }
}
