/*
 * Saves and loads objects as XML files in the app's persistent data folder, with an optional
 * per-character substitution applied to the file text. SaveXML serializes with SharpSerializer and
 * can rewrite the result through Encrypt. LoadXML, LoadXMLAsString and ConvertXMLStringToClass
 * reverse this. They either trust a flag and fall back to the other reading on failure, or treat a
 * leading '<' as plain XML. Encrypt and the Decrypt overloads share one scheme driven by the two
 * lookup tables. EncryptFile, DecryptFile and RenameFile change existing files in place, located
 * by file name.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class XMLManager
{
    /// <summary>
    /// Appended to every path this class builds, including a caller-supplied filePath.
    /// </summary>
    public const string XML_EXTENSION = ".sakura";

    /// <summary>
    /// Substitution table used by Encrypt; characters without an entry pass through unchanged. Keys
    /// must stay unique, because a duplicate makes the collection initializer throw when the class
    /// is first used, which fails every XMLManager call. The NewLine entry is read directly as the
    /// separator between lines.
    /// </summary>
    private static readonly Dictionary<string, string> _ENCRYPTION = new Dictionary<string, string>
    {
        {"a", "I"},
        {"b", "L"},
        {"c", "o"},
        {"d", "v"},
        {"e", "e"},
        {"f", "Y"},
        {"g", "O"},
        {"h", "u"},
        {"i", "F"},
        {"j", "l"},
        {"k", "0"},
        {"l", "r"},
        {"m", "a"},
        {"n", "M"},
        {"o", "y"},
        {"p", "H"},
        {"q", "w"},
        {"r", "E"},
        {"s", "m"},
        {"t", "b"},
        {"u", "A"},
        {"v", "R"},
        {"w", "4"},
        {"x", "s"},
        {"y", "S"},
        {"z", "i"},
        {"A", "n"},
        {"B", "g"},
        {"C", "("},
        {"D", ">"},
        {"E", "/"},
        {"F", "<"},
        {"G", ")"},
        {"H", "G"},
        {"I", "U"},
        {"J", "d"},
        {"K", "N"},
        {"L", "."},
        {"M", "B"},
        {"N", "@"},
        {"O", "D"},
        {"P", "'"},
        {"Q", "W"},
        {"R", "1"},
        {"S", "!"},
        {"T", "}"},
        {"U", "C"},
        {"V", "t"},
        {"W", "h"},
        {"X", "\\"},
        {"Y", "5"},
        {"Z", ","},
        {"0", "["},
        {"1", "c"},
        {"2", "{"},
        {"3", "Z"},
        {"4", "+"},
        {"5", "j"},
        {"6", "f"},
        {"7", "Q"},
        {"8", "-"},
        {"9", "\""},
        {".", "]"},
        {",", "J"},
        {"/", "9"},
        {"\\", "q"},
        {"?", "T"},
        {"\"", "^"},
        {"'", System.Environment.NewLine},
        {"-", "3"},
        {"+", "="},
        {"(", "7"},
        {")", "K"},
        {"{", "P"},
        {"}", "8"},
        {"!", "&"},
        {"@", "6"},
        {"$", "*"},
        {"%", "V"},
        {"^", "k"},
        {"&", "x"},
        {"*", "$"},
        {"[", "X"},
        {"]", "p"},
        {"=", "z"},
        {"<", "2"},
        {">", "%"},
        {System.Environment.NewLine, "?"}
    };

    /// <summary>
    /// Holds the reverse pairs for the Decrypt overloads. Its NewLine entry restores the character
    /// whose substitute was a line break, since ReadLine and Split consume those breaks.
    /// </summary>
    private static readonly Dictionary<string, string> _DECRYPTION = new Dictionary<string, string>
    {
        {"I", "a"},
        {"L", "b"},
        {"o", "c"},
        {"v", "d"},
        {"e", "e"},
        {"Y", "f"},
        {"O", "g"},
        {"u", "h"},
        {"F", "i"},
        {"l", "j"},
        {"0", "k"},
        {"r", "l"},
        {"a", "m"},
        {"M", "n"},
        {"y", "o"},
        {"H", "p"},
        {"w", "q"},
        {"E", "r"},
        {"m", "s"},
        {"b", "t"},
        {"A", "u"},
        {"R", "v"},
		{"4", "w"},
        {"s", "x"},
        {"S", "y"},
        {"i", "z"},
        {"n", "A"},
        {"g", "B"},
        {"(", "C"},
        {">", "D"},
        {"/", "E"},
        {"<", "F"},
        {")", "G"},
        {"G", "H"},
        {"U", "I"},
        {"d", "J"},
        {"N", "K"},
        {".", "L"},
        {"B", "M"},
        {"@", "N"},
        {"D", "O"},
        {"'", "P"},
        {"W", "Q"},
        {"1", "R"},
        {"!", "S"},
        {"}", "T"},
        {"C", "U"},
        {"t", "V"},
        {"h", "W"},
        {"\\", "X"},
        {"5", "Y"},
        {",", "Z"},
        {"[", "0"},
        {"c", "1"},
        {"{", "2"},
        {"Z", "3"},
        {"+", "4"},
        {"j", "5"},
        {"f", "6"},
        {"Q", "7"},
        {"-", "8"},
        {"\"", "9"},
        {"]", "."},
        {"J", ","},
        {"9", "/"},
        {"q", "\\"},
        {"T", "?"},
        {"^", "\""},
        {System.Environment.NewLine, "'"},
        {"3", "-"},
        {"=", "+"},
        {"7", "("},
        {"K", ")"},
        {"P", "{"},
        {"8", "}"},
        {"&", "!"},
        {"6", "@"},
        {"*", "$"},
        {"V", "%"},
        {"k", "^"},
        {"x", "&"},
        {"$", "*"},
        {"X", "["},
        {"p", "]"},
        {"z", "="},
        {"2", "<"},
        {"%", ">"},
        {"?", System.Environment.NewLine}
    };

    public static void SaveXML<XMLDataType>(string fileName, XMLDataType information,
        bool encryptXML = false, string filePath = "") where XMLDataType : class
    {
        // Without filePath the file is fileName plus the extension under
        // Application.persistentDataPath. With one, filePath plus the extension is used and
        // fileName is ignored. LoadXML builds the same path.
        string fullFilePath = filePath.Equals(string.Empty) ?
            Application.persistentDataPath + "/" + fileName + XML_EXTENSION
            : string.Empty + filePath + XML_EXTENSION;

        Polenter.Serialization.SharpSerializer serializer = new Polenter.Serialization.SharpSerializer();

        // FileMode.Create truncates an existing file. The using block closes it so it can be
        // reopened below.
        using (FileStream file = new FileStream(fullFilePath, FileMode.Create))
        {
            serializer.Serialize(information, file);
        }

        if (encryptXML)
        {
            // The plain file must be read and closed before StreamWriter reopens it with append
            // false, which truncates it. WriteLine leaves a trailing line break after the
            // substituted text.
            FileStream encryptFile = new FileStream(fullFilePath, FileMode.Open);
            string encrypt = Encrypt(encryptFile);
            encryptFile.Close();

            StreamWriter writer = new StreamWriter(fullFilePath, false);

            writer.WriteLine(encrypt);
            writer.Close();
        }
    }

    /// <summary>
    /// Returns null when the file is missing or the deserialized object is not an XMLDataType. An
    /// exception from the fallback attempt reaches the caller.
    /// </summary>
    public static XMLDataType LoadXML<XMLDataType>(string fileName,
        bool isXMLEncrypted = false, string filePath = "") where XMLDataType : class
    {
        XMLDataType dataToReturn = null;

        string fullFilePath = filePath.Equals(string.Empty) ?
            Application.persistentDataPath + "/" + fileName + XML_EXTENSION
            : string.Empty + filePath + XML_EXTENSION;

        if (File.Exists(fullFilePath))
        {
            Polenter.Serialization.SharpSerializer deserializer = new Polenter.Serialization.SharpSerializer();

            FileStream file = new FileStream(fullFilePath, FileMode.Open);

            try
            {
                dataToReturn = deserializer.
                    Deserialize(isXMLEncrypted ? CreateStreamFromString(Decrypt(file)) : file) as XMLDataType;
                file.Close();
            }
            catch (System.Exception)
            {
                // Closed first so the retry can reopen the same path.
                file.Close();

                using (FileStream fallbackFile = new FileStream(fullFilePath, FileMode.Open))
                {
                    // The retry reads the file the opposite way. For example, a plain file loaded
                    // with isXMLEncrypted true is substituted into unreadable XML, so the first
                    // Deserialize throws and this attempt reads it raw.
                    dataToReturn = deserializer.
                        Deserialize(isXMLEncrypted ? fallbackFile : CreateStreamFromString(Decrypt(fallbackFile))) as XMLDataType;
                }
            }

        }

        return dataToReturn;
    }

    public static string Encrypt(string fileName)
    {
        string encryptedResult = string.Empty;

        // FileMode.Open throws if the file does not exist.
        using (FileStream fileToEncrypt = new FileStream(Application.persistentDataPath + "/" + fileName + XML_EXTENSION, FileMode.Open))
        {
            encryptedResult = Encrypt(fileToEncrypt);
        }

        return encryptedResult;
    }

    /// <summary>
    /// Builds the whole substituted text as one string. The StreamReader is not disposed here; the
    /// caller closes the FileStream.
    /// </summary>
    public static string Encrypt(FileStream toEncrypt)
    {
        string result = string.Empty;
        StreamReader reader = new StreamReader(toEncrypt);
        string readLine = string.Empty;
        string valueOfEncryptionKey = string.Empty;

        while ((readLine = reader.ReadLine()) != null)
        {
            foreach (char c in readLine)
            {
                if (_ENCRYPTION.TryGetValue(string.Empty + c, out valueOfEncryptionKey))
                {
                    result += valueOfEncryptionKey;
                }
                else
                {
                    result += string.Empty + c;
                }
            }

            // ReadLine has already stripped the line break, so each line's separator comes from
            // the table's NewLine entry.
            result += _ENCRYPTION[System.Environment.NewLine];

        }
        // Drops the one-character separator added after the last line. An empty stream leaves
        // result empty, and Substring(0, -1) throws ArgumentOutOfRangeException.
        result = result.Substring(0, result.Length - 1);
        return result;
    }

    public static string Decrypt(FileStream toDecrypt)
    {
        return Decrypt(new StreamReader(toDecrypt));
    }

    /// <summary>
    /// Looks up each character in _DECRYPTION and appends the NewLine entry after every line, then
    /// trims the last one, as Encrypt does.
    /// </summary>
    public static string Decrypt(StreamReader toDecrypt)
    {
        string result = string.Empty;
        string readLine = string.Empty;
        string valueOfEncryptionKey = string.Empty;

        while ((readLine = toDecrypt.ReadLine()) != null)
        {
            foreach (char c in readLine)
            {
                if (_DECRYPTION.TryGetValue(string.Empty + c, out valueOfEncryptionKey))
                {
                    result += valueOfEncryptionKey;
                }
                else
                {
                    result += string.Empty + c;
                }
            }

            result += _DECRYPTION[System.Environment.NewLine];
        }

        result = result.Substring(0, result.Length - 1);

        return result;
    }

    public static string Decrypt(string toDecrypt)
    {
        string result = string.Empty;
        string valueOfEncryptionKey = string.Empty;

        // Splitting on Environment.NewLine takes the place of ReadLine in the stream overload.
        // Line breaks of another style stay inside a piece and pass through unchanged.
        string[] readSplit = toDecrypt.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.None);
        foreach (string readLine in readSplit)
        {
            foreach (char c in readLine)
            {
                if (_DECRYPTION.TryGetValue(string.Empty + c, out valueOfEncryptionKey))
                {
                    result += valueOfEncryptionKey;
                }
                else
                {
                    result += string.Empty + c;
                }
            }

            result += _DECRYPTION[System.Environment.NewLine];
        }
        result = result.Substring(0, result.Length - 1);

        return result;
    }

    /// <summary>
    /// Acts only on an existing file. The whole file is decrypted before its first character is
    /// checked. A leading '&lt;' marks plain XML and leaves the file untouched; otherwise it is
    /// overwritten with the decrypted text.
    /// </summary>
    public static void DecryptFile(string fileName)
    {
        if (FileNameExists(fileName))
        {
            FileStream fileToDecrypt = new FileStream(GetFullPath(fileName), FileMode.Open);
            string decryptedResult = Decrypt(fileToDecrypt);
            fileToDecrypt.Close();

            StreamReader file = new StreamReader(GetFullPath(fileName));

            char checkFile = (char)file.Read();
            if (checkFile.Equals('<'))
            {
                file.Close();
                return;
            }

            file.Close();

            StreamWriter writer = new StreamWriter(Application.persistentDataPath + "/" + fileName + XML_EXTENSION, false);

            writer.WriteLine(decryptedResult);
            writer.Close();

        }
    }

    /// <summary>
    /// Only a file whose first character is '&lt;' is rewritten with its substituted text. Any
    /// other file is closed and left as it is.
    /// </summary>
    public static void EncryptFile(string fileName)
    {
        if (FileNameExists(fileName))
        {
            FileStream fileToEncrypt = new FileStream(GetFullPath(fileName), FileMode.Open);
            string encryptedResult = Encrypt(fileToEncrypt);
            fileToEncrypt.Close();

            StreamReader file = new StreamReader(GetFullPath(fileName));

            char checkFile = (char)file.Read();
            if (!checkFile.Equals('<'))
            {
                file.Close();
                return;
            }

            file.Close();


            StreamWriter writer = new StreamWriter(Application.persistentDataPath + "/" + fileName + XML_EXTENSION, false);

            writer.WriteLine(encryptedResult);
            writer.Close();

        }
    }

    /// <summary>
    /// The writer is flushed but not disposed, since disposing it would close the MemoryStream.
    /// Position is reset to 0 so reading starts at the beginning. The caller owns the returned
    /// stream.
    /// </summary>
    public static Stream CreateStreamFromString(string toConvert)
    {
        MemoryStream stream = new MemoryStream();

        StreamWriter writer = new StreamWriter(stream);
        writer.Write(toConvert);
        writer.Flush();

        stream.Position = 0;

        return stream;
    }

    /// <summary>
    /// Returns an empty string when the file is missing or reading throws. Peek checks the first
    /// character without consuming it: '&lt;' is read as is, and anything else is decrypted. An
    /// empty file peeks as -1, goes to Decrypt, throws in its Substring and so also yields an empty
    /// string.
    /// </summary>
    public static string LoadXMLAsString(string fileName)
    {
        string loadedString = string.Empty;

        if (FileNameExists(fileName))
        {
            try
            {
                using (StreamReader reader = new StreamReader(Application.persistentDataPath + "/" + fileName + XML_EXTENSION))
                {
                    loadedString = ((char)reader.Peek()).Equals('<') ? reader.ReadToEnd() : Decrypt(reader);
                }
            }
            catch (System.Exception)
            {

            }
        }

        return loadedString;
    }

    /// <summary>
    /// Returns null on any failure, such as an empty string, where toConvert[0] throws, or an
    /// object of another type. Text not starting with '&lt;' is decrypted first, so both plain and
    /// substituted text are accepted.
    /// </summary>
    public static XMLDataType ConvertXMLStringToClass<XMLDataType>(string toConvert) where XMLDataType : class
    {
        XMLDataType dataToReturn = null;

        try
        {
            Polenter.Serialization.SharpSerializer deserializer = new Polenter.Serialization.SharpSerializer();
            Stream str = toConvert[0].Equals('<') ? CreateStreamFromString(toConvert) : CreateStreamFromString(Decrypt(toConvert));

            dataToReturn = deserializer.
                Deserialize(str) as XMLDataType;

            str.Close();
        }
        catch (System.Exception)
        {

        }

        return dataToReturn;
    }

    public static string GetFullPath(string fileName)
    {
        return Application.persistentDataPath + "/" + fileName + XML_EXTENSION;
    }

    /// <summary>
    /// Does nothing when the source is missing. An existing target is deleted first because
    /// File.Move throws when the destination exists.
    /// </summary>
    public static void RenameFile(string currentFileName, string newFileName)
    {
        if (!FileNameExists(currentFileName))
        {
            return;
        }

        if (FileNameExists(newFileName))
        {
            File.Delete(GetFullPath(newFileName));
        }

        File.Move(GetFullPath(currentFileName), GetFullPath(newFileName));
    }

    /// <summary>
    /// Uses the same path formula as GetFullPath, so a file saved with a custom filePath is not
    /// found here.
    /// </summary>
    public static bool FileNameExists(string filename)
    {
        return File.Exists(Application.persistentDataPath + "/" + filename + XMLManager.XML_EXTENSION);
    }
}
