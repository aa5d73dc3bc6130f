using UnityEngine;

/// <summary>
/// Base of the data tables. LoadFile reads the TextAsset at Resources/fileName, skips the header
/// line and blank lines, and hands each comma-split row whose key VarifyKey accepts to Parse.
/// </summary>
public abstract class CSVParser
{
	public abstract void Load ();
	public abstract bool VarifyKey (string keyValue);
	public abstract void Parse (string[] inputData);

	protected void LoadFile (string fileName)
	{
		TextAsset textAsset = Resources.Load (fileName) as TextAsset;
		string[] lines = textAsset.text.Split ('\n');
		for (int i = 1; i < lines.Length; i++) {
			string line = lines [i].Trim ();
			if (line.Length == 0) {
				continue;
			}
			string[] inputData = line.Split (',');
			if (VarifyKey (inputData [0])) {
				Parse (inputData);
			}
		}
	}
}
