using System;
using System.IO;
using System.Linq;
using System.Text;

using MivaDex.StarDocumentMarkup;

/// <summary>
/// Runs conversions the way a user of the library does, on files the tests write.
/// </summary>
static class Jobs
{
    public static string WriteFile(string extension, byte[] content)
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        File.WriteAllBytes(path, content);
        return path;
    }

    public static string WriteFile(string extension, string content)
    {
        return WriteFile(extension, Encoding.UTF8.GetBytes(content));
    }

    public static byte[] Convert(string filename, string outputType, ConversionOptions options = null)
    {
        var output = new MemoryStream();
        Document.ConvertFile(filename, output, outputType, options ?? new ConversionOptions());
        return output.ToArray();
    }

    /// <summary>
    /// Joins byte arrays and strings (as UTF-8) into one expected output.
    /// </summary>
    public static byte[] Bytes(params object[] parts)
    {
        return parts.SelectMany(p => p as byte[] ?? Encoding.UTF8.GetBytes((string)p)).ToArray();
    }

    public static int IndexOf(byte[] haystack, byte[] needle, int start = 0)
    {
        for (int i = start; i <= haystack.Length - needle.Length; i++)
        {
            if (haystack.Skip(i).Take(needle.Length).SequenceEqual(needle))
            {
                return i;
            }
        }
        return -1;
    }
}
