/*
 * Keeps a best score as the first line of a text file named data.dat, stored under the persistent
 * data folder on Android and iOS and under the data folder elsewhere. On Start it reads and parses
 * that line, or creates the file holding 0, then sends the value to the object named Score through
 * SendMessage. RecordBestScore writes a new value at the start of the same file, so it depends on
 * Start having set the path first.
 */
using UnityEngine;
using System.IO;

public class BestScoreController : MonoBehaviour {
    private int bestscore;
    private string filePath = string.Empty;
    private void Start() {
        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            filePath = Application.persistentDataPath + "/data.dat";
        } else {
            filePath = Application.dataPath + "/data.dat";
        }
        FileInfo fileInfo = new FileInfo(filePath);
        if(fileInfo.Exists) {
            FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(fileStream);
            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            string val = reader.ReadLine();
            // An empty file or a non-numeric first line leaves the best score at 0.
            if(int.TryParse(val,out bestscore)) {
                bestscore = int.Parse(val);
            } else {
                bestscore = 0;
            }
            reader.Close();
        } else {
            FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            StreamWriter writer = new StreamWriter(fileStream);
            writer.BaseStream.Seek(0, SeekOrigin.Begin);
            writer.WriteLine("0");
            bestscore = 0;
            writer.Close();
        }        
        GameObject scoreObj = GameObject.Find("Score");
        // Needs an object named "Score" with a SetBestRecord receiver.
        scoreObj.SendMessage("SetBestRecord",bestscore);        
    }
    private void RecordBestScore(int val) {
        // FileMode.Open needs the file that Start found or created, and writing begins at offset
        // 0.
        FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Write);
        StreamWriter writer = new StreamWriter(fileStream);
        writer.BaseStream.Seek(0, SeekOrigin.Begin);
        writer.WriteLine(val.ToString());
        writer.Close();
    }
}
