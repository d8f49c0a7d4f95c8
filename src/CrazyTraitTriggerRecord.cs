/*
 * Saved per-trait counter of how often one crazy trigger has fired.
 */
using MOD;
using UnityEngine;

public class CrazyTraitTriggerRecord : MOD_ES3Data
{
    public ECrazyTraitTrigger Trigger;
    public int TriggerCount;
}
