/*
 * Three-step lookup: materials, then a material's types, then one material-and-type's strength.
 */
using System.Collections.Generic;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public interface IBondPropertiesCollection
    {
        List<string> GetMaterial();
        List<string> GetType(string material);
        string GetBondStrength(string material, string type);

    }
}
