/*
 * Plain record pairing an index and a count with an identifier string.
 */
using UnityEngine;
public class SearchIndexData 
{
    public int Index;
    public int Count;
    public string IdStr;
}
