 /// <summary>
 /// Where an item currently sits: in the bag, equipped, or held in hand.
 /// </summary>
 public enum EItemInState
{
    None,
    InBag,
    InEquip,
    InHand,
}
