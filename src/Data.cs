/*
 * Saves and loads one object of any data-contract type as XML in a .txt file under
 * Application.persistentDataPath, and deletes such files.
 */
using UnityEngine;

using System.IO;
using System.Runtime.Serialization;
using System.Xml;

public class Data
{
    public static void SaveFile<T>(string name,T param)
    {
        // FileMode.Create replaces any existing file, so each save rewrites the whole object.
        FileStream file = new FileStream(Application.persistentDataPath + "/" + name + ".txt", FileMode.Create);//nochmal erstellt

        DataContractSerializer serializer = new DataContractSerializer(typeof(T));
        serializer.WriteObject(file, param);

        file.Close();
    }

    /// <summary>
    /// Returns default(T), which is null for reference types, when the file is missing or its
    /// content cannot be deserialized; GameInputManager treats that null as "no saved mapping".
    /// Other exceptions, such as I/O errors, are not caught.
    /// </summary>
    public static T LoadFile<T>(string name)
    {
        T output;
        if (File.Exists(Application.persistentDataPath + "/" + name + ".txt"))
        {
            using (Stream openFileStream = File.Open(Application.persistentDataPath + "/" + name + ".txt", FileMode.Open))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                try
                {
                    output = (T)serializer.ReadObject(openFileStream);
                }
                catch (SerializationException)
                {
                    return default(T);
                }
                catch (XmlException)
                {
                    return default(T);
                }
            }
        }
        else
        {
            Debug.Log("Datei existiert nicht");
            return default(T);
        }
        return output;
    }

    public static void DeleteFile(string name)
    {
        File.Delete(Application.persistentDataPath + "/" + name + ".txt");
    }
}
