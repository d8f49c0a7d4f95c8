/*
 * Save container for library partners, kept in a list that starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class HallPartnerData : MOD_ES3Data
{
    public List<PartnerLibraryData> LibraryPartners = new List<PartnerLibraryData>();
}
