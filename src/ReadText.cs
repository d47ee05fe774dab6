using UnityEngine;
using UnityEngine.UI;

public class ReadText : MonoBehaviour {
	string txtContents;
    string[] textSplitted;

	public string[] GetTextSplitted (string path) {
        try
        {
            TextAsset txtAsset = (TextAsset)Resources.Load(path);
            txtContents = txtAsset.text;
            // Line endings are normalised first so Windows, old Mac and Unix files all split on a
            // single newline.
            textSplitted = txtContents.Replace("\r\n", "\n").Replace("\r", "\n").Split('\n');
        }
        catch(System.Exception e)
        {
            Debug.LogError(e);
            textSplitted = null;
        }
		// On a missing resource the error is reported and null is returned.
		return textSplitted;
	}

	
}
