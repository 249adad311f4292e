namespace LORRAVIA
{
    /// <summary>
    /// A project of the program as the module sees it: it gives the units its values are in.
    /// </summary>
    public interface IStagedProject
    {
        Units GetUnits();
    }
}
