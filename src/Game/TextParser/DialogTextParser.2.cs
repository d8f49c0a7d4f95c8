using DG.Tweening;
using UnityEngine;

namespace Game.TextParser
{
    public partial class DialogTextParser : BaseTextParser
    {
    }
}
