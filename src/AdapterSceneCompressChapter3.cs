using UnityEngine;

/// <summary>
/// Shows the custom-level environment picker only when a custom level is being played.
/// </summary>
public class AdapterSceneCompressChapter3 : MonoBehaviour {

    /// <summary>
    /// TAB for choose custom environments
    /// </summary>
	[SerializeField]
    private GameObject customTestEnvironment;

	/// <summary>
	/// GameController.instance must already exist here; this class does not create it.
	/// </summary>
	public void Awake () {

        ///take value
        if (GameController.instance.currentLevelPlayCUSTOM)
        {
            customTestEnvironment.SetActive(true);
        }
	
	}

}
