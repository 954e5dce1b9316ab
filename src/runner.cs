/*
 * WriteData serializes a two-entry sample textSet, with only the names set, and writes it to
 * textCNS.json in StreamingAssets, the file the atlas reads its descriptions from. ReadData reads
 * that whole file back, prints it and returns it.
 */
using UnityEngine;
using System.IO;


public class runner : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void WriteData(){
		textSet d = new textSet();
        
        description d1 = new description();
        description d2 = new description();
        
        d1.name = "Crescent";
        d2.name = "Vanguard";

        d.runic_descriptions = new description[] {d1, d2};
        
		string jsonStr = JsonUtility.ToJson (d);
		// A StreamWriter opened on a path replaces the existing file content instead of appending.
		using(StreamWriter sw = new StreamWriter (Application.streamingAssetsPath + "/textCNS.json")) {
			
			sw.WriteLine (jsonStr);

			sw.Close ();
			sw.Dispose ();
		}

	}

	public string ReadData() {
		string str;
		using(StreamReader sr = File.OpenText (Application.streamingAssetsPath + "/textCNS.json")) {

			str = sr.ReadToEnd ();
			sr.Close ();
		}

        print(str);
		return str;
	}
}
