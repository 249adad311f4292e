using System;

namespace LORRAVIA.Libraries
{
    /// <summary>
    /// Text shown for an enum member and the label its files carry.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DescriptionWithFileLabelAttribute : Attribute
    {
        public string Description { get; }
        public string FileLabel { get; }

        public DescriptionWithFileLabelAttribute(string description, string fileLabel)
        {
            Description = description;
            FileLabel = fileLabel;
        }
    }
}
