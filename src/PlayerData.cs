/*
 * Saves and loads the game user's data as a JSON file under the persistent data path, encrypted on
 * write, in the same way as the option data. LoadData resets the user before reading, so a missing
 * file, or one without user_data, leaves a freshly initialized user. The user object itself parses
 * and writes its own fields.
 */
using System.IO;
using LitJson;
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    static private string FILE_PATH = Application.persistentDataPath + @"/PlayerData.dat";
    
    public static void LoadData()
    {
        ResetData();

        if(File.Exists(FILE_PATH) == false)
            return;

        byte[] readBinary = null;
        FileStream file = File.Open(FILE_PATH, FileMode.Open);
        readBinary = new byte[file.Length];
        file.Read(readBinary, 0, (int)file.Length);
        file.Close();
        string dataString = StringHelper.ToString(readBinary);
        if(0 < dataString.Length)
        {
            // Plain JSON starting with a space or a brace is parsed directly; any other text is
            // decrypted first.
            if(dataString[0] != ' ' && dataString[0] != '{')
                dataString = SecurityHelper.DecryptData(dataString);
        }

        JsonData jsonData = JSONHelper.ToObject(dataString);
        bool validData = false;
        if(JSONHelper.HasData(jsonData) == true)
        {
            if(JSONHelper.HasMember(jsonData, "user_data") == true)
            {
                JsonData userData = jsonData["user_data"];
                // The user_data object is handed to the user to parse, and SaveData writes nothing
                // else into the file.
                GameUser.GetUser(true).ParseData(userData);
            }

            validData = true;
        }

        if(validData == false)
            ResetData();
    }
    public static void SaveData()
    {
        JsonWriter writer = new JsonWriter();
        writer.WriteObjectStart();
        {
            writer.WritePropertyName("user_data");
            GameUser.GetUser(true).WriteData(writer);
        }
        writer.WriteObjectEnd();

        string dataString = writer.ToString();
        dataString = SecurityHelper.EncryptData(dataString);
        if(dataString == null || dataString.Length < 1)
            return;

        byte[] writeBinary = StringHelper.ToBytes(dataString);
        if(writeBinary == null || writeBinary.Length < 1)
            return;

        // FileMode.Create truncates the old file. An empty encryption result returns earlier, so
        // in that case the previous save is kept.
        FileStream file = File.Open(FILE_PATH, FileMode.Create);
        file.Write(writeBinary, 0, writeBinary.Length);
        file.Close();
    }
    public static void ResetData()
    {
        GameUser.GetUser(true).InitUser();
    }
}
