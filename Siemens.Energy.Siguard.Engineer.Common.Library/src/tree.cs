/*
 * Provides helpers that pull numeric ids out of node names, a small generic tree, and a Leaf value
 * to store in it. NodeTree reads the first or second digit run of a string. TreeNode<T> keeps an
 * ordered child list and identifies children by CompareTo returning zero, and Leaf turns that
 * comparison into an equality test on level, tree type and id.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Siemens.Energy.Siguard.Engineer.Common.Library
{
    static public class NodeTree
    {
        /// <summary>
        /// Example: "PDCServer3_PMU12" gives 3, and a string with no digits gives -1. A digit run
        /// too large for int makes Convert.ToInt32 throw OverflowException.
        /// </summary>
        public static int ExtractinternalPDCServerID(string s)
        {
            System.Text.RegularExpressions.Regex theReg = new System.Text.RegularExpressions.Regex(@"[0-9]+");
            System.Text.RegularExpressions.MatchCollection theMatches = theReg.Matches(s);

            foreach (System.Text.RegularExpressions.Match theMatch in theMatches)
            {
                return Convert.ToInt32(theMatch.ToString(), CultureInfo.InvariantCulture);
            }

            return -1;
        }
        /// <summary>
        /// Skips the first digit run and returns the second: "PDCServer3_PMU12" gives 12, while
        /// "PDCServer3" gives -1.
        /// </summary>
        public static int ExtractIndex4PMUServer(string s)
        {
            System.Text.RegularExpressions.Regex theReg = new System.Text.RegularExpressions.Regex(@"[0-9]+");
            System.Text.RegularExpressions.MatchCollection theMatches = theReg.Matches(s);
            bool bFirst = false;
            foreach (System.Text.RegularExpressions.Match theMatch in theMatches)
            {
                if (!bFirst)
                {
                    bFirst = true;
                    continue;
                }
                return Convert.ToInt32(theMatch.ToString(), CultureInfo.InvariantCulture);
            }

            return -1;
        }
        public static string ROOT = @"ROOT:";
      
    }

    /// <summary>
    /// Nodes hold no link to their parent, so traversal goes downward only, through Children.
    /// </summary>
    public class TreeNode<T> where T : IComparable<T>
    {
        public TreeNode() { }

        public T Node { get; set; }
        private List<TreeNode<T>> _children = new List<TreeNode<T>>();

        /// <summary>
        /// The value is wrapped in a new node and appended even when an equal value is already
        /// present. The new node is returned so children can be added beneath it.
        /// </summary>
        public TreeNode<T> Add(T child)
        {
            TreeNode<T> _child;
            _child = new TreeNode<T> { Node = child };
            _children.Add(_child);
            return _child;

        }

        public void Remove(T child)
        {
            // Removes only the first child whose value compares equal. Returning right after
            // Remove stops the enumeration over the changed list, and no match leaves the list
            // unchanged.
            foreach (TreeNode<T> _child in _children)
            {
                if (_child.Node.CompareTo(child) == 0)
                {
                    _children.Remove(_child);
                    return;
                }
            }

        }
        public List<TreeNode<T>> Children { get { return _children; } }

        /// <summary>
        /// Prints the given node, not this one, and its subtree, adding ten dashes per level;
        /// starting from 0, a grandchild gets 20 dashes.
        /// </summary>
        public void Display(TreeNode<T> node, int indentation)
        {
            string _indentation = new String('-', indentation);
            Console.WriteLine(_indentation + " " + node.Node);

            foreach (TreeNode<T> _child in node.Children)
            {
                Display(_child, indentation + 10);

            }
        }

    }

    public class Leaf : IComparable<Leaf>
    {
        public string _name { get; set; }
        public int _level { get; set; }
        public string _id { get; set; }
        public TreeTypes _etreetype { get; set; }

        private static System.Globalization.CultureInfo m_Ci = System.Globalization.CultureInfo.InvariantCulture;

        public Leaf()
        {
            _name = null;
            _etreetype = TreeTypes.Other;
            _id = null;
            _level = 0;
        }

        public Leaf(TreeTypes etreetype, string id, string name, int level)
        {
            _name = name;
            _etreetype = etreetype;
            _id = id;
            _level = level;
        }

        /// <summary>
        /// Example: level 2, ISDs and id "7" give "2ISDs7". The name is left out, so leaves that
        /// differ only in name compare equal.
        /// </summary>
        public override string ToString()
        {
            // I do not hotpatch the level any more to the name but include it into the string interpretation of Leaf
            return _level.ToString(m_Ci)+_etreetype.ToString()+_id;
        }

        /// <summary>
        /// This is not an ordering: equal string forms give 0, and anything else gives -1 in both
        /// directions, so it serves equality checks such as TreeNode&lt;T&gt;.Remove.
        /// </summary>
        public int CompareTo(Leaf other)
        {
            if (ToString() != other.ToString())
            {
                // negative is on purpose
                return -1;
            }
            return 0;
        }
    }
}
