/*
 * Stores the game in one binary file, game.grog, under Unity's persistent data path. Saving builds
 * a SaveData from PlayerHandler and overwrites the file. Loading returns null when the file is
 * missing or empty, which PlayerHandler treats as a new game, and restricts deserialization
 * through a custom binder.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class SaveSystem
{
    public static void SaveGame(PlayerHandler PH)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        using (FileStream save = new FileStream(Application.persistentDataPath + "/game.grog", FileMode.Create)) // FileMode.Create overwrites the file
        {

            SaveData data = new SaveData(PH);

            formatter.Serialize(save, data);
        }
    }

    public static SaveData LoadSave()
    {

        string path = Application.persistentDataPath + "/game.grog";

        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new SaveDataBinder();
            using (FileStream save = new FileStream(path, FileMode.Open)) // FileMode.Open only opens files that exist
            {
                // A zero-length file is treated the same as a missing one, so an empty save starts
                // a new game instead of failing to deserialize.
                if(save.Length == 0)
                {
                    return null;
                }
                // The "as" cast turns any root object that isn't SaveData into null.
                return formatter.Deserialize(save) as SaveData;
            }
                
        }
        else
        {
            Debug.Log("Save File not found in" + path);
            return null;
        }
    }

    // Only lets the save data class and plain values out of a save file.
    private sealed class SaveDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // SaveData is matched by full type name alone, so the assembly name in the file does
            // not have to match.
            if (typeName == typeof(SaveData).FullName)
            {
                return typeof(SaveData);
            }

            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type != null)
            {
                // Arrays are judged by their element type, so bool[], int[] and string[] pass
                // alongside single values.
                Type element = type.IsArray ? type.GetElementType() : type;
                if (element.IsPrimitive || element == typeof(string))
                {
                    return type;
                }
            }

            // Any other type stops deserialization with an exception, which propagates out of
            // LoadSave.
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}
