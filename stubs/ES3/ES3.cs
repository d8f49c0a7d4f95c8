// Replacement for Easy Save 3 (ES3, ES3Settings): saves values under keys in real files and loads them back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ES3Internal;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Only the folder for relative paths is kept here; Easy Save's own ES3Settings also carries
/// location, encryption, compression and format options, none of which exist in this stub, so keyed
/// saves are written as plain, uncompressed JSON text.
/// </summary>
public class ES3Settings
{
    public static ES3Settings defaultSettings = new ES3Settings();
    public ES3.Directory directory = ES3.Directory.PersistentDataPath;

    // A relative path is under Application.persistentDataPath (or dataPath, as directory says).
    internal string FullPath(string path)
    {
        if (Path.IsPathRooted(path)) return path;
        string root = directory == ES3.Directory.DataPath ? UnityEngine.Application.dataPath : UnityEngine.Application.persistentDataPath;
        return Path.Combine(root, path);
    }
}

// A save file is one JSON object mapping each key to {"__type": saved type, "value": the value's JSON}.
public static class ES3
{
    public enum Directory { PersistentDataPath, DataPath }

    static readonly object sync = new object();

    public static void Save<T>(string key, T value, string filePath)
    {
        JObject entry = ToEntry(value, typeof(T));
        lock (sync)
        {
            JObject file = ReadFile(filePath) ?? new JObject();
            file[key] = entry;
            WriteFile(filePath, file);
        }
    }

    public static T Load<T>(string key, string filePath) => (T)FromEntry(ReadEntry(key, filePath), typeof(T));

    public static T Load<T>(string key, string filePath, T defaultValue)
    {
        JObject file;
        lock (sync) file = ReadFile(filePath);
        return file?[key] is JObject entry ? (T)FromEntry(entry, typeof(T)) : defaultValue;
    }

    // The value as the type it was saved as.
    public static object Load(string key, string filePath) => FromEntry(ReadEntry(key, filePath), null);

    public static void LoadInto<T>(string key, string filePath, T obj) where T : class
    {
        JObject entry = ReadEntry(key, filePath);
        Type type = obj.GetType();
        new ES3Reader(null).ReadInto<T>(entry["value"], ES3TypeMgr.GetES3Type(type), obj);
    }

    public static bool FileExists(string filePath) => File.Exists(FullPath(filePath));

    public static bool KeyExists(string key, string filePath)
    {
        lock (sync) return ReadFile(filePath)?[key] != null;
    }

    public static void DeleteKey(string key, string filePath)
    {
        lock (sync)
        {
            JObject file = ReadFile(filePath);
            if (file != null && file.Remove(key)) WriteFile(filePath, file);
        }
    }

    public static void DeleteFile(string filePath)
    {
        lock (sync) if (File.Exists(FullPath(filePath))) File.Delete(FullPath(filePath));
    }

    public static void CopyFile(string oldFilePath, string newFilePath)
    {
        lock (sync)
        {
            string target = FullPath(newFilePath);
            CreateFolder(target);
            File.Copy(FullPath(oldFilePath), target, true);
        }
    }

    public static void SaveRaw(string str, string filePath)
    {
        lock (sync) WriteText(filePath, str);
    }

    /// <summary>
    /// This always encodes a PNG, whatever the extension of imagePath, unlike Easy Save, which
    /// writes a JPG when the path ends in .jpg or .jpeg.
    /// </summary>
    public static void SaveImage(UnityEngine.Texture2D texture, string imagePath)
    {
        string path = FullPath(imagePath);
        CreateFolder(path);
        File.WriteAllBytes(path, texture.EncodeToPNG());
    }

    public static UnityEngine.Texture2D LoadImage(string imagePath)
    {
        var texture = new UnityEngine.Texture2D(1, 1);
        texture.LoadImage(File.ReadAllBytes(FullPath(imagePath)));
        return texture;
    }

    public static byte[] Serialize<T>(T value) => Encoding.UTF8.GetBytes(ToEntry(value, typeof(T)).ToString(Formatting.None));

    public static T Deserialize<T>(byte[] bytes) => (T)FromEntry(Parse(Encoding.UTF8.GetString(bytes)), typeof(T));

    static JObject ToEntry(object value, Type declared)
    {
        Type type = value?.GetType() ?? declared;
        return new JObject { ["__type"] = ES3Reflection.TypeName(type), ["value"] = new ES3Writer().ToToken(value, ES3TypeMgr.GetES3Type(type)) };
    }

    // Read as the saved type when it fits the requested one (declared null: any), else as the requested type.
    static object FromEntry(JObject entry, Type declared)
    {
        Type saved = ES3Reflection.FindType((string)entry["__type"] ?? "");
        Type type = saved != null && (declared == null || declared.IsAssignableFrom(saved)) ? saved : declared;
        if (type == null) throw new InvalidOperationException("Easy Save: the saved type " + entry["__type"] + " is not loaded.");
        object value = new ES3Reader(null).ReadToken(entry["value"], ES3TypeMgr.GetES3Type(type), type);
        return value == null && declared != null && declared.IsValueType ? Activator.CreateInstance(declared) : value;
    }

    static JObject ReadEntry(string key, string filePath)
    {
        JObject file;
        lock (sync) file = ReadFile(filePath);
        if (file == null) throw new FileNotFoundException("File \"" + FullPath(filePath) + "\" could not be found.", FullPath(filePath));
        if (file[key] is not JObject entry) throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"" + filePath + "\".");
        return entry;
    }

    static string FullPath(string filePath) => ES3Settings.defaultSettings.FullPath(filePath);

    static JObject ReadFile(string filePath)
    {
        string path = FullPath(filePath);
        if (!File.Exists(path)) return null;
        string text = File.ReadAllText(path, Encoding.UTF8);
        return string.IsNullOrWhiteSpace(text) ? new JObject() : Parse(text);
    }

    static JObject Parse(string text)
    {
        using var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None };
        return JObject.Load(reader);
    }

    static void WriteFile(string filePath, JObject file) => WriteText(filePath, file.ToString(Formatting.Indented));

    // Written to a temporary file first, then moved over the old one, so a failed write leaves the old save.
    static void WriteText(string filePath, string text)
    {
        string path = FullPath(filePath);
        CreateFolder(path);
        string temp = path + ".tmp";
        File.WriteAllText(temp, text, new UTF8Encoding(false));
        File.Move(temp, path, true);
    }

    static void CreateFolder(string path)
    {
        string folder = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(folder)) System.IO.Directory.CreateDirectory(folder);
    }
}
