/*
 * Abstract contract for manufacturer collections: lookups by GUID for reference text, link and
 * existence, plus the manufacturer list.
 */
using LORRAVIA.GenericViewModel;
using System.Collections.Generic;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public abstract class IGenericManufacturerCollection
    {

        public abstract string GetReferenceHyperlink(string guid);
        public abstract string GetReference(string guid);
        public abstract List<string> GetManufacturerList();

        public abstract bool CheckExists(string guid);

    }
}
