using System.IO;
using UnityEngine;

/// <summary>
/// Text files in Application.persistentDataPath.
/// </summary>
public static class FileUtils
{
    /// <summary>
    /// A missing file reads as empty.
    /// </summary>
    public static string ReadFile(string name)
    {
        string path = Path.Combine(Application.persistentDataPath, name);
        return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
    }

    public static void WriteFile(string name, string text)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, name), text);
    }
}
