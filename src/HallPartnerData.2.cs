/*
 * Serializable wrapper around the list of partner library entries.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class HallPartnerData
{
    public List<PartnerLibraryData> LibraryPartners;
}
