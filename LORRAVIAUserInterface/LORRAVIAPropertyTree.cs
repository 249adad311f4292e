using System;
using System.Collections.Generic;

namespace LORRAVIA
{
    /// <summary>
    /// An object whose properties the property grid shows, in the order its tree gives.
    /// </summary>
    public interface IRFCProperty
    {
        LORRAVIAPropertyTree buildTree(IStagedProject proj);
    }

    /// <summary>
    /// Which rows a property grid may show; a node is shown unless its filter has a flag outside
    /// the grid's.
    /// </summary>
    [Flags]
    public enum eLORRAVIAPropertyTreeFilters
    {
        NONE = 0,
        AllAllowed = ~0
    }

    /// <summary>
    /// The rows of an owner's property grid. A node names a property or field of the owner, or is
    /// a heading when no member has that name; a heading's children follow it.
    /// </summary>
    public class LORRAVIAPropertyTree
    {
        public class Node
        {
            public string Name { get; }
            public eLORRAVIAPropertyTreeFilters Filter { get; }
            public List<Node> Children { get; } = new List<Node>();

            public Node(string name, eLORRAVIAPropertyTreeFilters filter)
            {
                Name = name;
                Filter = filter;
            }
        }

        public object Owner { get; }
        public List<Node> RootNodes { get; } = new List<Node>();

        public LORRAVIAPropertyTree(object owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// Returns the node's id, which AddNodeAsChild takes.
        /// </summary>
        public int AddNodeToRoot(string propertyName, eLORRAVIAPropertyTreeFilters filter = eLORRAVIAPropertyTreeFilters.NONE)
        {
            RootNodes.Add(new Node(propertyName, filter));
            return RootNodes.Count - 1;
        }

        public void AddNodeAsChild(int parentNode, string propertyName)
        {
            RootNodes[parentNode].Children.Add(new Node(propertyName, eLORRAVIAPropertyTreeFilters.NONE));
        }
    }
}
