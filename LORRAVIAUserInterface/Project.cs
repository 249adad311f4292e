/*
 * An IStagedProject whose units are a settable, default-constructed Units object.
 */
namespace LORRAVIA.UserInterface
{
    public class Project : IStagedProject
    {
        public Units Units { get; set; } = new Units();

        public Units GetUnits()
        {
            return Units;
        }
    }
}
