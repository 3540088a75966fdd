/*
 * Manages a marker file under the persistent data path. When autoCreateFile is set, Start creates
 * the folder if needed and writes a fixed header followed by the Base64 of imgFile encoded as JPG,
 * replacing any existing content. Start then checks whether the folder or file is missing and, if
 * either is, invokes fileDoseNotExistWhenEvent. With autoCreateFile on, the file is normally in
 * place by the time of that check.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LLSDFileMaker : MonoBehaviour
{

    //new
    public const string dirName = "/chara/";
    private const string fileName = "Characters.list";
    private const string writeData = "CharaData AllList";
    public Texture2D imgFile;

    //新規追加
    public bool autoCreateFile = false;
    public UnityEvent fileDoseNotExistWhenEvent;

    void Start()
    {
        //自動生成
        if (autoCreateFile)
        {
            CheckPath();
        }

        //ファイルが消えたか判定し、trueなら消されているのでfalseとして扱う
        if (IsDeleteFile())
        {
            fileDoseNotExistWhenEvent.Invoke();
        }

    }
    
    /// <summary>
    /// ファイルが削除されている時はtrue
    /// 新規起動、起動中に削除されたときにtrueになる
    /// </summary>
    public bool IsDeleteFile()
    {
        bool isDelete = false;

        // dirName begins and ends with a slash, so plain concatenation yields
        // persistentDataPath/chara/ and then persistentDataPath/chara/Characters.list.
        string folder = Application.persistentDataPath + dirName;

        if (Directory.Exists(folder) == false)
        {
            isDelete = true;
        }

        // The file check also runs when the folder is missing. Either miss sets the result, and
        // the message is logged once.
        if (File.Exists(folder + fileName) == false)
        {
            isDelete = true;
        }
        
        if(isDelete) Debug.Log("ファイルは削除されています");

        return isDelete;
    }
    
    private void CheckPath()
    {
        string folder = Application.persistentDataPath + dirName;

        if (Directory.Exists(folder) == false)
        {
            Directory.CreateDirectory(folder);
        }

        string path = folder + fileName;

        // Both branches write the same text: the first creates the file and the second replaces
        // its contents.
        if (!File.Exists(path))
        {
            using (StreamWriter sw = File.CreateText(path))
            {
                sw.Write(writeData + Base64Convert());
            }
        }
        else
        {
            File.WriteAllText(path, writeData + Base64Convert());
        }
    }


    public string Base64Convert()
    {
        //Texture2dをJpgに変換し、Base64に変換する
        byte[] jpgData = imgFile.EncodeToJPG();

        // The file content follows the current pixels of imgFile, so a different texture yields a
        // different string.
        return System.Convert.ToBase64String(jpgData);
    }

    public void CreateDir()
    {
        var path = Application.dataPath;
    }
}
