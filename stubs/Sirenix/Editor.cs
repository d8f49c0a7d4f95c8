// Stand-in for Odin's editor expressions (Sirenix.OdinInspector.Editor.Expressions): the expression compiler is part of Odin's editor, which a player has not, so every expression reports an error.
using System;

namespace Sirenix.OdinInspector.Editor.Expressions
{
    public static class ExpressionUtility
    {
        public static Delegate ParseExpression(string expression, bool isStatic, Type contextType, out string errorMessage, bool richTextError)
        {
            errorMessage = "Odin expressions are not available outside the editor: " + expression;
            return null;
        }
    }
}
