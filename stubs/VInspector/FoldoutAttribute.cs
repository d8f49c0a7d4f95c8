// Stand-in for vInspector (VInspector.FoldoutAttribute): groups fields under a foldout in the editor's inspector; nothing reads it here.
using System;

namespace VInspector
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FoldoutAttribute : Attribute
    {
        public FoldoutAttribute(string name) { }
    }
}
