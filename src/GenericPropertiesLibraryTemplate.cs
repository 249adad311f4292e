/*
 * Abstract base for manufacturer library rows. It holds the GUID, manufacturer, type, designation
 * and reference fields that the collections search, and leaves buildTree for each row kind to
 * define.
 */
using LORRAVIA.GenericViewModel;
using System;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public abstract class GenericPropertiesLibraryTemplate : ViewModelBase, IRFCProperty
    {
        public abstract LORRAVIAPropertyTree buildTree(IStagedProject proj);

        public string GUID { get; set; }
        public string Manufacturer { get; set; }
        public string Reference { get; set; }
        public string ReferenceHyperlink { get; set; }

        public string Type { get; set; }
        public string Designation { get; set; }

        public GenericPropertiesLibraryTemplate(string guid, string manufacturer, string reference)
        {
            this.GUID = guid;
            this.Manufacturer = manufacturer;
            this.Reference = reference;
        }

        /// <summary>
        /// Used by the copy constructor, which then sets every field itself.
        /// </summary>
        public GenericPropertiesLibraryTemplate()
        {

        }
    }
}
