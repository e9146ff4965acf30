/*
 * Models a structogram as a linked tree of nodes and edits it in place. Each node links to the
 * statement after it through Child, and the Child setter points the successor's Parent back at it,
 * so Parent is often the predecessor in a chain rather than an enclosing block. IfElse nodes add
 * ChildTrue and ChildFalse branches, and loop nodes add a Child2 body. Every traversal recurses in
 * the same order: branches or body first, then the following chain. It picks those links by the
 * node's exact type or, for loops, by its direct base type. Insertion and deletion find their
 * target by ID and rewire whichever link held it, while code generation walks a chain and lets
 * each node format itself.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Structogram.Model
{
    public abstract class StructogramModel
    {
        /// <summary>
        /// Key that insertion and deletion search for. The root uses 0 or 1 depending on the header
        /// state, and new nodes get IDs supplied by the caller.
        /// </summary>
        protected int id;
        /// <summary>
        /// Receives the generated text; While.FormatCode builds its output here and returns it.
        /// </summary>
        protected string command;
        protected string label;
        /// <summary>
        /// Node whose link holds this one. The edit methods expect it to be the chain predecessor,
        /// the IfElse owning a branch, or the loop owning a body.
        /// </summary>
        protected StructogramModel parent;
        protected StructogramModel child;

        protected string variablePattern = @"[a-zA-Z_][a-zA-Z_0-9]*";
        protected string varArrayPattern = @"[a-zA-Z_][a-zA-Z_0-9]*\[.+\]";


        public StructogramModel(int id)
        {
            this.id = id;
        }
        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        public StructogramModel Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// Setting Child also makes this node the new child's parent.
        /// </summary>
        public StructogramModel Child
        {
            get { return child; }
            set
            {
                child = value;
                if (child != null)
                {
                    child.Parent = this;
                }
            }
        }

        /// <summary>
        /// Splices newChild directly after this node. Through the Child setter, newChild first
        /// takes over the old successor, whose Parent becomes newChild. The field is then assigned
        /// without the setter, so the parent link is set by hand. Example: A -&gt; B with
        /// AddChild(N) gives A -&gt; N -&gt; B.
        /// </summary>
        public void AddChild(StructogramModel newChild)
        {
            if (newChild != null)
            {
                newChild.Child = this.child;
                newChild.parent = this;
                this.child = newChild;
            }
        }

        /// <summary>
        /// Visits in preorder: the node, then the true and false branches or the loop body, then
        /// the following chain. The visitor's return value is ignored. Only IfElse, Sequence and
        /// direct Loop subclasses are descended into.
        /// </summary>
        public void IterateThroughTree(StructogramModel node, Func<StructogramModel, string> visit)
        {
            if (node != null)
            {
                visit(node);
                if (node.GetType() == typeof(IfElse))
                {
                    IterateThroughTree(((IfElse)node).ChildTrue, visit);
                    IterateThroughTree(((IfElse)node).ChildFalse, visit);
                    IterateThroughTree(node.Child, visit);
                }
                else if (node.GetType() == typeof(Sequence))
                {
                    IterateThroughTree(node.Child, visit);
                }
                else if (node.GetType().BaseType == typeof(Loop))
                {
                    IterateThroughTree(((Loop)node).Child2, visit);
                    IterateThroughTree(node.Child, visit);
                }
            }
        }

        /// <summary>
        /// Adds to depth the number of rows stacked vertically. Each node counts one, and a loop
        /// body and the following chain are summed. An IfElse adds only its taller branch, since
        /// both branches sit side by side. Example: an IfElse whose true branch has two nodes and
        /// false branch one, followed by one node, gives 1 + max(2, 1) + 1 = 4 when starting from
        /// 0.
        /// </summary>
        public void TreeDepth(StructogramModel node, ref int depth)
        {
            if (node != null)
            {
                depth++;
                if (node.GetType() == typeof(IfElse))
                {
                    int max = 0;
                    int max2 = 0;
                    TreeDepth(((IfElse)node).ChildTrue, ref max);
                    TreeDepth(((IfElse)node).ChildFalse, ref max2);
                    depth += Math.Max(max, max2);
                    TreeDepth(node.Child, ref depth);
                }
                else if (node.GetType() == typeof(Sequence))
                {
                    TreeDepth(node.Child, ref depth);
                }
                else if (node.GetType().BaseType == typeof(Loop))
                {
                    TreeDepth(((Loop)node).Child2, ref depth);
                    TreeDepth(node.Child, ref depth);
                }
            }
        }

        /// <summary>
        /// Builds the new node and then places it through SearchIdInsertNode. It uses newId for the
        /// node itself. An IfElse also takes newId+1 and newId+2 for empty true and false
        /// Sequences, and a loop takes newId+1 for an empty body. The caller must keep those IDs
        /// free, or later searches by ID can hit the wrong node.
        /// </summary>
        public void InsertNode(int id, Enums.Positions position, Enums.Types type, string command, int newId, StructogramModel tree)
        {
            StructogramModel newNode = null;
            switch(type)
            {
                case Enums.Types.Sequence:
                    newNode = new Sequence(newId);
                    break;
                case Enums.Types.If_Else:
                    newNode = new IfElse(newId);
                    StructogramModel tempTrue = new Sequence(newId+1);
                    tempTrue.Label = "";
                    StructogramModel tempFalse = new Sequence(newId+2);
                    tempFalse.Label = "";
                    ((IfElse)newNode).ChildTrue = tempTrue;
                    ((IfElse)newNode).ChildFalse = tempFalse;
                    break;
                case Enums.Types.While:
                    newNode = new While(newId);
                    StructogramModel tempW = new Sequence(newId+1);
                    tempW.Label = "";
                    ((While)newNode).Child2 = tempW;
                    break;
                case Enums.Types.For:
                    newNode = new For(newId);
                    StructogramModel tempF = new Sequence(newId + 1);
                    tempF.Label = "";
                    ((For)newNode).Child2 = tempF;
                    break;
                case Enums.Types.Do_While:
                    newNode = new DoWhile(newId);
                    StructogramModel tempD = new Sequence(newId + 1);
                    tempD.Label = "";
                    ((DoWhile)newNode).Child2 = tempD;
                    break;
            }
            
            newNode.Label = command;
            SearchIdInsertNode(id, newNode, position, tree);
        }

        /*Bejárás fugvény a fához*/
        public void SearchIdInsertNode(int id, StructogramModel node, Enums.Positions position, StructogramModel actNode)
        {
            // Searches the tree depth-first for the node with the target ID. When a node does not
            // match, the search goes into its branches or body and then its chain. The search does
            // not stop after a match, so every node carrying the ID is acted on.
            if (actNode != null)
            {
                if (actNode.ID == id)
                {
                    switch (position)
                    {
                        // Puts node into whatever slot held actNode: a loop body or chain, a
                        // Sequence's chain, or an IfElse branch or chain. actNode then follows
                        // node. Example: S -> X with N inserted before X gives S -> N -> X. This
                        // needs actNode.Parent to be set.
                        case Enums.Positions.Before:
                            node.Parent = actNode.Parent;
                            if (actNode.Parent.GetType().BaseType == typeof(Loop))
                            {
                                if (actNode == ((Loop)actNode.Parent).Child2)
                                {
                                    ((Loop)actNode.Parent).Child2 = node;
                                }
                                else
                                    ((Loop)actNode.Parent).Child = node;
                            }
                            else if (actNode.Parent.GetType() == typeof(Sequence))
                                actNode.Parent.Child = node;
                            else if (actNode.Parent.GetType() == typeof(IfElse))
                            {
                                if (actNode == ((IfElse)actNode.Parent).ChildTrue)
                                    ((IfElse)actNode.Parent).ChildTrue = node;
                                else if (actNode == ((IfElse)actNode.Parent).ChildFalse)
                                    ((IfElse)actNode.Parent).ChildFalse = node;
                                else
                                    actNode.Parent.Child = node;
                            }
                            node.Child = actNode;
                            actNode.Parent = node;

                            break;
                        // Puts node into actNode's slot and hands it actNode's following chain.
                        // Nested content is carried over only between two IfElse nodes (both
                        // branches) or two loops (the body). Otherwise actNode's branches or body
                        // leave with it, and node keeps the empty placeholders made in InsertNode.
                        case Enums.Positions.Replace:
                            if (actNode.Parent.GetType() == typeof(Sequence))
                                actNode.Parent.Child = node;
                            else if (actNode.Parent.GetType().BaseType == typeof(Loop))
                            {
                                if (((Loop)actNode.Parent).Child2 == actNode)
                                {
                                    ((Loop)actNode.Parent).Child2 = node;
                                }
                                else
                                    actNode.Parent.Child = node;
                            }
                            else if (actNode.Parent.GetType() == typeof(IfElse))
                            {
                                if (actNode == ((IfElse)actNode.Parent).ChildTrue)
                                    ((IfElse)actNode.Parent).ChildTrue = node;
                                else if (actNode == ((IfElse)actNode.Parent).ChildFalse)
                                    ((IfElse)actNode.Parent).ChildFalse = node;
                                else
                                    actNode.Parent.Child = node;
                            }
                            node.Child = actNode.Child;
                            if (actNode.GetType() == typeof(IfElse) && node.GetType() == typeof(IfElse))
                            {
                                ((IfElse)node).ChildTrue = ((IfElse)actNode).ChildTrue;
                                ((IfElse)node).ChildFalse = ((IfElse)actNode).ChildFalse;
                            }
                            else if (node.GetType().BaseType == typeof(Loop) && actNode.GetType().BaseType == typeof(Loop))
                            {
                                ((Loop)node).Child2 = ((Loop)actNode).Child2;
                            }
                            // This only clears the local parameter; the replaced node's own fields
                            // still reference the tree.
                            actNode = null;
                            break;
                        // After places node between actNode and its former successor.
                        case Enums.Positions.After:
                            actNode.AddChild(node);
                            break;
                    }
                }
                else
                {
                    if (actNode.GetType() == typeof(IfElse))
                    {
                        SearchIdInsertNode(id, node, position, ((IfElse)actNode).ChildTrue);
                        SearchIdInsertNode(id, node, position, ((IfElse)actNode).ChildFalse);
                        SearchIdInsertNode(id, node, position, ((IfElse)actNode).Child);
                    }
                    else if (actNode.GetType() == typeof(Sequence))
                    {
                        SearchIdInsertNode(id, node, position, ((Sequence)actNode).Child);
                    }
                    else if (actNode.GetType().BaseType == typeof(Loop))
                    {
                        SearchIdInsertNode(id, node, position, ((Loop)actNode).Child2);
                        SearchIdInsertNode(id, node, position, ((Loop)actNode).Child);
                    }
                }
            }
        }

        /// <summary>
        /// Unlinks the matching node and moves its successor into its slot. Any branches or body of
        /// the removed node leave the tree with it. A loop body or IfElse branch left empty gets a
        /// fresh empty Sequence reusing the deleted ID, so those slots never end up null. Like the
        /// search, this also needs node.Parent to be set.
        /// </summary>
        public void DeleteNode(int id, StructogramModel node)
        {
            if (node != null)
            {
                if (node.ID == id)
                {
                    // Re-parents the successor first, because the branch and body slots below are
                    // assigned through setters other than Child.
                    if (node.Child != null)
                        node.Child.Parent = node.Parent;
                    if (node.Parent.GetType() == typeof(Sequence))
                    {
                        node.Parent.Child = node.Child;
                    }
                    else if (node.Parent.GetType().BaseType == typeof(Loop))
                    {
                        if ((((Loop)node.Parent).Child2) == node)
                        {
                            ((Loop)node.Parent).Child2 = node.Child;
                            if (((Loop)node.Parent).Child2 == null)
                            {
                                StructogramModel temp = new Sequence(id);
                                temp.Label = "";
                                ((Loop)node.Parent).Child2 = temp;
                            }
                        }
                        else
                            node.Parent.Child = node.Child;
                    }
                    else if (node.Parent.GetType() == typeof(IfElse))
                    {
                        if (node == ((IfElse)node.Parent).ChildTrue)
                        {
                            ((IfElse)node.Parent).ChildTrue = node.Child;
                            if (((IfElse)node.Parent).ChildTrue == null)
                            {
                                StructogramModel temp = new Sequence(id);
                                temp.Label = "";
                                ((IfElse)node.Parent).ChildTrue = temp;
                            }
                        }
                        else if (node == ((IfElse)node.Parent).ChildFalse)
                        {
                            ((IfElse)node.Parent).ChildFalse = node.Child;
                            if (((IfElse)node.Parent).ChildFalse == null)
                            {
                                StructogramModel temp = new Sequence(id);
                                temp.Label = "";
                                ((IfElse)node.Parent).ChildFalse = temp;
                            }
                        }
                        else
                            node.Parent.Child = node.Child;
                    }

                    // Removing the only node right under the root (ID 0 or 1) would leave the root
                    // empty. An empty Sequence with the fixed ID 2 is added in its place.
                    if (((node.Parent.ID == 0) || (node.Parent.ID == 1)) && node.Parent.Child == null)
                    {
                        StructogramModel temp = new Sequence(2);
                        temp.Label = "";
                        node.Parent.AddChild(temp);
                    }
                }
                else
                {
                    if (node.GetType() == typeof(IfElse))
                    {
                        DeleteNode(id, ((IfElse)node).ChildTrue);
                        DeleteNode(id, ((IfElse)node).ChildFalse);
                        DeleteNode(id, node.Child);
                    }
                    else if (node.GetType() == typeof(Sequence))
                    {
                        DeleteNode(id, node.Child);
                    }
                    else if (node.GetType().BaseType == typeof(Loop))
                    {
                        DeleteNode(id, ((Loop)node).Child2);
                        DeleteNode(id, node.Child);
                    }
                }
            }
        }

        /// <summary>
        /// Concatenates FormatCode output along one Child chain only; each node's FormatCode must
        /// emit its own nested content. Nothing here changes indent, so every node of a chain gets
        /// the same level.
        /// </summary>
        public void CreateCode(StructogramModel node, ref string c, ref int indent)
        {
            if (node != null)
            {
                c += node.FormatCode(indent);
                CreateCode(node.Child, ref c, ref indent);
            }
        }

        public abstract string FormatCode(int indent);

        /// <summary>
        /// Converts the label to C operators by plain text replacement in this order. Every "=" is
        /// doubled first, and the last four replacements fold the results back. For example,
        /// "a&lt;=b" becomes "a&lt;==b" and then "a&lt;=b", and "a==b" becomes "a====b" and then
        /// "a==b". The keywords are replaced only as whole words, so "sor" stays "sor".
        /// </summary>
        public string FormatLabel(string label)
        {
            label = label.Replace("=", "==");
            label = Regex.Replace(label, @"\band\b", "&&");
            label = Regex.Replace(label, @"\bés\b", "&&");
            label = Regex.Replace(label, @"\bor\b", "||");
            label = Regex.Replace(label, @"\bvagy\b", "||");
            label = label.Replace("<==", "<=");
            label = label.Replace(">==", ">=");
            label = label.Replace("!==", "!=");
            label = label.Replace("====", "==");

            return label;
        }

        /// <summary>
        /// Marks the root with ID 1 and an empty label. RemoveHeader switches it back to ID 0
        /// labelled ROOT, and HasHeader tests only the ID. DeleteNode treats both IDs as the root.
        /// </summary>
        public void AddHeader()
        {
            ID = 1;
            Label = "";
        }

        public void RemoveHeader()
        {
            ID = 0;
            Label = "ROOT";
        }

        public bool HasHeader()
        {
            if (ID == 1)
                return true;
            return false;
        }
    }
}
