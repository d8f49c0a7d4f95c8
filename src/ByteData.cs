/*
 * Pairs a raw byte array with a file name, both set once through the constructor.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class ByteData
{
    public byte[] Data { get; private set; }
    public string FileName { get; private set; }
    public ByteData(byte[] data, string fileName)
    {
        this.Data = data;
        this.FileName = fileName;
    }
}
