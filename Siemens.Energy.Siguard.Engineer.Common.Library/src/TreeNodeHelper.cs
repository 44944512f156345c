/*
 * Encodes a WinForms tree node as a tagged text key and finds nodes again after the tree is
 * rebuilt. ToString puts the node's full path, its parent's full path, up to three levels of Tag
 * values and a coarse TreeTypes value into marked sections. The Extract methods read single
 * sections back out of such a key with regular expressions. GetNewTreeNode_AfterUpdateTV and
 * SelectedNode use the same key to relocate a node in a refreshed TreeView, while
 * GetNewTreeNode_AfterNew picks the node to show after an item is created.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.Engineer.Common.Library
{
    public static class TreeNodeHelper
    {
        #region public methods

        /// <summary>
        /// Two nodes match only when path, parent path, tag chain and derived type all give the
        /// same key. The search is depth-first over the first four levels, so a deeper node yields
        /// null, as does a node that was renamed or removed.
        /// </summary>
        public static TreeNode GetNewTreeNode_AfterUpdateTV(TreeNode tnOld, TreeView tv)
        {
            string oldToStr = TreeNodeHelper.ToString(tnOld);

            // The visible ones are accessable , as we just have updated the Treeview   
            foreach (TreeNode tn1 in tv.Nodes)
            {
                if (TreeNodeHelper.ToString(tn1) == oldToStr)
                {
                    return tn1;
                }

                foreach (TreeNode tn2 in tn1.Nodes)
                {
                    if (TreeNodeHelper.ToString(tn2) == oldToStr)
                    {
                        return tn2;
                    }

                    foreach (TreeNode tn3 in tn2.Nodes)
                    {
                        if (TreeNodeHelper.ToString(tn3) == oldToStr)
                        {
                            return tn3;
                        }

                        foreach (TreeNode tn in tn3.Nodes)
                        {
                            if (TreeNodeHelper.ToString(tn) == oldToStr)
                            {
                                return tn;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// For ICCP, PSRs and PSRJobs this returns the child whose text equals new_name, and for
        /// the four id-based types the highest-numbered "[n]" child. If nothing matches, or for any
        /// other type, tn itself is returned.
        /// </summary>
        public static TreeNode GetNewTreeNode_AfterNew(TreeTypes tt, TreeNode tn, string new_name)
        {
            switch (tt)
            {
                // ICCP, PQStat, ElRPlan,ElMakeMeasurement,MakeReclosing,PowerSwingslog,/SpeedDependency,TransientFault,FreqDependency,DistanceCharacteristics,FaultRecords se
                case TreeTypes.ICCP:
                    foreach (TreeNode tnNode in tn.Nodes)
                    {
                        if (tnNode.Text == new_name)
                        {
                            return tnNode;
                        }
                    }
                    break;
                // PQS, ElektRP,Messkampagne,PSAausloeser,Automat,PSSProtokoll,DrehzahlabhaeningigesVerh,1pTBereinigung,FreqAbhVerhalten,DistanzCharakteristik dselect
                case TreeTypes.PSRJobs:
                    // For a node without children the search moves to its parent; a childless root
                    // stays as it is.
                    if (tn.Nodes.Count == 0)
                    {
                        tn = tn.Parent == null ? tn : tn.Parent;
                    }
                    foreach (TreeNode tnNode in tn.Nodes)
                    {
                        if (tnNode.Text == new_name)
                        {
                            return tnNode;
                        }
                    }
                    break;

                // PQS, ElektRP, ... , FaultRecords under root dselect
                case TreeTypes.PSRs:
                    foreach (TreeNode tnNode in tn.Nodes)
                    {
                        if (tnNode.Text == new_name)
                        {
                            return tnNode;
                        }
                    }
                    break;
                // VSC, ISD or PhasorMeasurement
                case TreeTypes.VSCs:
                case TreeTypes.ISDs:
                case TreeTypes.C37118:
                case TreeTypes.C37118_PMU:
                    int max_id = -1;
                    int tmp_id = -1;

                    if (tn.Nodes.Count == 0)
                    {
                        tn = tn.Parent == null ? tn : tn.Parent;
                    }
                    foreach (TreeNode tnNode in tn.Nodes)
                    {
                        string text = tnNode.Text;

                        text = text.Replace("[", "");
                        text = text.Replace("]", "");

                        // Example: the children "[0]", "[3]" and "Folder" give max_id 3, because
                        // "Folder" fails to parse. With no numeric child, max_id stays -1 and tn
                        // is returned.
                        if (int.TryParse(text, out tmp_id))
                        {
                            max_id = Math.Max(max_id, tmp_id);
                        }
                    }

                    if (max_id >= 0)
                    {
                        // The text is rebuilt with invariant digits, so a child named "[03]"
                        // parses to 3 but is not found by this text comparison.
                        string maxs = "[" + max_id.ToString(CultureInfo.InvariantCulture) + "]";

                        foreach (TreeNode tnNode in tn.Nodes)
                        {
                            if (tnNode.Text == maxs)
                            {
                                return tnNode;
                            }
                        }
                    }
                    break;
            }
            // just taking the parent node
            return tn;
        }
        public static void SelectedNode(TreeNode tnOld, TreeView tv)
        {
            // A null result from the search clears the selection.
            tv.SelectedNode = TreeNodeHelper.GetNewTreeNode_AfterUpdateTV(tnOld, tv);
        }
        public static string FullPath(TreeNode tn)
        {
            // TreeView specification, when Treeview is not intialized FullPaht is not allowed
            string fp;
            // TreeNode.FullPath throws InvalidOperationException when the node is not in a
            // TreeView. The fallback joins Text values from the root down with a backslash, which
            // is the TreeView's default separator.
            try
            {
                fp = tn.FullPath;
            }
            catch (InvalidOperationException)
            {
                fp = tn.Text;
                if (tn.Parent != null)
                {
                    // hack as recurisve call may provide using 
                    fp = FullPath(tn.Parent) + "\\" + fp;
                }
            }
            return fp;
        }

        public static string ToString(TreeNode tn)
        {
            string s;
            string treetype = FullPath(tn);

            // hack, for easer recognition during paste action, same holds for other treetype msgeverything hacked that doesn not have a format definition
            TreeTypes tat = TreeTypes.Other;
            // Prefix tests on the full path, checked in this order. "C37118" comes first, so
            // C37118_PMU paths also land there. A path of exactly "ICCP" is ICCP, and any longer
            // path starting with ICCP becomes ICCPServer. Then OPC and PSRs are tested, and
            // everything else stays Other.
            if (treetype.IndexOf(TreeTypes.C37118.ToString()) == 0)
                tat = TreeTypes.C37118;
            else if (treetype == TreeTypes.ICCP.ToString())
                tat = TreeTypes.ICCP;
            else if (treetype.IndexOf(TreeTypes.ICCP.ToString()) == 0)
                tat = TreeTypes.ICCPServer;
            else if (treetype.IndexOf(TreeTypes.OPC.ToString()) == 0)
                tat = TreeTypes.OPC;
            else if (treetype.IndexOf(TreeTypes.PSRs.ToString()) == 0)
                tat = TreeTypes.PSRs;

            // Example: grandparent tag "2", parent tag null and node tag "7" give "2\7"; a null
            // node tag under a parent tagged "5" gives "5\". Tags above the grandparent are
            // ignored.
            string tag = tn.Tag != null ? tn.Tag.ToString() : null;
            // this is a dirty one currently the tag is wrongly used to hide the tree type I have to hack due to time issue
            // i do not want to use the full path but just part of it
            if (tn.Parent != null)
            {
                tag = tn.Parent.Tag != null ? tn.Parent.Tag.ToString() + "\\" + tag : tag;
                if (tn.Parent.Parent != null)
                {
                    tag = tn.Parent.Parent.Tag != null ? tn.Parent.Parent.Tag.ToString() + "\\" + tag : tag;
                }
            }

            // The four sections always appear in this order, and the Extract methods find each
            // section by its start and end markers alone.
            s = FullPathStart + treetype + FullPathEnd + ParentFullPathStart + (tn.Parent != null ? FullPath(tn.Parent).ToString() : "")
                + ParentFullPathEnd + TagStart + tag + TagEnd
                + TreeTypeStart + tat.ToString() + TreeTypeEnd;
            return s;
        }
        public static string ExtractLastTag(string s, bool lastbutone)
        {
            // The pattern is greedy, so it runs from the first <Tag> to the last </Tag>. Only the
            // first match is used, because the loop below returns or breaks after one pass.
            System.Text.RegularExpressions.Regex theReg = new System.Text.RegularExpressions.Regex(TagStart + ".*" + TagEnd);


            System.Text.RegularExpressions.MatchCollection theMatches = theReg.Matches(s);

            foreach (System.Text.RegularExpressions.Match theMatch in theMatches)
            {
                string tag = theMatch.ToString().Replace(TagStart, "").Replace(TagEnd, "");


                #region cirtcular list, where we return only the last number


                // Numbers are taken right to left. Example: the tag "ICCP\3\7" returns "7", or "3"
                // when lastbutone is set; with a single number and lastbutone set, the loop ends
                // and null is returned.
                theReg = new System.Text.RegularExpressions.Regex(@"[0-9]+", System.Text.RegularExpressions.RegexOptions.RightToLeft);
                theMatches = theReg.Matches(tag);
                bool bLastButOne = false;
                foreach (System.Text.RegularExpressions.Match theMatch_ in theMatches)
                {
                    if (bLastButOne)
                    {
                        return theMatch_.ToString();
                    }
                    else if (!lastbutone)
                    {
                        return theMatch_.ToString();
                    }
                    bLastButOne = true;
                }

                #endregion

                break;
            }
            return null;
        }
        // may depend on the result of GetIter4ICCPObject
        // extract the id for Groub Info
        public static string ExtractICCPServer(string s)
        {
            // For the sample path below, the two case-sensitive removals leave
            // "Iccp_1_Serv0\cbid_hrypak". A key with no FullPath section that does not start with
            // ROOT gives null here, and the Replace call then throws NullReferenceException.
            string a = ExtractFullPath(s);

            // ICCP\Iccp_1_Serv0\Groupindication\cbid_hrypak

            a = a.Replace(TreeTypes.ICCP.ToString() + "\\", "");
            a = a.Replace("\\" + TreeTypes.Groupindication.ToString(), "");
            return a;
        }
        public static string ExtractParent(string s)
        {

            System.Text.RegularExpressions.Regex theReg = new System.Text.RegularExpressions.Regex(ParentFullPathStart + ".*" + ParentFullPathEnd);


            System.Text.RegularExpressions.MatchCollection theMatches = theReg.Matches(s);

            foreach (System.Text.RegularExpressions.Match theMatch in theMatches)
            {
                // Only the first match is returned; since the pattern is greedy, it spans from the
                // first start marker to the last end marker.
                return theMatch.ToString().Replace(ParentFullPathStart, "").Replace(ParentFullPathEnd, "");
            }



            //test for Server id level
            if (s.Trim().IndexOf(DD_LEVEL.PDCServer.ToString()) == 0)
            {
                return TreeTypes.C37118.ToString();
            }



            return null;

        }
        public static string ExtractFullPath(string s)
        {

            System.Text.RegularExpressions.Regex theReg = new System.Text.RegularExpressions.Regex(FullPathStart + ".*" + FullPathEnd);


            System.Text.RegularExpressions.MatchCollection theMatches = theReg.Matches(s);

            foreach (System.Text.RegularExpressions.Match theMatch in theMatches)
            {
                return theMatch.ToString().Replace(FullPathStart, "").Replace(FullPathEnd, "");
            }

            //test for root level
            if (s.Trim().IndexOf(DD_LEVEL.ROOT.ToString()) == 0)
            {
                return TreeTypes.C37118.ToString();
            }

            return null;
        }

        public static TreeTypes ExtractTreeType(string s)
        {

            System.Text.RegularExpressions.Regex theReg = new System.Text.RegularExpressions.Regex(TreeTypeStart + ".*" + TreeTypeEnd);


            System.Text.RegularExpressions.MatchCollection theMatches = theReg.Matches(s);

            foreach (System.Text.RegularExpressions.Match theMatch in theMatches)
            {

                // Enum names are tested in declaration order as substrings, and the first hit
                // wins. A name that contains an earlier one therefore resolves to the earlier one:
                // C37118_PMU gives C37118 and ICCPServer gives ICCP.
                foreach (TreeTypes ppc_ in System.Enum.GetValues(typeof(TreeTypes)))
                {
                    if (theMatch.ToString().IndexOf(ppc_.ToString()) >= 0)
                    {
                        return ppc_;
                    }
                }
            }

            // This is also the result when s has no <TreeTypes> section.
            return TreeTypes.Other;
        }
        #endregion public methods


        #region private methods


        /// <summary>
        /// These are the marker strings for the sections ToString writes. Each one is also part of
        /// a regex pattern, which works because they contain no regex metacharacters.
        /// </summary>
        private static string TagStart
        {
            get { return "<Tag>"; }
        }
        private static string TagEnd
        {
            get { return "</Tag>"; }
        }
        private static string TreeTypeStart
        {
            get { return "<TreeTypes>"; }
        }
        private static string TreeTypeEnd
        {
            get { return "</TreeTypes>"; }
        }
        private static string ParentFullPathStart
        {
            get { return "<ParentFullPath>"; }
        }
        private static string ParentFullPathEnd
        {
            get { return "</ParentFullPath>"; }
        }
        private static string FullPathStart
        {
            get { return "<FullPath>"; }
        }
        private static string FullPathEnd
        {
            get { return "</FullPath>"; }
        }
        #endregion private methods
    }
}
